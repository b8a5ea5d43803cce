using UnityEngine;

public class RagdollHelper : MonoBehaviour {

	bool isRagdolled;

	// A ragdoll lets physics move the limbs instead of the animator.
	public bool ragdolled {
		get { return isRagdolled; }
		set {
			isRagdolled = value;
			GetComponent<Animator> ().enabled = !value;
			foreach (Rigidbody limb in GetComponentsInChildren<Rigidbody> ()) {
				if (limb.transform != transform) {
					limb.isKinematic = !value;
				}
			}
		}
	}
}
