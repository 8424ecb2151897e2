// Stand-in for the Unity player loop, which Unity itself runs: the scene's objects, Awake, Start,
// Update and LateUpdate, coroutines, Invoke, animators, 2D trigger enter, end-of-frame Destroy,
// Instantiate and scene loads, and the keys that the host presses. Not part of Unity's API: the
// example program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float time; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float time; }

		/// <summary>Everything the game printed (logs, sounds, URLs, dialogs, Google Play) since the last Boot.</summary>
		public static readonly List<string> Printed = new List<string>();
		public static bool QuitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static readonly List<Action> tickers = new List<Action>();
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool loading;
		static int pendingLoad = -1;
		internal static int loadedLevel;

		public static void Print(string line)
		{
			Printed.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Starts afresh: every object goes, time runs at 1, and scene <paramref name="scene"/> loads.</summary>
		public static void Boot(int scene)
		{
			foreach (var go in objects.ToList())
				Kill(go);
			routines.Clear(); invokes.Clear(); asyncLoads.Clear(); destroyQueue.Clear(); pressed.Clear(); touching.Clear();
			Printed.Clear();
			QuitRequested = false;
			pendingLoad = -1;
			Time.timeScale = 1;
			Load(scene);
		}

		/// <summary>A scene object by name, active or not, for the host's commands.</summary>
		public static GameObject Find(string name) { return objects.FirstOrDefault(go => go.name == name); }

		/// <summary>The key (a KeyCode name) or button name is down during the next frame.</summary>
		public static void Press(string key) { pressed.Add(key); }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !QuitRequested; t += FrameLength)
				Frame();
		}

		/// <summary>
		/// A fixed step of 1/targetFrameRate, or 1/30 when that is unset, unlike Unity, whose frame
		/// time is measured as it runs.
		/// </summary>
		static float FrameLength { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

		/// <summary>
		/// Unlike Unity, a frame sends no OnEnable or OnDisable, and trigger enters come after
		/// Update and coroutines rather than from the physics step that Unity runs before Update.
		/// </summary>
		public static void Frame()
		{
			Time.unscaledDeltaTime = FrameLength;
			Time.deltaTime = FrameLength * Time.timeScale;
			var live = Components<MonoBehaviour>().ToList();
			foreach (var b in live)
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (var b in live)
				if (Runs(b))
					Call(b, "Update", null);
			foreach (var p in invokes.ToList())
				if (p.owner == null || (p.time -= Time.deltaTime) <= 0)
				{
					invokes.Remove(p);
					if (p.owner != null)
						Call(p.owner, p.method, null);
				}
			RunCoroutines();
			foreach (var tick in tickers.ToList())
				Safe(tick, "tween");
			foreach (var b in Components<Behaviour>().ToList())
				if (Runs(b))
					Safe(b.Tick, b.name);
			Triggers();
			foreach (var b in live)
				if (Runs(b))
					Call(b, "LateUpdate", null);
			Gizmos.drawn.Clear();
			foreach (var b in live)
				if (Runs(b))
					Call(b, "OnDrawGizmos", null);
			pressed.Clear();
			foreach (var op in asyncLoads.ToList())
				if (op.allowSceneActivation)
				{
					asyncLoads.Remove(op);
					pendingLoad = op.scene;
					op.isDone = true;
				}
			if (pendingLoad >= 0)
			{
				int scene = pendingLoad;
				pendingLoad = -1;
				Load(scene);
			}
			foreach (var o in destroyQueue.ToList())
				Kill(o);
			destroyQueue.Clear();
		}

		internal static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<T> Components<T>()
		{
			foreach (var go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToList())
						if (c is T t && !c.destroyed)
							yield return t;
		}

		// ---- scenes ----

		internal static void RequestLoad(int scene) { pendingLoad = scene; }

		static void Load(int index)
		{
			foreach (var go in objects.ToList())
				if (!Root(go).keep)
					Kill(go);
			loadedLevel = index;
			Print("Scene loaded: " + SceneManager.scenes[index].name);
			loading = true;
			try { SceneManager.scenes[index].build(); }
			finally { loading = false; }
			foreach (var go in objects.ToList())
				AwakeTree(go);
		}

		static GameObject Root(GameObject go)
		{
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			return go;
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		/// <summary>Takes the object and its children out of the scene: it becomes a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (var child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			foreach (var child in go.transform.children.ToList())
				AwakeTree(child.gameObject);
		}

		/// <summary>
		/// Marks the object and its components destroyed without calling OnDisable or OnDestroy,
		/// which Unity would call.
		/// </summary>
		static void Kill(Object o)
		{
			if (o is GameObject go)
			{
				foreach (var child in go.transform.children.ToList())
					Kill(child.gameObject);
				foreach (var c in go.components)
					c.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		// Copies the object with its children and components into the scene, pointing the copies'
		// references inside the copied hierarchy at the copies.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, null, map);
			// Only Object references are remapped; other reference fields, such as a List<int> or
			// a plain class, stay shared with the original, unlike Unity, which gives the copy its
			// own serialized data.
			foreach (var c in map.Values.OfType<Component>())
				if (!(c is Transform))
					for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(c, Remap(f.GetValue(c), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""), original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.tag = original.tag;
			copy.SetActiveQuiet(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			if (original.transform is RectTransform rt)
				((RectTransform)copy.transform).sizeDelta = rt.sizeDelta;
			foreach (var c in original.components)
				if (!(c is Transform))
				{
					var cc = (Component)c.Copy();
					if (cc is MonoBehaviour b)
						b.awoken = b.started = false;
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach (var child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var to) ? to : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- calls ----

		internal static void Safe(Action action, string where)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Print("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found))
				return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null)
					return methods[(type, name)] = m;
			}
			return methods[(type, name)] = null;
		}

		// Calls a script's method by name, with the argument converted to its parameter's type.
		internal static object Call(MonoBehaviour target, string name, object arg)
		{
			var m = Method(target.GetType(), name);
			if (m == null)
				return null;
			var ps = m.GetParameters();
			object result = null;
			Safe(() =>
			{
				object[] args = ps.Length == 0 ? null : new[] { arg is string s && ps[0].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : arg };
				result = m.Invoke(target, args);
			}, target.GetType().Name + "." + name);
			return result;
		}

		internal static void Send(GameObject go, string name, object arg, bool requireReceiver)
		{
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				if (Method(b.GetType(), name) != null)
				{
					received = true;
					Call(b, name, arg);
				}
			if (!received && requireReceiver)
				Print("SendMessage " + name + " has no receiver on " + go.name);
		}

		// ---- coroutines ----

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				bool more = false;
				Safe(() => more = top.MoveNext(), r.owner.GetType().Name + " coroutine");
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator inner)
				{
					r.stack.Push(inner);
					continue;
				}
				r.wait = top.Current;
				r.time = r.wait is WaitForSeconds w ? w.seconds : 0;
				return true;
			}
			return false;
		}

		static void RunCoroutines()
		{
			foreach (var r in routines.ToList())
			{
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
					continue;
				}
				bool ready = r.wait is WaitForSeconds ? (r.time -= Time.deltaTime) <= 0
					: r.wait is AsyncOperation op ? op.isDone : true;
				if (ready && !Advance(r))
					routines.Remove(r);
			}
		}

		// ---- 2D triggers ----

		static void Triggers()
		{
			// Only BoxCollider2D pairs are tested, by overlap in x and y, with no isTrigger or
			// Rigidbody2D check and no OnTriggerStay2D or OnTriggerExit2D, unlike Unity, which
			// needs a trigger and a Rigidbody2D on one side.
			var colliders = Components<BoxCollider2D>().Where(Runs).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var a = colliders[i];
					var b = colliders[j];
					if (!a.bounds.Intersects(b.bounds))
						continue;
					now.Add((a, b));
					now.Add((b, a));
					if (!touching.Contains((a, b)))
					{
						Send(a.gameObject, "OnTriggerEnter2D", b, false);
						Send(b.gameObject, "OnTriggerEnter2D", a, false);
					}
				}
			touching = now;
		}
	}
}
