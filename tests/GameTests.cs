using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using N = System.Numerics;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each log holds only that test's console output.
	/// </summary>
	StringWriter log = new StringWriter ();

	/// <summary>
	/// The reset is needed because a finished mission leaves Time.timeScale at 0 through
	/// UIController. Clearing PlayerPrefs stops coins and parts leaking from one test into the
	/// next.
	/// </summary>
	public GameTests ()
	{
		Console.SetOut (log);
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
	}

	/// <summary>
	/// GameObject.Find ignores inactive objects, so this throws when the named object is hidden or
	/// missing.
	/// </summary>
	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static UIController UI => Find<UIController> ("UIController");
	static bool Near (Vector3 a, Vector3 b) => N.Vector3.Distance (a, b) < 0.5f;

	/// <summary>
	/// Both part settings are written, so the same helper serves the city and the second map. The
	/// single frame runs every Start before the GameManager is returned.
	/// </summary>
	static GameManager Mission (int scene, int part)
	{
		PlayerPrefs.SetInt ("CurrentSceneOne", part);
		Map2Part = part;
		Time.timeScale = 1;
		Engine.Load (scene);
		Engine.Frame (0.02f);
		return Find<GameManager> ("GameManager");
	}

	static MainMenuController Menu ()
	{
		Engine.Load (0);
		Play (0.1f);
		return Find<MainMenuController> ("MainMenu");
	}

	/// <summary>
	/// The splash is still up at 14.9 s, counting the 0.1 s from Menu, and gone by 15.1 s, along
	/// with the ad load it triggers.
	/// </summary>
	[Fact]
	public void MainMenuOpensAndLetsTheSplashGoAfter15Seconds ()
	{
		MainMenuController menu = Menu ();
		Assert.Equal ("MainMenu", Find<GoogleAnalyticsV4> ("GAv4").screens.Single ());
		Assert.All (menu.levels, level => Assert.True (level.GetComponent<Button> ().interactable));
		Play (14.8f);
		Assert.True (menu.loadingSplash.activeSelf);
		Assert.DoesNotContain ("interstitial loaded", log.ToString ());
		Play (0.2f);
		Assert.False (menu.loadingSplash.activeSelf);
		Assert.Contains ("Ad: interstitial loaded for MainMenu", log.ToString ());
	}

	[Fact]
	public void PlayAndBackFadeToTheLevelSelectAndTheMainMenu ()
	{
		MainMenuController menu = Menu ();
		menu.Play ();
		Assert.Same (menu.clickSound, menu.GetComponent<AudioSource> ().clip);
		Assert.True (menu.GetComponent<AudioSource> ().isPlaying);
		Assert.True (menu.fadePanel.activeSelf);
		Assert.Contains ("Ad: interstitial shown at LevelSelection", log.ToString ());
		// The fade takes about a second: the level select is still hidden at 1.0 s and shown at
		// 1.2 s.
		Play (0.9f);
		Assert.False (menu.levelSelectPanel.activeSelf);
		Play (0.2f);
		Assert.True (menu.levelSelectPanel.activeSelf && menu.levelsPanel.activeSelf);
		Assert.False (menu.mainMenuPanel.activeSelf || menu.fadePanel.activeSelf);
		menu.BackToMM ();
		Assert.True (menu.fadePanel.activeSelf);
		Play (1.1f);
		Assert.True (menu.mainMenuPanel.activeSelf);
		Assert.False (menu.levelSelectPanel.activeSelf || menu.fadePanel.activeSelf);
	}

	[Fact]
	public void PickedLevelStartsTheCityWithThatPartAndLevelZeroStartsNothing ()
	{
		MainMenuController menu = Menu ();
		SetLevelImage pick = menu.levelsPanel.GetComponent<SetLevelImage> ();
		// Level 0 means no level, so after StartLevel the build index must still be 0.
		pick.levelToLoad = 0;
		Play (0.1f);
		menu.StartLevel ();
		Play (3);
		Assert.Equal (0, Application.loadedLevel);
		pick.SetImage (4);
		Assert.Same (pick.levelImage[3], pick.levelsImage.sprite);
		Play (0.1f);
		menu.StartLevel ();
		Play (2.1f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentSceneOne", 0));
		Assert.Equal (4, Find<GameManager> ("GameManager").map1Part);
	}

	[Fact]
	public void MenuLinksOpenTheirAddresses ()
	{
		MainMenuController menu = Menu ();
		// Application.OpenURL only logs here, so the addresses are checked in the log.
		menu.PrivacyPolicy ();
		menu.More ();
		menu.Rate ();
		Assert.Contains ("Open URL: http://studio.example/privacy.html", log.ToString ());
		Assert.Contains ("Open URL: https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en", log.ToString ());
		Assert.Contains ("Open URL: https://play.google.com/store/apps/details?id=com.example.game", log.ToString ());
	}

	[Fact]
	public void MissionSetUpPlacesThePlayerTypesTheObjectiveAndPosesTheEnemies ()
	{
		GameManager gm = Mission (1, 5);
		Assert.True (Near (new Vector3 (393.42f, 18.08f, 300.94f), gm.player.transform.position));
		Assert.Equal (1, gm.EnemiesLeft);
		Assert.False (gm.alertLevelFailed);
		Text objective = gm.objectiveText.GetComponent<Text> ();
		// After the first frame, 19 frames of 0.05 s must leave exactly the first 20 characters
		// typed.
		for (int i = 1; i < 20; i++)
			Engine.Frame (0.05f);
		Assert.Equal (gm.objectiveText.GetComponent<AutoType> ().story.Substring (0, 20), objective.text);
		GameObject enemy = GameObject.Find ("Enemy3");
		Assert.False (enemy.GetComponent<Enemy> ().enabled);
		Assert.True (enemy.GetComponent<Animator> ().GetBool ("idle") && enemy.GetComponent<Animator> ().GetBool ("rifle"));
		// An enemy's forward axis is its rotation applied to (0, 0, 1), which must point at
		// spawnPos.
		Vector3 toSpawn = N.Vector3.Normalize (gm.spawnPos - enemy.transform.position);
		Assert.True (Near (toSpawn, enemy.transform.rotation * new Vector3 (0, 0, 1)));

		gm = Mission (2, 4);
		Assert.True (Near (new Vector3 (66.9f, 15.8f, -27.84f), gm.player.transform.position));
		Assert.Equal (5, gm.EnemiesLeft);
		Assert.Equal (6, Find<Gun> ("M24_Gun").Clip);
		Assert.True (GameObject.Find ("Enemy1").GetComponent<Animator> ().GetBool ("rifle"));
		Assert.False (GameObject.Find ("Enemy1").GetComponent<Animator> ().GetBool ("idle"));
	}

	[Fact]
	public void SnipingTheLastTargetCompletesTheMission ()
	{
		GameManager gm = Mission (1, 4);
		// A spine hit plays the front reaction, and a head hit plays the head one. The mission
		// completes only within 2.1 s of the last target, and it pauses time.
		Snipe ("Enemy1", "mixamorig:Spine");
		Assert.True (GameObject.Find ("Enemy1").GetComponent<Animator> ().GetBool ("front"));
		Play (2.1f);
		Assert.False (UI.LevelCompletePanel.activeSelf);
		Snipe ("Enemy2");
		Assert.True (GameObject.Find ("Enemy2").GetComponent<Animator> ().GetBool ("head"));
		Play (2.1f);
		Assert.True (UI.LevelCompletePanel.activeSelf);
		Assert.Equal ("Level: 4_Completed", Find<GoogleAnalyticsV4> ("GAv4").screens.Last ());
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void CityPart3ShotThrowsTheGangsterDownTheStairs ()
	{
		Mission (1, 3);
		// City part 3 turns the hit into a ragdoll, so the animator stops, the head leaves
		// kinematic mode and gains velocity. The same shot on map 2 part 3 plays the head reaction
		// instead.
		Snipe ("Enemy1");
		GameObject enemy = GameObject.Find ("Enemy1");
		Assert.False (enemy.GetComponent<Animator> ().enabled || enemy.GetComponent<Animator> ().GetBool ("head"));
		Rigidbody head = enemy.transform.Find ("mixamorig:Head").GetComponent<Rigidbody> ();
		Assert.False (head.isKinematic);
		Assert.NotEqual (default, head.velocity);

		Mission (2, 3);
		Snipe ("Enemy1");
		Assert.True (Find<Animator> ("Enemy1").GetBool ("head"));
	}

	[Fact]
	public void CivilianDeathFailsTheMission ()
	{
		Mission (1, 1);
		GameObject civilian = new GameObject ("Civilian", typeof (Rigidbody), typeof (Animator), typeof (PedestrianObject), typeof (DamageManager));
		// The Pedestrian tag is what marks the victim as a civilian.
		civilian.tag = "Pedestrian";
		civilian.GetComponent<DamageManager> ().ApplyDamage (100, default, 50, 1, default, default, new RaycastHit { transform = civilian.transform });
		Assert.False (civilian.GetComponent<PedestrianObject> ().enabled);
		Assert.True (civilian.GetComponent<Animator> ().GetBool ("dead"));
		Play (2.1f);
		Assert.True (UI.LevelFailedPanel.activeSelf);
		Assert.Equal ("Level: 1_Failed", Find<GoogleAnalyticsV4> ("GAv4").screens.Last ());
	}

	[Fact]
	public void KillSeenByALivingWatcherOrOnePatrolRaisesTheAlert ()
	{
		GameManager gm = Mission (2, 1);
		WatchedBy seen = Find<WatchedBy> ("Enemy1");
		seen.watchedBy = new[] { GameObject.Find ("Enemy2") };
		seen.allowWatchedBy = true;
		// A null entry in the patrol list must be tolerated. The alert text appears only after a
		// delay, not at the moment of the kill.
		seen.watchedByPatrol.Add (null);
		Snipe ("Enemy1");
		Assert.True (gm.isEnemyAttacking && gm.gunShots.isPlaying);
		Assert.Equal ("Fire", Find<Animator> ("Enemy2").playing);
		Assert.False (UI.EnemyAlertedText.activeSelf);
		Play (2.1f);
		Assert.True (UI.EnemyAlertedText.activeSelf);
		Assert.Equal ("Enemy has seen you killing !", UI.EnemyAlertedText.GetComponent<Text> ().text);

		gm = Mission (2, 2);
		// A patrol member seeing the kill in part 2 fails the mission.
		Find<WatchedBy> ("Enemy1").watchedByPatrol.Add (GameObject.Find ("Enemy3"));
		Snipe ("Enemy1");
		Play (2.1f);
		Assert.True (gm.isEnemyAttacking && UI.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void DestroyedWatcherOrNullPatrolRaisesNoAlert ()
	{
		GameManager gm = Mission (2, 1);
		Find<WatchedBy> ("Enemy1").watchedBy = new[] { GameObject.Find ("Enemy2") };
		Find<WatchedBy> ("Enemy1").allowWatchedBy = true;
		// A destroyed object compares equal to null, so the dead watcher must not see the kill.
		UnityEngine.Object.Destroy (GameObject.Find ("Enemy2"));
		Find<WatchedBy> ("Enemy3").watchedByPatrol.Add (null);
		Snipe ("Enemy1");
		Snipe ("Enemy3");
		Play (2.1f);
		Assert.False (gm.isEnemyAttacking || UI.EnemyAlertedText.activeSelf);
	}

	[Fact]
	public void EnemyFireHurtsWithAFadingOverlayUntilThePlayerDies ()
	{
		GameManager gm = Mission (2, 1);
		Image health = UI.HealthBar.GetComponent<Image> ();
		gm.StartCoroutine ("StartAttack");
		Play (2.1f);
		// Health drops to between 0.9 and 0.95 after 2.1 s and to between 0.8 and 0.9 after 6.1 s.
		// The overlay's alpha falls below painFadeColor's 0.5 and then the overlay is destroyed.
		Assert.InRange (health.fillAmount, 0.9f, 0.95f);
		PainFade pain = UnityEngine.Object.FindObjectOfType (typeof (PainFade)) as PainFade;
		Assert.True (pain.GetComponent<AudioSource> ().isPlaying);
		Play (4);
		Assert.InRange (health.fillAmount, 0.8f, 0.9f);
		Assert.True (pain && pain.color.a < gm.painFadeColor.a);
		Play (1.1f);
		Assert.False (pain);
		health.fillAmount = 0.01f;
		Play (4);
		// The stub Image clamps fillAmount, so the next hit leaves exactly 0 rather than a
		// negative value.
		Assert.Equal (0, health.fillAmount);
		Assert.True (gm.playerDie.isPlaying);
		Play (2);
		Assert.True (UI.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void CompletedMissionStopsTheFire ()
	{
		GameManager gm = Mission (2, 1);
		gm.StartCoroutine ("StartAttack");
		Play (0.5f);
		gm.StartCoroutine ("LevelComplete");
		Play (2);
		// Completing within 2.5 s of the attack starting must leave health untouched at 1.
		Assert.Equal (1, UI.HealthBar.GetComponent<Image> ().fillAmount);
	}

	[Fact]
	public void MissionClockCountsDownAndRunningOutFailsOnce ()
	{
		GameManager gm = Mission (1, 1);
		Play (1);
		Assert.Equal ("0:58", UI.ClockText.text);
		// A clock of 1.1 s runs out during these frames. The failure screen must be logged once,
		// even though frames keep running.
		gm.Level_clockTime = 1.1f;
		Play (0.2f);
		Assert.Equal ("Fire", Find<Animator> ("Enemy1").playing);
		Play (4);
		Assert.True (UI.LevelFailedPanel.activeSelf);
		Assert.Single (Find<GoogleAnalyticsV4> ("GAv4").screens, "Level: 1_Failed");
	}

	[Fact]
	public void FallingObjectRagdollsAnEnemyOnce ()
	{
		GameManager gm = Mission (1, 1);
		GameObject cube = new GameObject ("FallCube", typeof (ObjectCollision));
		Transform enemy = GameObject.Find ("Enemy1").transform;
		// Hitting the head and the spine of the same enemy counts one kill, taking EnemiesLeft
		// from 1 to 0.
		foreach (string limb in new[] { "mixamorig:Head", "mixamorig:Spine" })
			cube.SendMessage ("OnCollisionEnter", new Collision { gameObject = enemy.Find (limb).gameObject });
		Assert.Equal (0, gm.EnemiesLeft);
		Assert.True (enemy.GetComponent<RagdollHelper> ().ragdolled);
		Assert.False (enemy.GetComponent<CharacterController> ().enabled || enemy.GetComponent<Animator> ().enabled);
		Assert.False (enemy.Find ("mixamorig:Spine").GetComponent<Rigidbody> ().isKinematic);
		Play (3.1f);
		Assert.True (UI.LevelCompletePanel.activeSelf);

		gm = Mission (1, 4);
		cube = new GameObject ("FallCube", typeof (ObjectCollision));
		// In city part 4 the falling object starts the enemy attack instead of completing the
		// mission.
		cube.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find ("Enemy2").transform.Find ("mixamorig:Head").gameObject });
		Play (1.1f);
		Assert.True (gm.isEnemyAttacking);
		Assert.False (UI.LevelCompletePanel.activeSelf);
	}

	[Fact]
	public void KnotShotReleasesTheFallOnce ()
	{
		KnotHit knot = new GameObject ("Knot", typeof (SphereCollider), typeof (KnotHit)).GetComponent<KnotHit> ();
		knot.Knot = knot.gameObject;
		knot.fall = new GameObject ("Fall", typeof (Rigidbody));
		knot.fall.GetComponent<Rigidbody> ().isKinematic = true;
		knot.torus = new GameObject ("Torus");
		knot.Camera = new GameObject ("FallCamera");
		knot.Camera.SetActive (false);
		knot.GameUI = new GameObject ("GameUI");
		knot.ActivateFall ();
		Assert.True (knot.Camera.activeSelf);
		Assert.False (knot.fall.GetComponent<Rigidbody> ().isKinematic || knot.torus.activeSelf || knot.GameUI.activeSelf);
		Assert.False (knot.GetComponent<SphereCollider> ().enabled);
		knot.Camera.SetActive (false);
		// The knot's collider is disabled after the first shot, so a second ActivateFall must not
		// bring the camera back.
		knot.ActivateFall ();
		Assert.False (knot.Camera.activeSelf);
	}

	[Fact]
	public void EscapesFailTheMission ()
	{
		Mission (2, 1);
		new GameObject ("RadarArrows", typeof (Image), typeof (RadarArrows));
		GameObject runner = new GameObject ("Runner", typeof (EscapeEnemy));
		// With EscapeWaypoint 2, the radar arrow shows after the first waypoint, and the second
		// waypoint ends the escape and fails the mission.
		runner.GetComponent<EscapeEnemy> ().EscapeWaypoint = 2;
		Collider waypoint = new GameObject ("Waypoint", typeof (Collider)).GetComponent<Collider> ();
		waypoint.tag = "Waypoint";
		runner.SendMessage ("OnTriggerEnter", waypoint);
		Play (0.1f);
		Assert.True (Find<Image> ("RadarArrows").enabled);
		runner.SendMessage ("OnTriggerEnter", waypoint);
		Play (2.1f);
		Assert.False (Find<Image> ("RadarArrows").enabled);
		Assert.True (UI.LevelFailedPanel.activeSelf);

		Mission (2, 1);
		CarMove car = new GameObject ("Car", typeof (CarMove)).GetComponent<CarMove> ();
		car.speed = 10;
		Play (1);
		// At speed 10 with no rotation, one second moves the car about 10 units along z.
		Assert.InRange (car.transform.position.z, 9.5f, 10.5f);
		car.gameObject.SendMessage ("OnTriggerEnter", new GameObject ("Escape", typeof (Collider)).GetComponent<Collider> ());
		Play (2.1f);
		Assert.True (UI.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void ScoreGoesToAScoreManagerFiveTimesForSuffix2 ()
	{
		Engine.Load (0);
		DamageManager target = new GameObject ("Target", typeof (DamageManager)).GetComponent<DamageManager> ();
		// Without a ScoreManager in the scene, AfterDead adds nothing. After a 10-point hit at 120
		// m, suffix 2 adds 50 (five times 10) and suffix 1 adds 10, giving 60.
		target.AfterDead (1);
		ScoreManager score = new GameObject ("Score", typeof (Text), typeof (ScoreManager)).GetComponent<ScoreManager> ();
		target.ApplyDamage (10, default, 120);
		target.AfterDead (2);
		Assert.Equal (50, score.score);
		target.AfterDead (1);
		Assert.Equal (60, score.score);
		Assert.Equal ("Score: 60  Distance: 120 m", score.GetComponent<Text> ().text);
	}

	[Fact]
	public void RewardedVideoGivesCoinsAndReloadsTheMenu ()
	{
		Mission (1, 1);
		PlayerPrefs.SetInt ("Coins", 100);
		new GameObject ("Video", typeof (RewardedVdoScript)).GetComponent<RewardedVdoScript> ().CallVdoAd ();
		// Starting from 100 coins, the reward adds 2500. Application.LoadLevel only queues scene
		// 0, so one more frame is needed before it loads.
		Assert.Equal (2600, PlayerPrefs.GetInt ("Coins", 0));
		Engine.Frame (0.02f);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void DemoCameraCirclesReversesAndStops ()
	{
		Engine.Load (0);
		CFX_Demo_RotateCamera cam = new GameObject ("Camera", typeof (CFX_Demo_RotateCamera)).GetComponent<CFX_Demo_RotateCamera> ();
		cam.rotationCenter = new GameObject ("Center").transform;
		cam.transform.position = new Vector3 (10, 0, 0);
		cam.speed = 90;
		Play (0.4f);
		// At 90° per second about a centre at the origin with radius 10, 0.4 s turns 36°, giving
		// (10 cos 36°, 0, −10 sin 36°) ≈ (8.09, 0, −5.88). The next 0.4 s brings the camera back
		// to its start.
		Assert.True (Near (new Vector3 (8.09f, 0, -5.88f), cam.transform.position));
		Play (0.4f);
		Assert.True (Near (new Vector3 (10, 0, 0), cam.transform.position));
		CFX_Demo_RotateCamera.rotating = false;
		Play (0.2f);
		// rotating is static, so it is set back for the tests that follow.
		CFX_Demo_RotateCamera.rotating = true;
		Assert.True (Near (new Vector3 (10, 0, 0), cam.transform.position));
	}

	[Fact]
	public void CopyTransformsRecurseCopiesChildrenMatchedByName ()
	{
		GameObject source = new GameObject ("Source"), copy = new GameObject ("Copy", typeof (DamageManager));
		source.transform.position = new Vector3 (1, 2, 3);
		foreach (GameObject root in new[] { source, copy })
			new GameObject ("mixamorig:Head").transform.parent = root.transform;
		new GameObject ("Other").transform.parent = copy.transform;
		source.transform.Find ("mixamorig:Head").position = new Vector3 (4, 5, 6);
		copy.GetComponent<DamageManager> ().CopyTransformsRecurse (source.transform, copy);
		Assert.Equal (new Vector3 (1, 2, 3), copy.transform.position);
		Assert.Equal (new Vector3 (4, 5, 6), copy.transform.Find ("mixamorig:Head").position);
		// A child with no match keeps its local offset of zero, so it follows its parent to (1, 2,
		// 3).
		Assert.Equal (new Vector3 (1, 2, 3), copy.transform.Find ("Other").position);
	}

	[Fact]
	public void TheStartCompletesAMission ()
	{
		// Runs the start with map 1, part 3, and reads its outcome line from the log.
		typeof (Scenes).Assembly.EntryPoint.Invoke (null, new object[] { new[] { "1", "3" } });
		Assert.Contains ("Outcome: mission complete", log.ToString ());
	}
}
