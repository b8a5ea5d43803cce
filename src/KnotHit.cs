/*
 * ActivateFall runs only while the fall body is kinematic. It then shows the camera, lets the body
 * fall under physics, hides the torus and UI, and turns off the knot's collider.
 */
using UnityEngine;

public class KnotHit : MonoBehaviour {
	public GameObject Knot ;
	public GameObject fall;
	public GameObject torus;
	public GameObject Camera;
	public GameObject GameUI;
	// Use this for initialization
	void Start () {
		
}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public void ActivateFall()
	{
		if(fall.GetComponent<Rigidbody>().isKinematic)
		{
			Camera.SetActive(true);
			fall.GetComponent<Rigidbody>().isKinematic = false;
			torus.SetActive(false);
			Knot.GetComponent<SphereCollider>().enabled = false;
			GameUI.SetActive(false);
		}
		
		
	}
}
