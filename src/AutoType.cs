/*
 * Reveals the story string in this object's Text component one character every 0.05 seconds
 * through a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoType : MonoBehaviour {

	public Text txt;
	public string story;

	// Use this for initialization
	void Start () {
		
		txt = GetComponent<Text>();
		// Cleared so that typing starts from an empty label.
		txt.text = string.Empty;

	}

	IEnumerator PlayText(){
		for(int i =0; i < story.Length; i++)
		{

			txt.text += story[i];
			yield return new WaitForSeconds(0.05f);
		}

	}
}
