using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	public float Speed;

	// Walks along local z at Speed units per second while enabled.
	void Update () {
		transform.Translate (0, 0, Speed * Time.deltaTime);
	}

	// Holds the aiming pose once the animation has reached it.
	IEnumerator StopAnimator () {
		yield return new WaitForSeconds (2.0f);
		GetComponent<Animator> ().enabled = false;
	}

	public void Shoot () {
		GetComponent<Animator> ().Play ("Fire");
	}
}
