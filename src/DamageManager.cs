/*
 * Tracks a character's hit points and runs its death. The ApplyDamage overload that carries hit
 * details calls Dead on the hit that takes hp to zero or below. Dead branches on the "Pedestrian"
 * tag. A civilian death starts the GameManager's LevelFailed coroutine. A target death plays a
 * reaction, lowers EnemiesLeft (starting LevelComplete at zero), and checks WatchedBy to decide
 * whether AfterDeath alerts the enemies. AfterDead reports score to a ScoreManager, using the last
 * distance stored by ApplyDamage.
 */
using UnityEngine;
using UnityEngine.UI;


public class DamageManager : MonoBehaviour {
	public bool isDead;

	public GameObject[] deadbody;
	public AudioClip[] hitsound;
	/// <summary>
	/// Last distance passed to either ApplyDamage overload; AfterDead forwards it to
	/// ScoreManager.AddScore.
	/// </summary>
	float distancedamage;
	
	public int hp = 100;
	
	public int Score = 10;

	
	
	void Start()
	{

	}

	
	void Update () 
	{
		if (hp <=0 && !isDead) {
		
		}
	}
	
	/// <summary>
	/// Unlike the overload below, this one only lowers hp and never calls Dead.
	/// </summary>
	public void ApplyDamage(int damage , Vector3 velosity, float distance)
	{
		// Once hp is zero or below, further hits are ignored.
		if (hp <=0) {

			return;
		}
		distancedamage = distance;
		hp -= damage;
		
		
	}
	
	public void ApplyDamage(int damage, Vector3 velosity, float distance, int suffix, Vector3 pos, Vector3 dir, RaycastHit hit)
	{
		if (hp <=0) {
			
			return;
		}
		distancedamage = distance;
		hp -= damage;
	
		// Dead runs only on the hit that crosses zero: with hp 100, two hits of 60 give 40 and
		// then -20, and only the second hit calls Dead.
		if (hp <=0) {
		
			Dead(suffix, pos, dir, hit);
		}
	}

	public void AfterDead(int suffix)
	{
		int points = Score;
		// A suffix of 2 multiplies the reward by five, so a Score of 10 yields 50 points.
		if(suffix == 2)
		{
			points = Score * 5;
		}
		var scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		
		
		
		// If no ScoreManager exists in the scene, no points are awarded.
		if(scoreManager)
		{
			scoreManager.AddScore(points, distancedamage);
		}
	}
	
	public void Dead(int suffix, Vector3 pos, Vector3 dir, RaycastHit hit)
	{
		
		if(this.transform.gameObject.tag == "Pedestrian")
		{
			print("Civilian Dead");
			
			transform.GetComponent<PedestrianObject>().enabled = false;
			transform.GetComponent<Rigidbody>().isKinematic = true;
			transform.GetComponent<Animator>().SetBool("dead", true);
			
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
		}
		else
		{  
			print("Target Dead");
		
			// Targets may lack a PedestrianObject, so it is checked for null here, while the
			// pedestrian branch assumes it exists.
			if (transform.GetComponent<PedestrianObject>() != null)
			{
				transform.GetComponent<PedestrianObject>().enabled = false;
				
			}
			transform.GetComponent<Rigidbody>().isKinematic = true;
		
			this.gameObject.GetComponent<Animator>().SetBool("kick",false);	

		
			// In part 3 of scene 1, the StairDismount ragdoll reacts to the hit instead of the
			// animator flags.
			if(Application.loadedLevel == 1 && GameObject.Find("GameManager").GetComponent<GameManager>().map1Part == 3)
			{
				//Dismounting part hit and death and falls the stairs
				
				this.gameObject.GetComponent<StairDismount>().RagdollHit(pos, dir);
				
			}
			else
			{
			
			
				// The struck transform's name picks the animator flag: the head sets "head", and
				// the listed body and limb bones set "front". A hit on any other transform sets
				// neither flag.
				if (hit.transform.gameObject.name == "mixamorig:Head") {
				
					this.gameObject.GetComponent<Animator>().SetBool("head", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:Spine") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:Hips") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:LeftUpLeg") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:RightUpLeg") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:LeftLeg") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:RightLeg") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:LeftArm") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:RightArm") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:LeftForeArm") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
				if (hit.transform.gameObject.name == "mixamorig:RightForeArm") {
				
					this.gameObject.GetComponent<Animator>().SetBool("front", true);
				}
			}
			
	
			transform.gameObject.GetComponent<Enemy>().enabled = false;	
			
			transform.tag = "Untagged";
			
			// When this count reaches exactly zero, the level-complete coroutine starts.
			GameObject.Find("GameManager").GetComponent<GameManager>().EnemiesLeft = GameObject.Find("GameManager").GetComponent<GameManager>().EnemiesLeft - 1;
			
			if(GameObject.Find("GameManager").GetComponent<GameManager>().EnemiesLeft == 0)
				{
	
					GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
				}
			bool watcherAlive = false;
			
			
			// Unity objects that have been destroyed compare equal to null, so only surviving
			// watchers count as alive.
			foreach (GameObject go in gameObject.transform.GetComponent<WatchedBy>().watchedBy)
			{
                if (go != null)
				{
					watcherAlive = true;
                }
            }
            print(watcherAlive);
			// The alert path opens when a live watcher exists and allowWatchedBy is set, or when
			// exactly one patrol watcher is listed.
			if ((watcherAlive && transform.GetComponent<WatchedBy>().allowWatchedBy) || transform.GetComponent<WatchedBy>().watchedByPatrol.Count == 1)
			{
				// If an attack is already under way, no second alert is raised.
				if (!GameObject.Find("GameManager").GetComponent<GameManager>().isEnemyAttacking)
				{
					// In the patrol-only case, a null single patrol entry means nothing happens.
					if (!(watcherAlive && transform.GetComponent<WatchedBy>().allowWatchedBy) && gameObject.GetComponent<WatchedBy>().watchedByPatrol.Count == 1)
					{
						if (gameObject.GetComponent<WatchedBy>().watchedByPatrol[0] == null)
						{
							print("nothing");
						}
						else
						{

							AfterDeath();

						}
					}
					else
					{

						AfterDeath();
					}
				}
			}
		

			
			// Only the target branch sets isDead; a dead pedestrian leaves it false.
			isDead = true;
		}
	}
	public void AfterDeath()
	{
		// Setting this first makes later deaths skip AfterDeath through the isEnemyAttacking check
		// in Dead.
		GameObject.Find("GameManager").GetComponent<GameManager>().isEnemyAttacking = true;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("EnemyParent"))
		{
			if (go.GetComponent<Enemy>() != null)
			{
				go.GetComponent<Enemy>().enabled = false;
				go.GetComponent<Animator>().Play("Fire");
				go.transform.LookAt(GameObject.Find("Player").transform);
			}
			
		}
		GameObject.Find("UIController").GetComponent<UIController>().Invoke("EnemyAlertedShow", 2.0f);
		// The text is set at once, while the invoked method that shows it runs two seconds later.
		GameObject.Find("UIController").GetComponent<UIController>().EnemyAlertedText.GetComponent<Text>().text = "Enemy has seen you killing !";
		// alertLevelFailed chooses between failing the level and starting the attack.
		if (!GameObject.Find("GameManager").GetComponent<GameManager>().alertLevelFailed)
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("StartAttack");

		}
		else if (GameObject.Find("GameManager").GetComponent<GameManager>().alertLevelFailed)
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
		}

	}

	/// <summary>
	/// Copies world position and rotation from src onto dst, then recurses into each dst child
	/// whose name matches a direct child of src. Children with no match keep their current pose, as
	/// do their subtrees.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst)
	{
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		
        foreach(Transform child in dst.transform)
        {
            var curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child.gameObject);
            }
        }
	}
	

}
