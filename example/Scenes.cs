/*
 * Builds the game's scenes into Engine's table: Register maps build index 0 to MainMenu and both 1
 * and 2 to Mission. Engine.Load runs a builder directly, so Register has to run first. Mission
 * reads Map2Part while it builds, so a caller sets Map2Part before loading scene 2. Make and
 * Hidden assemble objects for the builders. Play and Snipe drive a loaded scene for the start and
 * the tests, by advancing frames and by dealing a shot.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them: 0 the main menu, 1 the city and
/// 2 the second map, which share one set of objects. Art is blank placeholders.
/// </summary>
public static class Scenes
{
	// The second map's part, the scene's own value of GameManager.map2Part.
	public static int Map2Part = 1;

	/// <summary>
	/// Engine.Load indexes this table directly, so loading an index with no entry here throws
	/// KeyNotFoundException.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = Mission;
		Engine.scenes[2] = Mission;
	}

	/// <summary>
	/// T is appended last, so its Awake runs after the other components are attached. GetComponent
	/// then hands back the first T. For example, Make&lt;Rigidbody&gt;("mixamorig:Head") gives an
	/// object with a Transform, then a Rigidbody.
	/// </summary>
	static T Make<T> (string name, params Type[] others) => new GameObject (name, others.Append (typeof (T)).ToArray ()).GetComponent<T> ();

	/// <summary>
	/// The object is active while its components are attached and get Awake. Once hidden,
	/// GameObject.Find cannot see it and the frame loop skips its scripts until something activates
	/// it.
	/// </summary>
	static GameObject Hidden (string name, params Type[] types)
	{
		GameObject go = new GameObject (name, types);
		go.SetActive (false);
		return go;
	}

	// Plays frames of 20 ms for that many seconds.
	public static void Play (float seconds)
	{
		// Each step adds 0.02 s of frame time, so Play(1) runs about 50 frames. Engine.Frame
		// scales the step by Time.timeScale. After a mission ends and sets the scale to 0, frames
		// still run but no game time passes.
		for (float t = 0; t < seconds; t += 0.02f)
			Engine.Frame (0.02f);
	}

	// Shoots the enemy in that limb from where the player stands.
	public static void Snipe (string enemy, string bone = "mixamorig:Head")
	{
		// GameObject.Find only reaches active objects, and Transform.Find only looks at direct
		// children by name. The bone must therefore be a direct child, as Mission builds it;
		// otherwise this throws.
		Transform limb = GameObject.Find (enemy).transform.Find (bone);
		Vector3 dir = limb.position - GameObject.Find ("Player").transform.position;
		// The damage goes to the DamageManager found by walking up from the limb. The direction
		// runs from the player to the limb, and the hit reports the limb itself.
		limb.GetComponentInParent<DamageManager> ().ApplyDamage (100, dir, 60, 1, limb.position, dir, new RaycastHit { transform = limb });
	}

	public static void MainMenu ()
	{
		GoogleAnalyticsV4 goa = Make<GoogleAnalyticsV4> ("GAv4");
		SetLevelImage levels = Make<SetLevelImage> ("LevelsPanel", typeof (RectTransform), typeof (AudioSource));
		// The panel is inactive and cannot be found by name, so the start reaches it through
		// menu.levelsPanel.
		levels.gameObject.SetActive (false);
		levels.levelsImage = Make<Image> ("LevelImage");
		levels.levelImage = new Sprite[9];
		MainMenuController menu = Make<MainMenuController> ("MainMenu", typeof (AudioSource));
		menu.goa = goa;
		menu.clickSound = new AudioClip ();
		menu.loadingSplash = new GameObject ("LoadingSplash");
		menu.mainMenuPanel = new GameObject ("MainMenuPanel");
		menu.levelSelectPanel = Hidden ("LevelSelectPanel");
		menu.levelsPanel = levels.gameObject;
		// EasyTween flips the panel's active state on each call, so the fade panel starts shown.
		menu.fadePanel = new GameObject ("FadePanel", typeof (EasyTween));
		menu.levels = new GameObject[9];
		// Sprite i belongs to level i + 1, so level 4 uses levelImage[3].
		for (int i = 0; i < 9; i++) {
			levels.levelImage[i] = new Sprite ();
			menu.levels[i] = new GameObject ("Level" + (i + 1), typeof (Button));
		}
		new GameObject ("RewardedVideo", typeof (RewardedVdoScript));
	}

	public static void Mission ()
	{
		new GameObject ("GAv4", typeof (GoogleAnalyticsV4));
		UIController ui = Make<UIController> ("UIController");
		ui.HealthBar = new GameObject ("HealthBar", typeof (Image));
		ui.EnemyAlertedText = Hidden ("EnemyAlertedText", typeof (Text));
		ui.LevelCompletePanel = Hidden ("LevelCompletePanel");
		ui.LevelFailedPanel = Hidden ("LevelFailedPanel");
		ui.ClockText = Make<Text> ("Clock");
		// Five rounds is only the starting value; in the tests, map 2 part 4 ends up with six.
		Make<Gun> ("M24_Gun").Clip = 5;
		GameObject painFade = new GameObject ("PainFade", typeof (AudioSource), typeof (PainFade));
		// Once removed from the object list, the pain overlay's Update and OnGUI never run, Find
		// cannot reach it, and Engine.Load never destroys it. It survives only through
		// gm.painFadeObj.
		Engine.objects.Remove (painFade);
		// The objective's AutoType starts before the GameManager that types on it.
		GameObject objectiveText = new GameObject ("ObjectiveText", typeof (Text), typeof (AutoType));
		GameManager gm = Make<GameManager> ("GameManager");
		gm.UIController = ui.gameObject;
		gm.objectiveText = objectiveText;
		gm.player = new GameObject ("Player");
		gm.painFadeObj = painFade;
		gm.painTexture = new Texture2D ();
		gm.painFadeColor = new Color (0.5f, 0, 0, 0.5f);
		gm.gunShots = Make<AudioSource> ("GunShots");
		gm.playerDie = Make<AudioSource> ("PlayerDie");
		gm.scopeZoom = Make<AudioSource> ("ScopeZoom");
		// The value is copied at build time, so changing Map2Part afterwards does not affect a
		// loaded mission.
		gm.map2Part = Map2Part;
		gm.Level_clockTime = 60;
		gm.allowTimer = true;
		for (int i = 1; i <= 5; i++) {
			// Enemy i stands at x = 380 + 10i; for example, Enemy3 stands at (410, 20, 320).
			GameObject enemy = new GameObject ("Enemy" + i, typeof (Animator), typeof (Rigidbody), typeof (CharacterController), typeof (DamageManager),
				typeof (Enemy), typeof (WatchedBy), typeof (RagdollHelper), typeof (StairDismount));
			enemy.tag = "EnemyParent";
			enemy.transform.position = new Vector3 (380 + 10 * i, 20, 320);
			foreach (string bone in new[] { "mixamorig:Head", "mixamorig:Spine" }) {
				Rigidbody limb = Make<Rigidbody> (bone);
				// Both limbs stay kinematic until RagdollHelper.ragdolled is set, which hands them
				// to physics.
				limb.isKinematic = true;
				limb.tag = "Enemy";
				limb.transform.parent = enemy.transform;
			}
		}
	}
}
