using UnityEngine;
using UnityEngine.UI;

public class RadarArrows : MonoBehaviour {

	public bool hoverOnScreen;

	// The arrow shows while an escaping enemy is on his way.
	void Update () {
		GetComponent<Image> ().enabled = hoverOnScreen;
	}
}
