// Stand-in for the Unity engine's player loop: scenes, messages, the frame, Invoke, coroutines,
// Instantiate and Destroy, and the screen output. The host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public object wait;
			public int frame;
			public float until;
			public Coroutine handle = new Coroutine();
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;
		internal static string nextScene;
		internal static AsyncOperation nextLoad;
		public static int frame;

		// What the user sees, a line a change; the tests read it.
		public static List<string> screen = new List<string>();

		public static void Print(string line)
		{
			screen.Add(line);
			Console.WriteLine(line);
		}

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		// Takes an object out of the scene, to be used only as the original of Instantiate.
		public static void Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// Objects of the old scene are only flagged destroyed here. Unity calls OnDisable and
		/// OnDestroy on their scripts when a scene unloads, which this Load never does.
		/// </summary>
		public static void Load(string scene)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroyQueue.Clear();
			loading = true;
			scenes[scene]();
			loading = false;
			Print("Scene " + scene);
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && go.active)
					Activate(go, true);
		}

		internal static void Activate(GameObject go, bool on)
		{
			if (go.live == on || go.destroyed)
				return;
			go.live = on;
			bool wake = !go.awoken;
			go.awoken = true;
			foreach (Component c in go.components.ToList())
			{
				if (go.live != on)
					return;
				if (wake)
					Wake(c);
				else if (c is MonoBehaviour && ((Behaviour)c).enabled)
					Call(c, on ? "OnEnable" : "OnDisable", null);
			}
			if (!on)
				routines.RemoveAll(r => r.owner.go == go);
			foreach (TextMesh t in go.components.OfType<TextMesh>())
				if (on && t.text != null)
					Print(t.name + ": " + t.text);
			foreach (Transform child in go.transform)
				if (child.gameObject.active)
					Activate(child.gameObject, on);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour))
				return;
			Call(c, "Awake", null);
			if (c.go.live && ((Behaviour)c).enabled)
				Call(c, "OnEnable", null);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static void Call(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || c.destroyed)
				return;
			object result = null;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Print("Error in " + c.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			if (result is IEnumerator)
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Resume(r))
				routines.Add(r);
			return r.handle;
		}

		static bool Resume(Routine r)
		{
			bool more = false;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Print("Error in coroutine of " + r.owner.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
			}
			if (!more)
			{
				r.handle.done = true;
				return false;
			}
			r.wait = r.steps.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds)
				r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
			return true;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds)
				return Time.time >= r.until;
			if (r.wait is AsyncOperation)
				return ((AsyncOperation)r.wait).isDone;
			if (r.wait is WWW)
				return ((WWW)r.wait).isDone;
			if (r.wait is Coroutine)
				return ((Coroutine)r.wait).done;
			return frame > r.frame;
		}

		// The components of a type on active objects.
		internal static List<T> Components<T>()
		{
			return objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToList();
		}

		// Enabled scripts of active objects.
		static List<MonoBehaviour> Live() { return Components<MonoBehaviour>().Where(b => b.enabled).ToList(); }

		static void Send(List<MonoBehaviour> scripts, string name)
		{
			foreach (MonoBehaviour b in scripts)
				if (b.enabled && b.go.live && !b.destroyed)
					Call(b, name, null);
		}

		public static void Step()
		{
			frame++;
			Time.Advance();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.go.live)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			// FixedUpdate runs exactly once per Step here, while Unity runs it on a fixed
			// timestep, zero or several times in a frame.
			Send(live, "FixedUpdate");
			Physics.Step();
			Send(live, "Update");
			foreach (Invocation i in invokes.ToList())
			{
				if (i.owner.destroyed)
					invokes.Remove(i);
				else if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.rate > 0)
						i.at += i.rate;
					else
						invokes.Remove(i);
					Call(i.owner, i.method, null);
				}
			}
			foreach (Routine r in routines.ToList())
				if (r.owner.destroyed || !r.owner.go.live)
					routines.Remove(r);
				else if (routines.Contains(r) && Ready(r) && !Resume(r))
					routines.Remove(r);
			foreach (Animation a in Components<Animation>())
				if (a.enabled)
					a.Advance(Time.deltaTime);
			Send(live, "LateUpdate");
			Camera.Visibility();
			GUI.Frame(Live());
			foreach (Object o in destroyQueue.ToList())
				Remove(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (nextScene != null)
			{
				string scene = nextScene;
				nextScene = null;
				Load(scene);
				if (nextLoad != null)
					nextLoad.isDone = true;
				nextLoad = null;
			}
		}

		/// <summary>
		/// Destroying here calls OnDisable but never OnDestroy, unlike Unity, which calls OnDestroy
		/// on each destroyed script.
		/// </summary>
		static void Remove(Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && c.go.live && ((Behaviour)c).enabled)
					Call(c, "OnDisable", null);
				c.go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			Activate(go, false);
			go.transform.parent = null;
			Forget(go);
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform)
				Forget(child.gameObject);
		}

		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			if (place != null)
				place(copy.transform);
			if (copy.active && !loading)
				Activate(copy, true);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies what Unity serialises: public and engine fields, references inside the copy
		// pointed at their clones.
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of scripts are never copied here, even those marked
					// SerializeField, unlike Unity's Instantiate, which copies serialised private
					// fields.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || t.Assembly == typeof(Object).Assembly))
						continue;
					object value = f.GetValue(source);
					System.Array array = value as System.Array;
					if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						array = (System.Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							array.SetValue(Map(array.GetValue(i), map), i);
						value = array;
					}
					f.SetValue(copy, Map(value, map));
				}
			copy.Cloned();
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			return o != null && map.ContainsKey(o) ? map[o] : value;
		}
	}
}
