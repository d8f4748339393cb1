// Stand-in for the Unity engine (not Unity itself): game objects, their components and look-ups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] bool active = true;
		[NonSerialized] internal bool kept;
		[NonSerialized] internal bool prefab;
		[NonSerialized] Transform ownTransform;

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = new Transform ();
			Attach (ownTransform);
			Engine.objects.Add (this);
		}

		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			if (value && activeInHierarchy) Engine.AwakeTree (this);
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
			if (Engine.building == 0 && activeInHierarchy && !prefab && c is MonoBehaviour mb) Engine.Awake (mb);
		}

		public T AddComponent<T> () where T : Component
		{
			var c = (T)Activator.CreateInstance (typeof (T), true);
			Attach (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		// The InChildren and InParent forms look at active objects only, this one included.
		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> ();
			if (activeInHierarchy) {
				found.AddRange (components.OfType<T> ());
				foreach (Transform child in transform.children) found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInParent<T> ()
		{
			var found = new List<T> ();
			for (Transform t = transform; t != null; t = t.parent) {
				if (t.gameObject.activeInHierarchy) found.AddRange (t.gameObject.components.OfType<T> ());
			}
			return found.ToArray ();
		}
		public T GetComponentInParent<T> () { return GetComponentsInParent<T> ().FirstOrDefault (); }

		public void SendMessage (string methodName) { Send (methodName, null, false); }
		public void SendMessage (string methodName, object value) { Send (methodName, value, true); }

		void Send (string methodName, object value, bool hasValue)
		{
			if (!Engine.Message (this, methodName, value, hasValue)) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name) { return Engine.ActiveObjects ().FirstOrDefault (go => go.name == name); }
		/// <summary>
		/// A tag that is not defined just matches nothing in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.ActiveObjects ().FirstOrDefault (go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.ActiveObjects ().Where (go => go.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
		public T[] GetComponentsInParent<T> () { return owner.GetComponentsInParent<T> (); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }

		// Per-frame work of the engine's own components (bodies, sounds, animators).
		internal virtual void Tick (float scaled, float unscaled) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it runs no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal List<KeyValuePair<System.Collections.IEnumerator, int>> coroutines = new List<KeyValuePair<System.Collections.IEnumerator, int>> ();

		// Runs at once up to the first yield; `yield return null` then waits a frame.
		public void StartCoroutine (System.Collections.IEnumerator routine)
		{
			// Starts even on an inactive object and returns nothing, unlike Unity, which refuses
			// with an error on an inactive object and returns a Coroutine.
			if (routine.MoveNext ()) coroutines.Add (new KeyValuePair<System.Collections.IEnumerator, int> (routine, Engine.frameCount));
		}
	}
}
