// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.SceneManagement): only the
// members src/ calls, plus Engine, the engine's own side that a host drives (frames on a simulated
// clock, the scene build list, prefabs, gizmo drawing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// A destroyed object equals null and tests false, as the engine's objects do.
	static bool Dead (Object o) { return o is null || o.destroyed; }
	public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b); }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public static implicit operator bool (Object o) { return !Dead (o); }
	public override bool Equals (object o) { return base.Equals (o); }
	public override int GetHashCode () { return base.GetHashCode (); }

	/// <summary>
	/// Only GameObjects are removed at the end of the frame in this stub, and a component passed in
	/// is dropped. Unity destroys the component itself.
	/// </summary>
	public static void Destroy (Object obj) { Engine.doomed.Add (obj); }

	// Clones the object with its children and components; references inside the clone point at
	// the clone's own parts.
	public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
		var map = new Dictionary<Object, Object> ();
		var clone = Copy (original as GameObject ?? ((Component)(Object)original).gameObject, map);
		foreach (var c in map.Values.OfType<Component> ())
			for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue (c) is Object o && map.ContainsKey (o))
						f.SetValue (c, map [o]);
					else if (f.GetValue (c) is Object[] a) {
						a = (Object[])a.Clone ();
						for (int i = 0; i < a.Length; i++)
							if (a [i] is not null && map.ContainsKey (a [i]))
								a [i] = map [a [i]];
						f.SetValue (c, a);
					}
				}
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		return (T)map [original];
	}

	static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
		var clone = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
		map [original] = clone;
		map [original.transform] = clone.transform;
		clone.transform.position = original.transform.position;
		clone.transform.rotation = original.transform.rotation;
		clone.transform.localScale = original.transform.localScale;
		foreach (var c in original.components.Skip (1)) {
			var copy = (Component)c.MemberwiseClone ();
			copy.gameObject = clone;
			copy.awoken = copy.started = false;
			if (copy is MonoBehaviour m)
				m.routines = new ();
			clone.components.Add (copy);
			map [c] = copy;
		}
		foreach (var child in original.transform.children)
			Copy (child.gameObject, map).transform.parent = clone.transform;
		return clone;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public bool activeSelf { get; internal set; } = true;
	internal List<Component> components = new ();

	public GameObject (string name = "GameObject") {
		this.name = name;
		AddComponent<Transform> ();
		Engine.objects.Add (this);
	}

	public Transform transform { get { return (Transform)components [0]; } }
	public GameObject gameObject { get { return this; } }
	// A child of an inactive object does not run.
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive (bool value) { activeSelf = value; }
	public bool CompareTag (string value) { return tag == value; }

	public T AddComponent<T> () where T : Component, new () {
		var c = new T { gameObject = this };
		components.Add (c);
		return c;
	}
	public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
	public T GetComponentInChildren<T> () {
		return activeInHierarchy && GetComponent<T> () != null ? GetComponent<T> ()
			: transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
	}
	/// <summary>
	/// In this stub a tag that is not defined gives null, while Unity throws for an undefined tag.
	/// </summary>
	public static GameObject FindGameObjectWithTag (string tag) {
		return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
	}
	// The host sends physics messages (OnCollisionEnter) with this.
	public void SendMessage (string methodName, object value) {
		// A message that no component handles is dropped silently here. Unity's default
		// SendMessage logs an error when there is no receiver.
		foreach (var c in components.ToList ())
			c.Call (methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	internal bool awoken, started;

	public Transform transform { get { return gameObject.transform; } }
	public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

	internal void Call (string methodName, params object[] args) {
		try {
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw (e.InnerException);
		}
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal List<(IEnumerator routine, double at, int frame)> routines = new ();

	// Runs the routine to its first yield, as the engine does.
	public void StartCoroutine (IEnumerator routine) {
		// This stub starts the routine even on an inactive object, where Unity refuses with an
		// error. It also returns nothing instead of a Coroutine.
		if (routine.MoveNext ())
			routines.Add ((routine, Engine.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0), Engine.frame));
	}
	public void StopCoroutine (IEnumerator routine) { routines.RemoveAll (r => r.routine == routine); }
	public static void print (object message) { Debug.Log (message); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

/// <summary>
/// allowSceneActivation is never read here: the load finishes and isDone turns true even when it is
/// false. Unity holds the scene back until it is set.
/// </summary>
public class AsyncOperation {
	public bool isDone, allowSceneActivation;
}

public class Transform : Component {
	/// <summary>
	/// position is stored per transform and never follows the parent. In Unity, moving a parent
	/// moves its children's world positions.
	/// </summary>
	public Vector3 position, localScale = Vector3.one;
	public Quaternion rotation = Quaternion.identity;
	internal List<Transform> children = new ();
	Transform parentTransform;

	public Transform parent {
		get { return parentTransform; }
		set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
	}
	public Transform GetChild (int index) { return children [index]; }
	public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS (position, rotation, localScale); } }
}

public record struct Vector3 (float x, float y, float z) {
	public static Vector3 zero { get { return default; } }
	public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
}

public record struct Quaternion (float x, float y, float z, float w) {
	public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
}

public record struct Color (float r, float g, float b, float a);

public record struct Matrix4x4 (System.Numerics.Matrix4x4 m) {
	public static Matrix4x4 identity { get { return new Matrix4x4 (System.Numerics.Matrix4x4.Identity); } }
	public static Matrix4x4 TRS (Vector3 p, Quaternion q, Vector3 s) {
		return new Matrix4x4 (System.Numerics.Matrix4x4.CreateScale (s.x, s.y, s.z)
			* System.Numerics.Matrix4x4.CreateFromQuaternion (new System.Numerics.Quaternion (q.x, q.y, q.z, q.w))
			* System.Numerics.Matrix4x4.CreateTranslation (p.x, p.y, p.z));
	}
}

public class Camera : Behaviour {
	/// <summary>
	/// The camera's enabled flag is not checked here. Unity's Camera.main returns the first enabled
	/// camera tagged MainCamera.
	/// </summary>
	public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }
}

public class Animator : Behaviour { }

public class Animation : Behaviour {
	public bool isPlaying;
	public void Play () { isPlaying = true; }
	public void Stop () { isPlaying = false; }
}

public class AudioClip : Object { }

// Plays a clip by recording it.
public class AudioSource : Behaviour {
	public List<AudioClip> played = new ();
	public void PlayOneShot (AudioClip clip) { played.Add (clip); }
}

public class BoxCollider : Component {
	public Vector3 size = Vector3.one;
}

public class Collision {
	public GameObject gameObject;
	public Collision (GameObject other) { gameObject = other; }
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu (string menuName) { }
}

public enum KeyCode { R }

public static class Input {
	internal static HashSet<KeyCode> released = new ();
	public static bool GetKeyUp (KeyCode key) { return released.Contains (key); }
	// The host releases a key; GetKeyUp is true in the next frame.
	public static void Release (KeyCode key) { released.Add (key); }
}

public static class Time {
	public static float deltaTime;
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine (message); }
}

public static class Resources {
	/// <summary>
	/// This stub does nothing, while Unity unloads unreferenced assets and returns an
	/// AsyncOperation.
	/// </summary>
	public static void UnloadUnusedAssets () { }
}

public static class Application {
	public static string loadedLevelName { get { return SceneManager.GetActiveScene ().name; } }
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live only in memory here and Engine.Reset clears them. Unity's PlayerPrefs persist
	/// between runs.
	/// </summary>
	internal static Dictionary<string, float> floats = new ();
	public static float GetFloat (string key) { return floats.GetValueOrDefault (key); }
	public static void SetFloat (string key, float value) { floats [key] = value; }
}

public static class Gizmos {
	public static Matrix4x4 matrix = Matrix4x4.identity;
	public static Color color;
	public static List<(Matrix4x4 matrix, Color color, Vector3 center, Vector3 size)> cubes = new ();
	public static void DrawCube (Vector3 center, Vector3 size) { cubes.Add ((matrix, color, center, size)); }
}

// The engine's own side, driven by the host.
public static class Engine {
	public static List<(string name, Action fill)> scenes = new ();
	public static List<GameObject> objects = new ();
	internal static List<Object> doomed = new ();
	internal static double clock;
	internal static int frame, active, pending = -1, pendingFrame;
	internal static AsyncOperation pendingLoad;

	// Clears everything and makes the first scene of the build list active, empty: the host
	// then builds its objects, or loads it to have it filled.
	public static void Reset (params (string name, Action fill)[] buildList) {
		objects.ToList ().ForEach (Kill);
		doomed.Clear ();
		scenes = buildList.ToList ();
		clock = frame = active = 0;
		pending = -1;
		Input.released.Clear ();
		PlayerPrefs.floats.Clear ();
		Gizmos.cubes.Clear ();
		KTGameCenter.SharedCenter ().sent.Clear ();
	}

	// Takes a scene object out of the scene, to be kept as a prefab.
	public static GameObject Prefab (GameObject go) {
		objects.Remove (go);
		go.transform.children.ForEach (t => Prefab (t.gameObject));
		return go;
	}

	internal static AsyncOperation Request (int index, int delay) {
		pending = index;
		pendingFrame = frame + delay;
		return pendingLoad = new AsyncOperation ();
	}

	static void Kill (GameObject go) {
		go.destroyed = true;
		go.components.ForEach (c => c.destroyed = true);
		go.transform.children.ForEach (t => Kill (t.gameObject));
		objects.Remove (go);
	}

	static List<MonoBehaviour> Live () {
		return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
	}

	// One frame of dt seconds: a due scene load, Awake, Start, Update, coroutines, then Destroy.
	public static void Step (float dt = 0.1f) {
		if (pending >= 0 && frame >= pendingFrame) {
			objects.ToList ().ForEach (Kill);
			active = pending;
			pending = -1;
			scenes [active].fill?.Invoke ();
			pendingLoad.isDone = true;
		}
		frame++;
		clock += dt;
		Time.deltaTime = dt;
		for (var wake = Live (); wake.Any (b => !b.awoken); wake = Live ())
			foreach (var b in wake.Where (b => !b.awoken)) {
				b.awoken = true;
				// Awake runs here at the next Step. Unity calls it while AddComponent or the scene
				// load is still running.
				b.Call ("Awake");
			}
		foreach (var b in Live ())
			if (b.enabled && !b.started && b.gameObject.activeInHierarchy) {
				b.started = true;
				b.Call ("Start");
			}
		foreach (var b in Live ())
			if (b.enabled && b.gameObject.activeInHierarchy)
				b.Call ("Update");
		foreach (var b in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
			if (!b.gameObject.activeInHierarchy)
				b.routines.Clear ();
			foreach (var r in b.routines.Where (r => r.frame < frame && r.at <= clock + 1e-6).ToList ()) {
				b.routines.Remove (r);
				b.StartCoroutine (r.routine);
			}
		}
		doomed.OfType<GameObject> ().ToList ().ForEach (Kill);
		doomed.Clear ();
		Input.released.Clear ();
	}

	public static void Run (float seconds, float dt = 0.1f) {
		for (double end = clock + seconds - 1e-6; clock < end;)
			Step (dt);
	}

	// The editor's gizmo pass.
	public static void DrawGizmos () {
		objects.SelectMany (o => o.components).ToList ().ForEach (c => c.Call ("OnDrawGizmos"));
	}
}
}

namespace UnityEngine.SceneManagement {

public struct Scene {
	public string name;
	public int buildIndex;
}

public static class SceneManager {
	public static Scene GetActiveScene () { return new Scene { name = Engine.scenes [Engine.active].name, buildIndex = Engine.active }; }
	// The load takes effect at the start of the next frame.
	public static void LoadScene (int sceneBuildIndex) { Engine.Request (sceneBuildIndex, 0); }
	/// <summary>
	/// An unknown name gives index -1, which leaves no load pending and logs nothing. Unity reports
	/// an error for a scene missing from the build list.
	/// </summary>
	public static void LoadScene (string sceneName) { LoadScene (Engine.scenes.FindIndex (s => s.name == sceneName)); }
	// Finishes a frame later; isDone turns true then.
	public static AsyncOperation LoadSceneAsync (string sceneName) { return Engine.Request (Engine.scenes.FindIndex (s => s.name == sceneName), 1); }
}
}
