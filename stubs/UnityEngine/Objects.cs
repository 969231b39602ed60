// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, written from what the game's scripts call. Engine.cs runs them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static void Destroy (Object obj, float t = 0)
		{
			if (obj == null)
				return;
			if (t > 0)
				Engine.timed.Add ((obj, Time.time + t));
			else
				Engine.doomed.Add (obj);
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// returns the copy of that component.
			var go = (GameObject)original;
			return Instantiate (original, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var go = ((GameObject)original).Copy (null);
			go.name += "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public AudioSource audio => GetComponent<AudioSource> ();

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new()
		{
			// No Awake is sent, unlike Unity, which calls it on a new script at once.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public T GetComponentInChildren<T> () => Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();

		internal IEnumerable<GameObject> Tree () => new[] { this }.Concat (transform.children.SelectMany (t => t.gameObject.Tree ()));

		public void SendMessage (string method, object value = null)
		{
			if (!Engine.Send (this, method, value))
				Debug.Log ("SendMessage " + method + " has no receiver!");
		}

		// A copy with its children, components and their field values, put into the scene.
		internal GameObject Copy (Transform parent)
		{
			var go = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			go.transform.parent = parent;
			foreach (var c in components.Where (c => !(c is Transform)))
				go.components.Add (c.Copy (go));
			foreach (var child in transform.children.ToList ())
				child.gameObject.Copy (go.transform);
			return go;
		}

		public static GameObject Find (string path)
		{
			var parts = path.Split ('/');
			return Engine.Live ().FirstOrDefault (go => {
				var t = go.transform;
				for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.gameObject.name != parts [i])
						return false;
				return true;
			});
		}

		public static GameObject FindWithTag (string tag) => FindGameObjectWithTag (tag);

		public static GameObject FindGameObjectWithTag (string tag) => Engine.Live ().FirstOrDefault (go => go.tag == tag);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Live ().Where (go => go.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Transform transform => gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();

		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();

		public Rigidbody rigidbody => GetComponent<Rigidbody> ();

		public AudioSource audio => GetComponent<AudioSource> ();

		public ConstantForce constantForce => GetComponent<ConstantForce> ();

		public Collider collider => GetComponent<Collider> ();

		internal virtual Component Copy (GameObject owner)
		{
			// This is a shallow copy: fields that point into the copied object's own tree still
			// point at the original's objects, and arrays are shared, unlike Unity, which remaps
			// such references to the copies.
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 pos;
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Quaternion rotation = Quaternion.identity;

		// World position; children move with their parent.
		public Vector3 position {
			get => pos;
			set {
				foreach (var child in children)
					child.position += value - pos;
				pos = value;
			}
		}

		public Transform parent {
			get => up;
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public void Translate (Vector3 v, Space space = Space.Self) => position += space == Space.World ? v : rotation * v;

		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));

		/// <summary>
		/// Children keep their positions and rotations, unlike Unity, where they turn with their
		/// parent.
		/// </summary>
		public void Rotate (Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis (angle, axis);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Copy (GameObject owner)
		{
			var c = (MonoBehaviour)base.Copy (owner);
			c.started = false;
			return c;
		}

		public void Invoke (string method, float time) => InvokeRepeating (method, time, 0);

		public void InvokeRepeating (string method, float time, float repeatRate) => Engine.invokes.Add (new Engine.Invocation { target = this, method = method, at = Time.time + time, repeat = repeatRate });

		public void CancelInvoke (string method) => Engine.invokes.RemoveAll (i => i.target == this && i.method == method);

		public bool IsInvoking (string method) => Engine.invokes.Any (i => i.target == this && i.method == method);

		public static void print (object message) => Debug.Log (message);
	}

	[System.AttributeUsage (System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute
	{
	}
}
