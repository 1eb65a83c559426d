/*
 * Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms), not the
 * engine: only the members that src/ calls, plus what example/ and tests/ need to build a scene, run
 * frames and read what happened. Engine holds the loaded scene's objects and runs each frame: a
 * pending scene load, Start, Update, then due Invokes and coroutines on scaled time. example/ builds
 * the scenes. AudioSource.PlayOneShot prints "Sound: <clip>"; an exception in a script is printed,
 * as Unity logs it, and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
		}

		public static void Destroy (Object obj)
		{
			// The object is marked destroyed at once, so == null and the bool test turn true in
			// the same frame; Unity destroys only after the current Update loop. A destroyed
			// Component also stays in its GameObject's list here, unlike Unity.
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				foreach (Transform child in go.transform.children.ToList ()) {
					Destroy (child.gameObject);
				}
				go.transform.SetParent (null);
				Engine.objects.Remove (go);
			}
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			return Engine.objects.Where (go => go.activeInHierarchy).Select (go => go.GetComponent (type)).FirstOrDefault (c => c != null);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof (T));
		}

		public static implicit operator bool (Object obj)
		{
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return a ? ReferenceEquals (a, b) : !b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal bool kept;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			// No Awake runs here, unlike Unity, which calls Awake on a new MonoBehaviour of an
			// active GameObject inside AddComponent.
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that no object carries gives null here, unlike Unity, which throws when the
			// tag is not defined.
			return Engine.objects.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field, so moving a parent does not move its children, unlike Unity's
		/// world position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform> ();

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// A pending Invoke (method, repeating when rate > 0) or a waiting coroutine (routine), due
		/// at time on the scaled clock.
		/// </summary>
		class Pending
		{
			public string method;
			public IEnumerator routine;
			public float time;
			public float rate;
		}

		internal bool started;
		List<Pending> pending = new List<Pending> ();

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			pending.Add (new Pending { method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			pending.RemoveAll (p => p.method != null);
		}

		public void CancelInvoke (string methodName)
		{
			pending.RemoveAll (p => p.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			if (Engine.Run (() => routine.MoveNext ()) is true) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				pending.Add (new Pending { routine = routine, time = Time.time + (wait != null ? wait.seconds : 0) });
			}
		}

		internal void Send (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				Engine.Run (() => method.Invoke (this, null));
			}
		}

		internal void RunDue ()
		{
			foreach (Pending p in pending.ToList ()) {
				// Only destroyed is checked, so coroutines keep running on an inactive GameObject;
				// Unity stops them when the GameObject is deactivated.
				if (destroyed || p.time > Time.time || !pending.Contains (p)) {
					continue;
				}
				if (p.rate > 0) {
					p.time += p.rate;
				} else {
					pending.Remove (p);
				}
				if (p.routine != null) {
					StartCoroutine (p.routine);
				} else {
					Send (p.method);
				}
			}
		}
	}

	/// <summary>
	/// The engine's loop: the loaded scene's objects, the scene builder that example/ hands in, and
	/// one frame at a time.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action<string> buildScene;
		public static bool quit;
		internal static string pendingScene;

		public static void Reset ()
		{
			objects.Clear ();
			pendingScene = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll ();
		}

		public static void Frame (float step)
		{
			if (pendingScene != null) {
				foreach (GameObject go in objects.ToList ()) {
					if (!go.kept && go.transform.parent == null) {
						Object.Destroy (go);
					}
				}
				Application.loadedLevelName = pendingScene;
				pendingScene = null;
				buildScene (Application.loadedLevelName);
			}
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in live) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Send ("Start");
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.Send ("Update");
				}
			}
			foreach (MonoBehaviour b in live) {
				b.RunDue ();
			}
		}

		/// <summary>
		/// Runs a script's code as the engine does: an exception is printed and play goes on.
		/// </summary>
		public static object Run (Func<object> code)
		{
			try {
				return code ();
			} catch (Exception e) {
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine (cause.GetType ().Name + ": " + cause.Message);
				return null;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevelAsync (string name)
		{
			Engine.pendingScene = name;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Open URL: " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			ints.TryGetValue (key, out int value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}

	public static class Mathf
	{
		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			// The floats print in default format, unlike Unity's fixed number of decimals.
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}

		public static bool operator == (Color lhs, Color rhs)
		{
			return lhs.Equals (rhs);
		}

		public static bool operator != (Color lhs, Color rhs)
		{
			return !lhs.Equals (rhs);
		}

		public override bool Equals (object other)
		{
			return other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
		}

		public override int GetHashCode ()
		{
			return HashCode.Combine (r, g, b, a);
		}

		public override string ToString ()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			// Any name is stored here, unlike Unity, where setting a parameter the controller
			// lacks only logs a warning.
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			// volumeScale is ignored.
			Console.WriteLine ("Sound: " + clip.name);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SocialPlatforms
{
}
