// Stand-in for the Unity engine (not Unity itself): the base of every engine object, with copying,
// destroying and the "destroyed compares equal to null" rule that the scripts rely on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return o is null || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return o is Object x ? this == x : (o is null && IsNull (this)); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public static T Instantiate<T> (T original) where T : Object
		{
			Transform source = Holder (original).transform;
			return Copy (original, source.position, source.rotation);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Copy (original, position, rotation);
		}

		// Destroyed at the end of the frame; a GameObject goes with its children.
		public static void Destroy (Object obj)
		{
			if (!IsNull (obj)) Engine.destroyQueue.Add (obj);
		}

		// Keeps the object (or the object that holds the component) across scene loads.
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = Holder (target);
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		// The object itself, or the object that holds the component.
		static GameObject Holder (Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

		static T Copy<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = Holder (original);
			var map = new Dictionary<Object, Object> ();
			Engine.building++;
			GameObject clone = CopyTree (source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) CopyFields (pair.Key, pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.building--;
			Engine.AwakeTree (clone);
			return (T)map[original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name);
			go.tag = source.tag;
			go.SetActive (source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyTree (child.gameObject, go.transform, map);
			return go;
		}

		// Every field is copied; references into the copied tree point at the copies.
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsNotSerialized) f.SetValue (to, Map (f.GetValue (from), map));
				}
			}
		}

		static object Map (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue (o, out Object mapped)) return mapped;
			if (value is Array array && typeof (Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
				var copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue (Map (array.GetValue (i), map), i);
				return copy;
			}
			return value;
		}
	}
}
