// Stand-in for the Unity player's loop: loads a scene that the host builds, calls the scripts' messages
// (Awake, Start, Update, coroutines, triggers, OnDestroy, OnApplicationQuit) and takes the host's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using GooglePlayGames;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts this fixed step, scaled by Time.timeScale, so a run plays out the same
		/// each time; Unity's frame time follows the real frame rate instead.
		/// </summary>
		public const float Step = 0.02f;
		public static Action<string> SceneBuilder;
		public static string[] LayerNames = new string[32];
		public static bool Quitted;
		public static int Loads;
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }
		// Names the file that PlayerPrefs.Save writes, and reads what it holds.
		public static void PrefsFile(string file) { PlayerPrefs.Read(file); }
		// Any object of the scene by name, active or not (for the host's show command).
		public static GameObject FindAny(string name) { return objects.FirstOrDefault(o => o.name == name); }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static bool building;
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; }

		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); routines.Clear(); touching.Clear();
			pendingLevel = null; Quitted = false; building = false;
			Time.time = 0; Time.timeScale = 1;
			Input.mousePosition = Vector3.zero; Input.held = Input.up = false; Input.keyUp = KeyCode.None;
			PlayerPrefs.DeleteAll(); PlayerPrefs.file = null;
			Application.loadedLevelName = "";
			Advertisement.ReadyZones = new List<string> { "defaultVideoAndPictureZone", "rewardedVideo" };
			Advertisement.Result = ShowResult.Finished;
			PlayGamesPlatform.Instance = null; Social.Active = null;
		}

		// Destroys the scene's objects, has the host build the named one, then wakes its active objects.
		public static void Load(string level)
		{
			foreach (GameObject o in objects.ToList()) Teardown(o);
			objects.Clear(); toDestroy.Clear(); routines.Clear(); touching.Clear();
			building = true;
			try { SceneBuilder(level); } finally { building = false; }
			Application.loadedLevelName = level;
			Loads++;
			Debug.Log("Loaded level " + level);
			foreach (GameObject o in objects.ToList())
				if (o.activeInHierarchy) foreach (Component c in o.components.ToList()) Awake(c as MonoBehaviour);
		}

		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			if (PlayGamesPlatform.Instance != null) PlayGamesPlatform.Instance.Answer();
			List<MonoBehaviour> live = ActiveComponents().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b)) Call(b, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (!Runs(r.owner, false)) routines.Remove(r);
				else if (Time.time >= r.at && !Advance(r)) routines.Remove(r);
			}
			// Trigger messages come after Update and the coroutines here, and no FixedUpdate is
			// ever called, whereas Unity sends them from its physics step, which runs before
			// Update.
			Triggers();
			foreach (Object o in toDestroy.ToList()) Teardown(o);
			toDestroy.Clear();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quitted; i--) Frame();
		}

		// A click: a frame with the left button held, then one where it is released.
		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = true; Frame();
			Input.held = false; Input.up = true; Frame();
			Input.up = false;
		}

		public static void Press(GameObject target)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
			Click(p.x, p.y);
		}

		public static void Key(KeyCode key)
		{
			Input.keyUp = key; Frame();
			Input.keyUp = KeyCode.None;
		}

		internal static List<Component> ActiveComponents()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
		}

		static bool Runs(MonoBehaviour b, bool enabledToo = true)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy && (b.enabled || !enabledToo);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void AwakeTree(GameObject o)
		{
			if (!o.activeInHierarchy) return;
			foreach (Component c in o.components.ToList()) Awake(c as MonoBehaviour);
			foreach (Transform t in o.transform.children.ToList()) AwakeTree(t.gameObject);
		}

		static MethodInfo Method(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(Members).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		// Calls the named method of the behaviour, as Unity does: an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType)
			{
				Debug.LogError("Calling " + name + " with no value, but it takes a " + ps[0].ParameterType.Name);
				return true;
			}
			object[] args = ps.Length == 0 ? null : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static bool Dispatch(GameObject o, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) any |= Call(b, name, value);
			return any;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name)
		{
			var r = new Routine { owner = owner, steps = (IEnumerator)Method(owner.GetType(), name).Invoke(owner, null) };
			if (Advance(r)) routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) return false;
			}
			catch (Exception e) { Debug.LogError(e); return false; }
			var wait = r.steps.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? Step / 2 : wait.seconds);
			return true;
		}

		static void Triggers()
		{
			List<Collider> boxes = ActiveComponents().OfType<Collider>().ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					// Unlike Unity, no Rigidbody is needed: any two active boxes on different
					// objects touch when either is a trigger, and solid boxes send no collision
					// messages and never push each other.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					Dispatch(a.gameObject, message, b);
					Dispatch(b.gameObject, message, a);
				}
			foreach (var gone in touching.Where(p => !now.Contains(p) && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
			{
				Dispatch(gone.Item1.gameObject, "OnTriggerExit", gone.Item2);
				Dispatch(gone.Item2.gameObject, "OnTriggerExit", gone.Item1);
			}
			touching = now;
		}

		static void Teardown(Object o)
		{
			var go = o as GameObject;
			if (go == null)
			{
				var c = o as Component;
				if (c == null || c.destroyed) return;
				var b = c as MonoBehaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed) return;
			foreach (Transform t in go.transform.children.ToList()) Teardown(t.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		// Fills what Unity's serializer would: public arrays and lists start empty, [Serializable] classes as new instances.
		internal static void Fill(object target)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(target) != null) continue;
				if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string))
				{
					object value = Activator.CreateInstance(t);
					Fill(value);
					f.SetValue(target, value);
				}
			}
		}

		// Copies the object with its children and components; references inside the copy point at the copies.
		internal static Object Instantiate(Object original, Vector3 position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(source, null, map);
			foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, c.GetType(), map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			// The copy is always made active, even from an inactive original, where Unity gives
			// the clone the original's active state.
			copy.SetActive(true);
			// While the host builds a scene the copy waits to be woken at the end of Load; Unity
			// wakes an active copy inside Instantiate itself.
			if (!building) AwakeTree(copy);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			copy.transform.forward = source.transform.forward;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// The clone keeps every field of the original, private ones included, while Unity
				// copies only serialized fields and leaves the others at their defaults.
				var clone = (Component)Clone(c);
				var b = clone as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				map[c] = copy.Attach(clone);
			}
			foreach (Transform t in source.transform.children) Copy(t.gameObject, copy.transform, map);
			return copy;
		}

		static object Clone(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static void Remap(object target, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t.Assembly == type.Assembly && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					f.SetValue(target, Copied(f.GetValue(target), map));
		}

		static object Copied(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object) return value;
			var array = value as Array;
			if (array != null)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copied(copy.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Copied(item, map));
				return copy;
			}
			if (!value.GetType().IsSerializable) return value;
			object clone = Clone(value);
			Remap(clone, clone.GetType(), map);
			return clone;
		}
	}
}
