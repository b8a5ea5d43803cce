// A plain stand-in for Unity's engine loop and its static services (Time, Application, PlayerPrefs,
// Debug, Random). Engine is the host's part: it holds the scene's objects, plays frames in the
// engine's order and loads scenes from a table of builders that the host fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float due;
			public int frame;
		}

		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static int loadedLevel, levelToLoad = -1, frame;

		public static object Send (Component target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { value });
		}

		// A coroutine runs at once to its first yield.
		internal static void Run (MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Step (r);
		}

		internal static void End (Routine r) => routines.Remove (r);

		static void Step (Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext () || !routines.Contains (r))
				End (r);
			else
				r.due = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		// Destroys the scene's objects and builds the scene of that build index.
		public static void Load (int level)
		{
			foreach (GameObject go in objects.ToArray ())
				Object.Destroy (go);
			routines.Clear ();
			levelToLoad = -1;
			loadedLevel = level;
			scenes[level] ();
		}

		// Plays one frame: Start, Update and OnGUI of the enabled scripts on active objects, then due
		// Invokes and coroutines, then a scene load asked for during the frame.
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray ();
			foreach (MonoBehaviour b in live.Where (b => b.enabled && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in live.Where (b => b && b.enabled)) {
				Send (b, "Update");
				Send (b, "OnGUI");
			}
			foreach (Routine r in routines.ToArray ())
				if (!r.owner)
					End (r);
				else if (r.frame < frame && r.due <= Time.time && routines.Contains (r))
					Step (r);
			if (levelToLoad >= 0)
				Load (levelToLoad);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;
		public static void LoadLevel (int index) => Engine.levelToLoad = index;
		// There is no browser: the address is printed.
		public static void OpenURL (string url) => Debug.Log ("Open URL: " + url);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) => values.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}
