using UnityEngine;

public class StairDismount : MonoBehaviour {

	public float impactForce = 50.0f;

	// The shot turns the body into a ragdoll and pushes its limbs, so he falls down the stairs.
	public void RagdollHit (Vector3 pos, Vector3 dir) {
		GetComponent<RagdollHelper> ().ragdolled = true;
		foreach (Rigidbody limb in GetComponentsInChildren<Rigidbody> ()) {
			if (limb.transform != transform) {
				limb.AddForceAtPosition (dir * impactForce, pos);
			}
		}
	}
}
