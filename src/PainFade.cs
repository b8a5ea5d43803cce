using UnityEngine;
using System.Collections;

public class PainFade : MonoBehaviour {

	public Color color;
	public Texture2D texture;

	// Shows the texture over the screen in that colour, fades it out over the seconds given, then
	// removes the overlay.
	public void FadeIn (Color color, Texture2D texture, float seconds) {
		this.color = color;
		this.texture = texture;
		StartCoroutine ("Fade", seconds);
	}

	IEnumerator Fade (float seconds) {
		float alpha = color.a;
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			color.a = alpha * (1 - t / seconds);
			yield return null;
		}
		Destroy (gameObject);
	}

	void OnGUI () {
		GUI.color = color;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), texture);
	}
}
