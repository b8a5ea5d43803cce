// A plain stand-in for Unity's engine API: the objects, components and messages that the game's
// scripts call, and no more. The engine itself is not here; Engine.cs plays its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);

		public static Object Instantiate (Object original)
		{
			// Unlike Unity, which clones any object with its whole hierarchy, this casts to
			// GameObject and shallow-copies only the components after the Transform. Children are
			// not copied, and the copy starts at the origin.
			GameObject source = (GameObject)original, copy = new GameObject (source.name + "(Clone)");
			foreach (Component c in source.components.Skip (1))
				copy.Attach ((Component)c.MemberwiseClone ());
			return copy;
		}

		public static void Destroy (Object o)
		{
			// Destruction is immediate here, whereas Unity delays it until the end of the current
			// frame.
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove (c);
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
				go.components.ForEach (part => part.destroyed = true);
				Engine.objects.Remove (go);
			}
		}

		public static Object FindObjectOfType (Type type) =>
			Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			Engine.objects.Add (this);
			Attach (types.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			foreach (Type type in types.Where (t => t != typeof (RectTransform)))
				AddComponent (type);
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Engine.Send (c, "Awake");
			return c;
		}

		public Component AddComponent (Type type) => Attach ((Component)Activator.CreateInstance (type));
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return default;
		}
		/// <summary>
		/// Only the flag changes: OnEnable and OnDisable are never sent, unlike Unity.
		/// </summary>
		public void SetActive (bool value) => active = value;

		// Delivers a message, such as OnTriggerEnter, to every script on this object.
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				Engine.Send (c, methodName, value);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInParent<T> () => gameObject.GetComponentInParent<T> ();

		public T[] GetComponentsInChildren<T> ()
		{
			// Inactive children are included, while Unity's GetComponentsInChildren skips them by
			// default.
			List<T> found = gameObject.components.OfType<T> ().ToList ();
			foreach (Transform child in transform)
				found.AddRange (child.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (string methodName, object value = null) =>
			Engine.Run (this, methodName, (IEnumerator)Engine.Send (this, methodName, value));

		// Ends every coroutine started under this name on this script, the running one included.
		public void StopCoroutine (string methodName)
		{
			foreach (Engine.Routine r in Engine.routines.Where (r => r.owner == this && r.name == methodName).ToArray ())
				Engine.End (r);
		}

		public void Invoke (string methodName, float time) => Engine.Run (this, null, Delayed (methodName, time));

		IEnumerator Delayed (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler (value.x, value.y, value.z); }
		public Vector3 up => rotation * new Vector3 (0, 1, 0);

		public void Translate (float x, float y, float z) => position += rotation * new Vector3 (x, y, z);

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target) => LookAt (target.position);
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);

		public Transform Find (string childName) => children.FirstOrDefault (c => c.name == childName);
		public IEnumerator GetEnumerator () => children.GetEnumerator ();
	}

	public class RectTransform : Transform { }

	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play () => isPlaying = true;
		/// <summary>
		/// The delay is ignored and the source counts as playing at once; Unity waits first.
		/// </summary>
		public void PlayDelayed (float delay) => isPlaying = true;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to velocity with no mass, torque or position, unlike Unity.
		/// </summary>
		public void AddForceAtPosition (Vector3 force, Vector3 position) => velocity += force;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		public string playing;
		public void SetBool (string name, bool value) => parameters[name] = value;
		public bool GetBool (string name) => parameters.GetValueOrDefault (name);
		public void Play (string stateName) => playing = stateName;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider { }
	public class CharacterController : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
