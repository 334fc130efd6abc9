// Stand-in for UnityEngine's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, Collider, Renderer, Camera): what the game's scripts call, run by the frame loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// The rotation is ignored: the copy keeps the original's facing, where Unity gives it the
		/// rotation passed in.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position); }
		public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return Engine.ActiveComponents().FirstOrDefault(type.IsInstanceOfType); }
		public static void print(object message) { Debug.Log(message); }
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal Component Attach(Component c) { c.gameObject = this; components.Add(c); return c; }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Attach(Activator.CreateInstance<T>());
			Engine.Fill(c);
			if (!Engine.building && activeInHierarchy) Engine.Awake(c as MonoBehaviour);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(t => t != null);
		}
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			// Activation only wakes components not yet awoken; no OnEnable or OnDisable is sent
			// here, unlike Unity.
			if (!was && activeInHierarchy && !Engine.building) Engine.AwakeTree(this);
		}
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy && !Engine.Dispatch(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }
	}

	public class Transform : Component
	{
		Vector3 pos, fwd = new Vector3(0, 0, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return pos; }
			set { Vector3 d = value - pos; pos = value; foreach (Transform c in children) c.position += d; }
		}
		/// <summary>
		/// Turning a transform leaves its children's positions and facings as they are, while in
		/// Unity they turn with it.
		/// </summary>
		public Vector3 forward { get { return fwd; } set { fwd = value.normalized; } }
		public Transform parent
		{
			get { return parentTransform; }
			set { if (parentTransform != null) parentTransform.children.Remove(this); parentTransform = value; if (value != null) value.children.Add(this); }
		}
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - pos;
			if (d.magnitude > 0) forward = d;
		}
		// Turns about the vertical by y degrees, clockwise seen from above as in Unity.
		public void Rotate(float x, float y, float z)
		{
			// x and z are ignored, so only turns about the vertical happen; Unity turns about all
			// three axes.
			double a = y * Math.PI / 180;
			forward = new Vector3((float)(fwd.x * Math.Cos(a) + fwd.z * Math.Sin(a)), fwd.y, (float)(-fwd.x * Math.Sin(a) + fwd.z * Math.Cos(a)));
		}
	}

	// A box of the given size centred on the object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal bool Overlaps(Collider o)
		{
			// The box keeps to the world's axes whatever the object's facing, unlike a turned
			// Unity BoxCollider.
			Vector3 d = transform.position - o.transform.position, s = (size + o.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	// Orthographic: a world unit a pixel, the screen's origin at the camera's position, looking along its forward.
	public class Camera : Behaviour
	{
		public Rect pixelRect;
		public static Camera main { get { return Engine.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera mainCamera { get { return main; } }

		void Axes(out Vector3 right, out Vector3 up)
		{
			right = Vector3.Cross(Vector3.up, transform.forward);
			right = right.magnitude < 1e-4f ? new Vector3(1, 0, 0) : right.normalized;
			up = Vector3.Cross(transform.forward, right);
		}
		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 right, up;
			Axes(out right, out up);
			return new Ray(transform.position + right * point.x + up * point.y, transform.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 right, up, d = world - transform.position;
			Axes(out right, out up);
			return new Vector3(Vector3.Dot(d, right), Vector3.Dot(d, up), Vector3.Dot(d, transform.forward));
		}
	}
}
