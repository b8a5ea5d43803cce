/*
 * Orbits this object around rotationCenter's up axis while the shared static rotating flag is set,
 * flipping direction every 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class CFX_Demo_RotateCamera : MonoBehaviour {

	public static bool rotating = true;
	public float speed;
	public Transform rotationCenter;

	void Awake()
	{
		StartCoroutine("Inverse");
	}

	IEnumerator Inverse()
	{
		yield return new WaitForSeconds(0.4f);

		speed *= -1;
		StartCoroutine("Inverse");
	}
	
	void Update () 
	{
		if(rotating) transform.RotateAround(rotationCenter.position, rotationCenter.up, speed * Time.deltaTime);
	}
}
