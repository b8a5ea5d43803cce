/*
 * Runs one level of the sniper scenes. Start reads the saved part number for scene 1 and logs the
 * level start. For the loaded scene and part, it then places the player, sets the enemy count, the
 * alert flag and the objective text, and poses the enemies. Update counts down an optional level
 * clock; when it runs out, Enemy1 shoots and the level fails. StartAttack is a self-restarting
 * coroutine that wounds the player every four seconds until health is empty. LevelComplete and
 * LevelFailed stop it, wait two seconds, log the outcome and show the matching UI panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Set per part in Start; ObjectCollision decrements it as each enemy is knocked down, and a
	/// value of zero or below there completes the level.
	/// </summary>
	public int EnemiesLeft;
	public int EnemiesKilled;
	public GameObject UIController;
	Color PainColor = new Color (0.221f, 0.0f, 0.0f, 0.44f);
	public Color painFadeColor;
	public GameObject painFadeObj;
	public Texture2D painTexture;
	public AudioSource gunShots;
	public AudioSource playerDie;
	public AudioSource scopeZoom;
	public bool isEnemyAttacking;
	public bool alertLevelFailed;

	public GameObject player;
	public Vector3 spawnPos;
	public Quaternion spawnAngle;
	public GameObject secondBase;
	public GameObject objectiveText;
	/// <summary>
	/// Read in Start from PlayerPrefs with a default of 1; only values 1 to 8 have a setup, so any
	/// other value leaves the player and EnemiesLeft as they were.
	/// </summary>
	public int map1Part;
	/// <summary>
	/// Not loaded in Start, so the scene 2 branch and the log text use whatever value this field
	/// already holds.
	/// </summary>
	public int map2Part;
	/// <summary>
	/// Seconds remaining on the level clock; it counts down only while allowTimer is true.
	/// </summary>
	public float Level_clockTime;
	public bool allowTimer;
	public GoogleAnalyticsV4 goa;
	// Use this for initialization
	void Start ()
	{
		
		map1Part = PlayerPrefs.GetInt ("CurrentSceneOne", 1);
		// A scene object named GAv4 with this component must exist, or GetComponent on the null
		// result throws before any setup runs.
		goa = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();
		// Scene 2 logs its part as "2-" + map2Part. The completion and failure logs use the same
		// key, so each start pairs with its outcome.
		goa.LogScreen ("Level: " + (Application.loadedLevel == 2 ? "2-" + map2Part : map1Part.ToString ()));
		
		// Application.loadedLevel is the build index; index 1 runs the eight map1 parts, index 2
		// the map2 parts, and any other index gets no setup.
		if (Application.loadedLevel == 1) {
			// Each part is a separate if on one value, so at most one block runs; each sets the
			// alert flag, the enemy count and the spawn pose, then starts the typed objective
			// text.
			if (map1Part == 1) {

				alertLevelFailed = false;
				EnemiesLeft = 1;

				spawnPos = new Vector3 (395.0f, 14.9f, 271.88f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, -8.0f, 0);

				objectiveText.GetComponent<AutoType> ().story = " A gangster will pass through this way . Snipe him before he leaves the area";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 1 ");
			}

			if (map1Part == 2) {

				alertLevelFailed = false;
				EnemiesLeft = 1;
				
				spawnPos = new Vector3 (393.42f, 18.08f, 300.94f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 12.0f, 0);

				objectiveText.GetComponent<AutoType> ().story = " A gangster is brutally beating a Civilian . Snipe him to save the civilian ";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 2 ");
				// Enemy1 must be in the scene, since Find returns null and the GetComponent call
				// on it would throw.
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("idle", true);
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("kick", true);
			
			}
		
			if (map1Part == 3) {

				alertLevelFailed = true;
				EnemiesLeft = 1;
				
				spawnPos = new Vector3 (393.42f, 18.08f, 300.94f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 94.0f, 0);


				objectiveText.GetComponent<AutoType> ().story = " A gangster is about to shoot a civilian , snipe him before he kills the man";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 3 ");
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("idle", true);
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("kill", true);
				GameObject.Find ("Enemy1").GetComponent<Enemy> ().StartCoroutine ("StopAnimator");
			
			}
		
			if (map1Part == 4) {

				alertLevelFailed = true;
				EnemiesLeft = 2;
				
				spawnPos = new Vector3 (395.0f, 14.9f, 271.88f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, -8.0f, 0);

				objectiveText.GetComponent<AutoType> ().story = " Wait for two gangster to appear then kill them both";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 4 ");
			
			}

			if (map1Part == 5) {
				alertLevelFailed = false;
				EnemiesLeft = 1;
				
				spawnPos = new Vector3 (393.42f, 18.08f, 300.94f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 12.0f, 0);
				
				objectiveText.GetComponent<AutoType> ().story = " Snipe the rifle man on the top of the building before he kills you";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Baghdad Part 5 ");
				// The Enemy script is disabled so only the Animator pose drives these riflemen.
				// LookAt aims them at spawnPos, which must already be set above, or they would
				// face the previous value.
				GameObject[] parents = GameObject.FindGameObjectsWithTag ("EnemyParent");
				foreach (GameObject par in parents) {
					if (par.GetComponent<Enemy> () != null) {
						
						par.GetComponent<Enemy> ().enabled = false;
						
						par.GetComponent<Animator> ().SetBool ("idle", true);
						par.GetComponent<Animator> ().SetBool ("rifle", true);
						par.transform.LookAt (GameObject.Find ("GameManager").GetComponent<GameManager> ().spawnPos);
					}
				}
				
			}
			
			
			if (map1Part == 6) {
				alertLevelFailed = false;
				EnemiesLeft = 1;
				
				spawnPos = new Vector3 (395.0f, 14.9f, 271.88f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, -8.0f, 0);

				objectiveText.GetComponent<AutoType> ().story = " Snipe the rifle man on the other side of the street before he kills you";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 6 ");
				GameObject[] parents = GameObject.FindGameObjectsWithTag ("EnemyParent");
				foreach (GameObject par in parents) {
					if (par.GetComponent<Enemy> () != null) {
						
						par.GetComponent<Enemy> ().enabled = false;
						
						par.GetComponent<Animator> ().SetBool ("idle", true);
						par.GetComponent<Animator> ().SetBool ("rifle", true);
						par.transform.LookAt (GameObject.Find ("GameManager").GetComponent<GameManager> ().spawnPos);
					}
				}
				
			}
			
			if (map1Part == 7) {
				alertLevelFailed = false;
				EnemiesLeft = 1;
				
				spawnPos = new Vector3 (393.42f, 18.08f, 300.94f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 12.0f, 0);
				
				objectiveText.GetComponent<AutoType> ().story = " A gangster is brutally beating a Civilian . Snipe him to save the civilian";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 7 ");
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("idle", true);
				GameObject.Find ("Enemy1").GetComponent<Animator> ().SetBool ("kick", true);
				
			}
			if (map1Part == 8) {
				alertLevelFailed = false;
				EnemiesLeft = 3;
				
				spawnPos = new Vector3 (395.0f, 14.9f, 271.88f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, -8.0f, 0);

				objectiveText.GetComponent<AutoType> ().story = " Kill all the rifle men on the top of the buildings , watch out they've got rifles";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				Debug.Log ("Level 8 ");
				GameObject[] parents = GameObject.FindGameObjectsWithTag ("EnemyParent");
				foreach (GameObject par in parents) {
					if (par.GetComponent<Enemy> () != null) {
						
						par.GetComponent<Enemy> ().enabled = false;
						
						par.GetComponent<Animator> ().SetBool ("idle", true);
						par.GetComponent<Animator> ().SetBool ("rifle", true);
						par.transform.LookAt (GameObject.Find ("GameManager").GetComponent<GameManager> ().spawnPos);
					}
				}
			
			}
		
		}


		if (Application.loadedLevel == 2) {
			if (map2Part == 1) {
				
				alertLevelFailed = false;
				EnemiesLeft = 3;

				objectiveText.GetComponent<AutoType> ().story = " Snipe the terrorists on balcony . Above two terrorists can see the down one patrolling";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");

				spawnPos = new Vector3 (66.9f, 15.8f, -27.84418f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 20f, 0);
				Debug.Log ("Syria Part 1 ");
			}
			
			if (map2Part == 2) {
				alertLevelFailed = true;
				EnemiesLeft = 3;
				
				objectiveText.GetComponent<AutoType> ().story = " Snipe the leader silently before he gets into the truck . Kill the others first otherwise mission will fail";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				
				spawnPos = new Vector3 (66.9f, 15.8f, -27.84418f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 20f, 0);
				Debug.Log ("Syria Part 2 ");
			}
			
			if (map2Part == 3) {
				alertLevelFailed = true;
				EnemiesLeft = 3;
				
				objectiveText.GetComponent<AutoType> ().story = " Snipe three terrorist without alerting anyone . Analyze their positions & movement first";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				
				spawnPos = new Vector3 (27.94f, 21.373f, 16.41f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 0f, 0);
				Debug.Log ("Syria Part 3 ");
			}
			
			if (map2Part == 4) {
				alertLevelFailed = false;
				EnemiesLeft = 5;
				// Gives the rifle a clip of 6 for the five enemies of this part.
				GameObject.Find ("M24_Gun").GetComponent<Gun> ().Clip = 6;
				objectiveText.GetComponent<AutoType> ().story = " Terrorists have been alerted . Snipe all of them at Minars quickly before they kill you .";
				objectiveText.GetComponent<AutoType> ().StartCoroutine ("PlayText");
				
				spawnPos = new Vector3 (66.9f, 15.8f, -27.84418f);
				player.transform.position = spawnPos;
				player.transform.eulerAngles = new Vector3 (0, 20f, 0);
				
				
				GameObject[] parents = GameObject.FindGameObjectsWithTag ("EnemyParent");
				foreach (GameObject par in parents) {
					if (par.GetComponent<Enemy> () != null) {
						
						par.GetComponent<Enemy> ().enabled = false;
						
						// Unlike the scene 1 riflemen, the idle flag is not set here; only rifle
						// is.
						par.GetComponent<Animator> ().SetBool ("rifle", true);
						
						par.transform.LookAt (GameObject.Find ("GameManager").GetComponent<GameManager> ().spawnPos);
					}
				}
				Debug.Log ("Syria Part 4 ");
			
			}
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// LevelTimer both counts down and redraws the clock text, so the clock display freezes
		// when allowTimer is false.
		if (allowTimer) {
			LevelTimer ();
			
		}
		
		// This fires once the clock drops below 1 s, when the display already reads 0:00. Clearing
		// allowTimer makes it fire only once. Enemy1 must exist here as well.
		if (Level_clockTime < 1 && allowTimer) {
			GameObject.Find ("Enemy1").GetComponent<Enemy> ().Shoot ();
			StartCoroutine ("LevelFailed");	
			allowTimer = false;
			
		}
	}

	public IEnumerator LevelComplete ()
	{

		// StartAttack restarts itself by name each cycle, so stopping it by name is what ends the
		// loop.
		StopCoroutine ("StartAttack");
		yield return new WaitForSeconds(2.0f);
		// Uses the same level key as the start log, with a suffix added.
		goa.LogScreen ("Level: " + (Application.loadedLevel == 2 ? "2-" + map2Part : map1Part.ToString ()) + "_Completed");
		this.UIController.GetComponent<UIController> ().ShowLevelComplete ();
	}

	public IEnumerator LevelFailed ()
	{
		
		// Halts the attack loop so health stops dropping while the failure panel is pending.
		StopCoroutine ("StartAttack");
		yield return new WaitForSeconds(2.0f);
		goa.LogScreen ("Level: " + (Application.loadedLevel == 2 ? "2-" + map2Part : map1Part.ToString ()) + "_Failed");
		this.UIController.GetComponent<UIController> ().ShowLevelFailed ();
	}

	public IEnumerator StartAttack ()
	{

		// The shot sound plays two seconds before the damage lands.
		gunShots.Play ();
		yield return new WaitForSeconds(2.0f);

		// Each cycle takes 0.05 to 0.1 off the bar. Image clamps fillAmount to the range 0 to 1,
		// so the exact zero check holds once the bar bottoms out. A full bar lasts 10 to 20 hits,
		// about 40 to 80 s at 4 s per cycle.
		this.UIController.GetComponent<UIController> ().HealthBar.GetComponent<Image> ().fillAmount -= Random.Range (0.05f, 0.1f);
		ApplyDammage ();
		if (this.UIController.GetComponent<UIController> ().HealthBar.GetComponent<Image> ().fillAmount == 0.0f) {

			Die();

		}
		yield return new WaitForSeconds(2.0f);
		// Starting a fresh coroutine by name repeats the attack every four seconds until a named
		// StopCoroutine ends it.
		StartCoroutine ("StartAttack");
	}

	public void ApplyDammage ()
	{
		
		// Each hit makes a new instance of the pain overlay, plays its sound and fades it in with
		// the pain color and texture.
		GameObject painImgObj = Instantiate (painFadeObj) as GameObject;

		painImgObj.GetComponent<AudioSource>().Play();
		painImgObj.GetComponent<PainFade> ().FadeIn (painFadeColor, painTexture, 5.0f);
	}

	public void Die ()
	{
		// The death sound starts after 1 s, and LevelFailed waits 2 s before showing its panel.
		playerDie.PlayDelayed (1.0f);
		StartCoroutine ("LevelFailed");
		StopCoroutine ("StartAttack");
	}

	public void ScopeZoomPlay ()
	{
		scopeZoom.Play ();
	}

	public void LevelTimer ()
	{
		// Stops at zero or just below, so the clock never counts further into negative time.
		if (Level_clockTime > 0) {
			Level_clockTime -= Time.deltaTime;
		}
		
		// The cast applies before the operators. For example, 125.7 s becomes 125, so sec = 5 and
		// min = 2, shown as "2:05".
		int sec = (int)Level_clockTime % 60;
		int min = (int)Level_clockTime / 60;
		this.UIController.GetComponent<UIController> ().ClockText.text = min + ":" + sec.ToString ("00");
	}

}
