// Stand-in for the Unity player loop (Unity engine, not available here): the object registry, the frame, scenes, destroys, coroutines, Invoke and 2D triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives a simulated Unity frame at a fixed 1/60-second step. Frame advances Time and Input,
	/// finishes queued scene loads and runs Start. It then runs FixedUpdate with box-trigger
	/// checks, Update, posted actions, Invokes, coroutines, animators, LateUpdate, end-of-frame
	/// coroutines and due destroys. Objects and scripts sit in static lists that Reset clears.
	/// While a scene builds, Awake and OnEnable wait for LoadScene's pass over the new objects.
	/// Activation, enabling and destroying call OnEnable, OnDisable and OnDestroy through messages
	/// found by reflection.
	/// </summary>
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;
		public static Func<string, bool> sceneBuilder;
		public static Func<string, Object> prefabSource;
		public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string prefsFile = Environment.GetEnvironmentVariable("CATAPULT_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "player.prefs");
		public static bool quitRequested;
		public static string currentScene;

		sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Animator> animators = new List<Animator>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly List<Action> posted = new List<Action>();
		static HashSet<long> overlaps = new HashSet<long>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		const double Epsilon = 1e-5;
		static bool building;
		static double fixedAccumulator;
		static GameObject prefabHolder;

		public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

		// An inactive, scene-surviving holder: objects parented under it don't run until Instantiate clones them.
		public static Transform PrefabHolder
		{
			get
			{
				if (prefabHolder == null)
				{
					prefabHolder = new GameObject("[Prefabs]");
					prefabHolder.selfActive = false;
					prefabHolder.dontDestroy = true;
				}
				return prefabHolder.transform;
			}
		}

		// An outside service's answer: runs on the next frame, also while Time.timeScale is 0.
		internal static void Post(Action action) { posted.Add(action); }

		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		public static void SetMousePosition(Vector3 p)
		{
			Vector3 d = p - Input.mousePos;
			Input.mousePos = p;
			SetAxis("Mouse X", d.x * 0.1f);
			SetAxis("Mouse Y", d.y * 0.1f);
		}

		// Input.GetAxis(name) returns value during the next frame.
		public static void SetAxis(string name, float value) { Input.pendingAxes[name] = value; }

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in objects)
				if (!go.destroyed && go.CompareTag(tag) && go.activeInHierarchy) return go;
			return null;
		}

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.tr.parentT; t != null; t = t.parentT) path = t.go.name + "/" + path;
			return path;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); scripts.Clear(); animators.Clear(); coroutines.Clear(); invokes.Clear();
			destroys.Clear(); loads.Clear(); overlaps.Clear(); posted.Clear();
			building = false; fixedAccumulator = 0; prefabHolder = null;
			Time.ResetAll();
			Input.ResetAll();
			PlayerPrefs.ResetMemory();
			currentScene = null;
			quitRequested = false;
		}

		public static void LoadScene(string name)
		{
			// The old scene's roots are destroyed and the new scene is built within this call,
			// whereas Unity's LoadScene finishes on the next frame.
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.tr.parentT == null && !go.dontDestroy) DestroyGameObject(go);
			currentScene = name;
			bool ok;
			building = true;
			try { ok = sceneBuilder != null && sceneBuilder(name); }
			finally { building = false; }
			if (!ok) Debug.LogError("Scene '" + name + "' couldn't be loaded.");
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) AwakeAndEnable(mb);
			}
			RunDestroys(); // what the new scene's Awake destroyed goes before any Start, as at the end of the load frame
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static void Run(float seconds)
		{
			// Time moves by a fixed 1/60 s per frame, not by wall-clock time as in a Unity player.
			for (double t = 0; t < seconds - 1e-6 && !quitRequested; t += FrameTime) Frame();
		}

		public static void Frame()
		{
			Time.frames++;
			Time.unscaledDelta = FrameTime;
			Time.realNow += FrameTime;
			Time.frameDelta = Math.Min(FrameTime * Time.scale, Time.maximumDeltaTime);
			Time.now += Time.frameDelta;
			Input.BeginFrame();

			// An asynchronous load is done whole on the next frame, so it never reports partial
			// progress the way Unity's does.
			if (loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation>[] pending = loads.ToArray();
				loads.Clear();
				foreach (KeyValuePair<string, AsyncOperation> l in pending)
				{
					LoadScene(l.Key);
					l.Value.done = true;
				}
			}

			StartPass();
			fixedAccumulator += Time.frameDelta;
			while (fixedAccumulator >= Time.fixedDelta - 1e-7)
			{
				fixedAccumulator -= Time.fixedDelta;
				Time.fixedNow += Time.fixedDelta;
				Time.inFixedStep = true;
				try
				{
					Phase("FixedUpdate");
					Physics();
				}
				finally { Time.inFixedStep = false; }
			}
			Phase("Update");
			foreach (Action action in posted.ToArray())
			{
				posted.Remove(action);
				try { action(); } catch (Exception e) { LogException(e); }
			}
			RunInvokes();
			RunCoroutines(false);
			foreach (Animator a in animators.ToArray())
				if (!a.destroyed && a.isActiveAndEnabled) a.Advance(Time.frameDelta);
			Phase("LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			scripts.RemoveAll(s => s.destroyed);
			animators.RemoveAll(a => a.destroyed);
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
		}

		static void StartPass()
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
		}

		static void Phase(string message)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.started && !mb.destroyed && FindMethod(mb.GetType(), message, 0) != null && mb.isActiveAndEnabled)
					Call(mb, message, null);
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			(Type, string, int) key = (type, name, args);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour mb, string message, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args == null ? 0 : args.Length);
			if (m == null) return;
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine, message);
		}

		internal static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
		}

		// ---- objects and activation ----

		internal static void Register(GameObject go) { objects.Add(go); }

		static void RegisterComponent(Component c)
		{
			if (c is MonoBehaviour mb) scripts.Add(mb);
			if (c is Animator a) animators.Add(a);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.tr is RectTransform)) ReplaceTransform(go);
				return go.tr;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			RegisterComponent(c);
			if (!building && c is MonoBehaviour mb && go.activeInHierarchy) AwakeAndEnable(mb);
			return c;
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.tr;
			RectTransform rt = new RectTransform();
			rt.go = go;
			rt.lp = old.lp; rt.lr = old.lr; rt.ls = old.ls;
			rt.parentT = old.parentT;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (Transform child in rt.children) child.parentT = rt;
			go.tr = rt;
			go.components[0] = rt;
			old.destroyed = true;
		}

		internal static void InstantiateDone(List<GameObject> created)
		{
			foreach (GameObject go in created)
			{
				objects.Add(go);
				foreach (Component c in go.components) RegisterComponent(c);
			}
			ActivityChanged(created[0], false);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.selfActive == value) return;
			bool was = go.activeInHierarchy;
			go.selfActive = value;
			ActivityChanged(go, was);
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.destroyed) return;
			if (now) { if (!building) Activate(go); }
			else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is Animator a) a.ResetState();
			foreach (Component c in go.components.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.destroyed) AwakeAndEnable(mb);
			}
			foreach (Transform child in go.tr.children.ToArray())
				if (child.go.selfActive && go.activeInHierarchy) Activate(child.go);
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.isEnabled && !mb.onEnableCalled && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, null);
					if (mb.onEnableCalled)
					{
						mb.onEnableCalled = false;
						Call(mb, "OnDisable", null);
					}
				}
			foreach (Transform child in go.tr.children.ToArray())
				if (child.go.selfActive) Deactivate(child.go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (mb.isEnabled) AwakeAndEnable(mb);
			else if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Call(mb, "OnDisable", null);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, delay > 0f ? Time.now + delay : double.MinValue));
		}

		static void RunDestroys()
		{
			List<Object> due = new List<Object>();
			destroys.RemoveAll(d =>
			{
				if (d.Value > Time.now + Epsilon) return false;
				due.Add(d.Key);
				return true;
			});
			foreach (Object o in due) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform t) DestroyGameObject(t.go);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, null);
					if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable", null); }
					if (mb.awoken) Call(mb, "OnDestroy", null);
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) Deactivate(go);
			List<GameObject> tree = new List<GameObject>();
			Collect(go.tr, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null);
			if (go.tr.parentT != null) go.tr.parentT.children.Remove(go.tr);
			go.tr.parentT = null;
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
		}

		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform c in t.children) Collect(c, list);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.yieldFrame = Time.frames;
				if (y is WaitForSeconds w) c.resumeTime = Time.now + w.seconds;
				if (y is Coroutine child && !child.done) child.waiters.Add(c);
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in c.waiters.ToArray())
				if (!w.done && w.wait == c && !w.owner.destroyed) Step(w);
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForEndOfFrame) return true;
			if (c.yieldFrame >= Time.frames) return false;
			if (c.wait is WaitForSeconds) return Time.now + Epsilon >= c.resumeTime;
			if (c.wait is AsyncOperation op) return op.done;
			if (c.wait is Coroutine child) return child.done;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				if (endOfFrame != c.wait is WaitForEndOfFrame || !Ready(c)) continue;
				Step(c);
			}
		}

		internal static void StopCoroutine(Coroutine c) { c.done = true; }

		internal static void StopCoroutines(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)mb && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.now + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (Time.now + Epsilon < e.due) continue;
				if (e.rate < 0f) invokes.Remove(e);
				else e.due += Math.Max(e.rate, FrameTime);
				if (FindMethod(e.owner.GetType(), e.method, 0) == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.owner, e.method, null);
			}
		}

		// ---- Physics2D ----

		static void Physics()
		{
			List<BoxCollider2D> cols = new List<BoxCollider2D>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is BoxCollider2D b && b.isEnabled) cols.Add(b);
			}
			int n = cols.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = cols[i].transform;
				Vector3 s = t.lossyScale;
				Vector3 centre = t.position + Vector3.Scale(cols[i].offset, s);
				// Bounds are axis-aligned boxes built from position, lossy scale and offset.
				// Rotation is ignored, unlike Unity's box collider, which turns with its
				// transform.
				Vector3 half = new Vector3(Math.Abs(cols[i].size.x * s.x), Math.Abs(cols[i].size.y * s.y), 0f) * 0.5f;
				min[i] = centre - half;
				max[i] = centre + half;
			}
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<BoxCollider2D, BoxCollider2D>> entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					if (min[i].x >= max[j].x || min[j].x >= max[i].x || min[i].y >= max[j].y || min[j].y >= max[i].y) continue;
					if (SameBody(cols[i].transform, cols[j].transform)) continue;
					int a = cols[i].GetInstanceID(), b = cols[j].GetInstanceID();
					long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
					now.Add(key);
					if (!overlaps.Contains(key)) entered.Add(new KeyValuePair<BoxCollider2D, BoxCollider2D>(cols[i], cols[j]));
				}
			overlaps = now;
			foreach (KeyValuePair<BoxCollider2D, BoxCollider2D> p in entered)
			{
				SendTrigger(p.Key.go, p.Value);
				SendTrigger(p.Value.go, p.Key);
			}
		}

		// Colliders of one object, or of an object and its children, move as one body and don't meet.
		static bool SameBody(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parentT) if (t == (object)b) return true;
			for (Transform t = b; t != null; t = t.parentT) if (t == (object)a) return true;
			return false;
		}

		static void SendTrigger(GameObject go, Collider2D other)
		{
			if (go.destroyed || other.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, "OnTriggerEnter2D", new object[] { other });
		}
	}
}
