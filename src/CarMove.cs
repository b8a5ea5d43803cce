using UnityEngine;
using UnityEngine.SceneManagement;

public class CarMove : MonoBehaviour {
	
	public int speed;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along local z at speed units per second, whatever the frame rate.
		transform.Translate(0, 0, speed * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider col) {
    	// This matches on the object name, so renaming "Escape" stops the level from failing.
    	if(col.gameObject.name == "Escape")
    	{
    		GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
    	}
	}
}
