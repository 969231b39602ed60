// Stand-in for the Unity engine's player loop, physics and scene loading: the host's side. It runs
// the scene in fixed steps, sends the engine's messages to the scripts and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<(Object obj, double at)> timed = new List<(Object, double)> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static int? levelToLoad;
		internal static bool quitting;

		// Builds the scene of a given index; the host sets it.
		public static Action<int> build;
		public static bool running = true;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double at, repeat;
		}

		internal static IEnumerable<GameObject> Live () => scene.Where (go => !go.destroyed && go.activeInHierarchy);

		// Takes an object and its children out of the scene: a prefab, found and run only through its copies.
		public static GameObject Prefab (GameObject go)
		{
			scene.RemoveAll (g => go.Tree ().Contains (g));
			return go;
		}

		// Starts afresh at a scene, as when the game is launched.
		public static void Start (int level)
		{
			scene.Clear (); doomed.Clear (); timed.Clear (); invokes.Clear (); touching.Clear (); Input.pressed.Clear ();
			Time.time = 0; Time.timeScale = 1; levelToLoad = null; quitting = false; running = true;
			Load (level);
		}

		static void Load (int level)
		{
			Application.loadedLevel = level;
			Time.levelStart = Time.time;
			build (level);
		}

		public static void Press (KeyCode key) => Input.pressed.Add (key);

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / step) && running; i++)
				Step ();
		}

		// One step of the game; a tap on the screen, when given, comes after the scripts' Start.
		public static void Step (Action tap = null)
		{
			var live = Live ().ToList ();
			var scripts = live.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var mb in scripts.Where (mb => !mb.started && mb.enabled)) {
				mb.started = true;
				Call (mb, "Start", null);
			}
			tap?.Invoke ();
			if (Time.timeScale > 0) {
				foreach (var mb in scripts.Where (mb => mb.started && mb.enabled))
					Call (mb, "FixedUpdate", null);
				Physics (live);
			}
			foreach (var mb in scripts.Where (mb => mb.started && mb.enabled))
				Call (mb, "Update", null);
			Time.time += Time.deltaTime;
			Invocation due;
			while ((due = invokes.Where (i => i.at <= Time.time).OrderBy (i => i.at).FirstOrDefault ()) != null) {
				if (due.repeat > 0)
					due.at += due.repeat;
				else
					invokes.Remove (due);
				Call (due.target, due.method, null);
			}
			foreach (var t in timed.Where (t => t.at <= Time.time).ToList ()) {
				timed.Remove (t);
				doomed.Add (t.obj);
			}
			Flush ();
			Input.pressed.Clear ();
			if (levelToLoad is int level) {
				levelToLoad = null;
				doomed.AddRange (scene.Where (go => go.transform.parent == null));
				Flush ();
				touching.Clear ();
				Load (level);
			}
			if (quitting) {
				foreach (var mb in scene.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ())
					Call (mb, "OnApplicationQuit", null);
				doomed.AddRange (scene);
				Flush ();
				running = false;
			}
		}

		// Destroy takes effect here: all that goes is taken out of the scene first, then each
		// component gets OnDestroy once.
		static void Flush ()
		{
			while (doomed.Count > 0) {
				var gone = doomed.SelectMany (o => o is GameObject go ? go.Tree ().SelectMany (g => g.components.Prepend<Object> (g)) : new[] { o }).Where (o => !o.destroyed).Distinct ().ToList ();
				doomed.Clear ();
				gone.ForEach (o => o.destroyed = true);
				scene.RemoveAll (go => go.destroyed);
				invokes.RemoveAll (i => i.target.destroyed);
				foreach (var c in gone.OfType<Component> ()) {
					if (c is MonoBehaviour mb)
						Call (mb, "OnDestroy", null);
					if (!c.gameObject.destroyed)
						c.gameObject.components.Remove (c);
				}
			}
		}

		// Plain physics: a ConstantForce moves its Rigidbody along the free axes, in units a second;
		// overlapping colliders, one of them with a Rigidbody, get the enter and exit messages.
		static void Physics (List<GameObject> live)
		{
			foreach (var go in live) {
				var body = go.GetComponent<Rigidbody> ();
				var force = go.GetComponent<ConstantForce> ();
				if (body == null || force == null)
					continue;
				var c = body.constraints;
				var move = force.force * Time.deltaTime;
				go.transform.position += new Vector3 (c.HasFlag (RigidbodyConstraints.FreezePositionX) ? 0 : move.x, c.HasFlag (RigidbodyConstraints.FreezePositionY) ? 0 : move.y, c.HasFlag (RigidbodyConstraints.FreezePositionZ) ? 0 : move.z);
			}
			var colliders = live.SelectMany (go => go.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			var bodies = colliders.Select (c => c.rigidbody != null).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
					if (!(bodies [i] || bodies [j]) || Math.Abs (d.x) * 2 >= s.x || Math.Abs (d.y) * 2 >= s.y)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					} else {
						Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
						Send (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
					}
				}
			foreach (var (a, b) in touching.Where (p => !now.Contains (p) && (p.Item1.isTrigger || p.Item2.isTrigger) && colliders.Contains (p.Item1) && colliders.Contains (p.Item2))) {
				Send (a.gameObject, "OnTriggerExit", b);
				Send (b.gameObject, "OnTriggerExit", a);
			}
			touching = now;
		}

		// Calls a method of each script on the object, public or not; true when one had it.
		internal static bool Send (GameObject go, string method, object value)
		{
			bool received = false;
			foreach (var mb in go.components.OfType<MonoBehaviour> ().ToList ())
				received |= Call (mb, method, value);
			return received;
		}

		static bool Call (MonoBehaviour mb, string method, object value)
		{
			var m = mb.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var p = m?.GetParameters ();
			if (m == null || p.Length > 1 || (p.Length == 1 && value == null))
				return false;
			m.Invoke (mb, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { p [0].ParameterType.IsInstanceOfType (value) ? value : Convert.ChangeType (value, p [0].ParameterType) }, null);
			return true;
		}

		// The screen: one active object a line, with its path, tag, position and what it shows.
		public static string Screen () => string.Concat (Live ().Select (go => {
			var path = go.name;
			for (var t = go.transform.parent; t != null; t = t.parent)
				path = t.gameObject.name + "/" + path;
			var text = go.GetComponent<UI.Text> ();
			var shows = (text != null ? $" \"{text.text}\" {text.color}" : "")
				+ (go.GetComponent<UI.Image> ()?.sprite is Sprite s ? " sprite " + s.name : "")
				+ (go.GetComponent<SpriteRenderer> () is SpriteRenderer r && !r.enabled ? " hidden" : "")
				+ (go.GetComponent<Animator> ()?.state is string a ? " playing " + a : "");
			return $"{path}{(go.tag == "Untagged" ? "" : " [" + go.tag + "]")} {go.transform.position}{shows}\n";
		}));
	}
}
