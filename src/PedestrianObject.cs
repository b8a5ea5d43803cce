using UnityEngine;

public class PedestrianObject : MonoBehaviour {

	public float speed;

	// Walks along local z at speed units per second while enabled.
	void Update () {
		transform.Translate (0, 0, speed * Time.deltaTime);
	}
}
