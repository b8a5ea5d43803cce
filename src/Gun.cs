using UnityEngine;

public class Gun : MonoBehaviour {

	// Rounds in the clip.
	public int Clip;
}
