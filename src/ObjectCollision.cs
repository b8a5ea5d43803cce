using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectCollision : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnCollisionEnter (Collision col)
	{
		// Any Enemy-tagged collider needs a RagdollHelper, CharacterController and Enemy in its
		// parents.
		if (col.transform.tag == "Enemy") {
			// Several limbs can hit the same enemy. The ragdolled flag makes each enemy count down
			// EnemiesLeft only once.
			if(!col.transform.GetComponentInParent<RagdollHelper>().ragdolled){
					Debug.Log ("FallCube");

					col.transform.GetComponentInParent<CharacterController> ().enabled = false;
					col.transform.GetComponentInParent<Enemy> ().Speed = 0.0f;
					col.transform.GetComponentInParent<RagdollHelper> ().ragdolled = true;
					GameObject.Find ("GameManager").GetComponent<GameManager> ().EnemiesLeft--;
					// The string form passes the Collision as the coroutine's single argument.
					StartCoroutine ("CheckForLeftEnemies",col);
				}

		}
	}
	
	public IEnumerator CheckForLeftEnemies (Collision col)
	{
		
		// Counts what is left at this knock-down, then waits 1 s, so the ragdoll fall is seen
		// before the outcome.
		bool noneLeft = GameObject.Find ("GameManager").GetComponent<GameManager> ().EnemiesLeft <= 0;
		yield return new WaitForSeconds (1.0f);
		if (noneLeft) {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().StartCoroutine ("LevelComplete");
		} else {
			// Only runs while targets remain. The hit that ends the mission goes to LevelComplete
			// instead.
			col.gameObject.GetComponentInParent<DamageManager> ().AfterDeath ();
		}
	}
}
