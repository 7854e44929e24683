// Stand-in for the Unity player loop, which does not run here: it keeps the live objects, sends
// the messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy, ...) by name,
// runs coroutines, destroys at the end of the frame, swaps scenes and copies objects for
// Instantiate. The host (host/) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<(float at, Action answer)> s_posted = new List<(float, Action)>();
		static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static int s_suspend;
		static int s_buildFirstId;
		static string s_pendingScene;
		static float s_fixedAccumulator;

		public static int FrameCount { get; private set; }
		/// <summary>Unscaled seconds since the start, printed in front of every line.</summary>
		public static float Clock { get; private set; }
		public static string ActiveScene { get; private set; } = "";
		public static bool QuitRequested { get; internal set; }
		/// <summary>Exceptions the game's messages threw (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static List<GameObject> Objects { get { return s_objects; } }

		public static void Print(string line) { Console.WriteLine("[" + Clock.ToString("F2").PadLeft(7) + "] " + line); }

		public static void RegisterScene(string name, Action builder) { s_sceneBuilders[name] = builder; }

		/// <summary>Builds objects without messages (as a scene file is read); Awake and OnEnable follow when it returns.</summary>
		public static void Build(Action builder)
		{
			if (s_suspend++ == 0) s_buildFirstId = Object.s_lastId + 1;
			try { builder(); }
			finally { s_suspend--; }
			if (s_suspend == 0)
				foreach (var go in s_objects.ToArray())
					if (go.transform.m_parent == null && go.m_id >= s_buildFirstId) Refresh(go);
		}

		/// <summary>Makes an object an asset (a prefab): it belongs to no scene and gets no messages.</summary>
		public static T MakeAsset<T>(T go) where T : Object
		{
			var root = go as GameObject ?? ((Component)(Object)go).gameObject;
			foreach (var t in root.GetComponentsInChildren<Transform>())
			{
				t.gameObject.m_asset = true;
				s_objects.Remove(t.gameObject);
			}
			return go;
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }

		/// <summary>An outside service's answer, delivered at the start of a frame once that many real seconds have passed.</summary>
		internal static void Post(float seconds, Action answer) { s_posted.Add((Clock + seconds, answer)); }

		public static void LoadScene(string name) { s_pendingScene = name; }

		static void SwapScene(string name)
		{
			if (!s_sceneBuilders.TryGetValue(name, out var builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var go in s_objects.ToArray())
				if (go.transform.m_parent == null && !go.m_keep) DestroyNow(go);
			ActiveScene = name;
			Physics.Reset();
			Build(builder);
		}

		/// <summary>Ends everything, objects kept across scenes too; the next run starts from nothing.</summary>
		public static void Reset()
		{
			foreach (var go in s_objects.ToArray()) if (go.transform.m_parent == null) DestroyNow(go);
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_posted.Clear();
			Coroutines.Clear();
			Physics.Reset();
			Social.Active = null;
			GooglePlayGames.PlayGamesPlatform.Instance = null;
			s_pendingScene = null;
			s_fixedAccumulator = 0;
			ActiveScene = "";
			FrameCount = 0;
			Clock = 0;
			QuitRequested = false;
			Errors.Clear();
			Time.Reset();
			Input.Clear();
		}

		/// <summary>One frame: Start, fixed steps with physics, Update, coroutines, end of frame, destroys, scene swap.</summary>
		public static void Frame()
		{
			FrameCount++;
			// Each frame advances by a fixed step instead of the real time Unity measures: one
			// over targetFrameRate, or 1/60 when that is not set. At 30 frames per second, dt is
			// about 0.033 s.
			float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Clock += dt;
			Time.s_frameDelta = dt;
			Time.time += dt * Time.timeScale;

			var posted = s_posted.Where(p => p.at <= Clock).ToArray();
			s_posted.RemoveAll(p => p.at <= Clock);
			foreach (var (_, answer) in posted)
			{
				try { answer(); }
				catch (Exception e) { LogException(e); }
			}

			foreach (var mb in Behaviours(false))
				if (!mb.m_started && mb.isActiveAndEnabled)
				{
					mb.m_started = true;
					Send(mb, "Start");
				}

			s_fixedAccumulator += dt * Time.timeScale;
			while (Time.timeScale > 0 && s_fixedAccumulator >= Time.fixedDeltaTime)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				Time.s_inFixed = true;
				foreach (var mb in Behaviours(true)) if (mb.isActiveAndEnabled) Send(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.s_inFixed = false;
			}
			if (Time.timeScale == 0) s_fixedAccumulator = 0;

			foreach (var mb in Behaviours(true)) if (mb.isActiveAndEnabled) Send(mb, "Update");
			Animation.StepAll(Time.deltaTime);
			Coroutines.Step(false);
			Coroutines.Step(true);
			Input.Clear();

			var queue = s_destroyQueue.ToArray();
			s_destroyQueue.Clear();
			foreach (var o in queue) DestroyNow(o);

			if (s_pendingScene != null)
			{
				string scene = s_pendingScene;
				s_pendingScene = null;
				SwapScene(scene);
			}
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in s_objects)
				if (go.activeInHierarchy)
					foreach (var c in go.m_components)
						if (c is MonoBehaviour mb && (!started || mb.m_started)) list.Add(mb);
			return list;
		}

		/// <summary>Sends a message to every live MonoBehaviour (OnApplicationPause and the like).</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (var mb in Behaviours(false)) if (mb.isActiveAndEnabled) Send(mb, message, args);
		}

		/// <summary>Sends a message to the MonoBehaviours of one object (trigger and collision messages).</summary>
		internal static void SendTo(GameObject go, string message, object arg)
		{
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && mb.isActiveAndEnabled) Send(mb, message, arg);
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			var key = (mb.GetType(), message + args.Length);
			if (!s_methods.TryGetValue(key, out var method))
			{
				for (Type t = mb.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				s_methods[key] = method;
			}
			if (method == null) return;
			try
			{
				object result = method.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e);
			Print("EXCEPTION " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Sends Awake, OnEnable and OnDisable for what became active or inactive under this object.</summary>
		internal static void Refresh(GameObject root)
		{
			if (s_suspend > 0 || root.m_asset || root.m_destroyed) return;
			var list = new List<MonoBehaviour>();
			foreach (var t in AllTransforms(root.transform))
				foreach (var c in t.gameObject.m_components)
					if (c is MonoBehaviour mb) list.Add(mb);
			foreach (var mb in list)
				if (!mb.m_awoken && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.m_awoken = true;
					Send(mb, "Awake");
				}
			foreach (var mb in list)
			{
				if (mb.m_destroyed || !mb.m_awoken) continue;
				bool on = mb.isActiveAndEnabled;
				if (on && !mb.m_onEnabled) { mb.m_onEnabled = true; Send(mb, "OnEnable"); }
				else if (!on && mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
				if (!mb.gameObject.activeInHierarchy) Coroutines.StopAll(mb);
			}
		}

		internal static IEnumerable<Transform> AllTransforms(Transform t)
		{
			yield return t;
			foreach (var c in t.m_children.ToArray())
				foreach (var x in AllTransforms(c)) yield return x;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj is GameObject go) go.m_destroyQueued = true;
			if (!ReferenceEquals(obj, null)) s_destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				var all = AllTransforms(go.transform).Select(t => t.gameObject).ToList();
				foreach (var g in all)
					foreach (var c in g.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
				foreach (var g in all)
					foreach (var c in g.m_components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_awoken) Send(mb, "OnDestroy");
						if (c is MonoBehaviour m) Coroutines.StopAll(m);
						c.m_destroyed = true;
					}
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				foreach (var g in all) { g.m_destroyed = true; s_objects.Remove(g); }
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
					if (mb.m_awoken) Send(mb, "OnDestroy");
					Coroutines.StopAll(mb);
				}
				comp.m_destroyed = true;
				comp.gameObject.m_components.Remove(comp);
			}
			else obj.m_destroyed = true;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_list = new List<Coroutine>();

		internal static void Clear() { s_list.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { m_owner = owner, m_routine = routine };
			s_list.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in s_list) if (c.m_owner == (object)owner) c.m_done = true;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.m_routine.MoveNext()) { c.m_done = true; return; }
			}
			catch (Exception e) { c.m_done = true; Engine.LogException(e); return; }
			c.m_wait = c.m_routine.Current;
			c.m_frame = Engine.FrameCount;
			if (c.m_wait is WaitForSeconds w) c.m_resumeAt = Time.time + w.m_seconds;
		}

		internal static void Step(bool endOfFrame)
		{
			foreach (var c in s_list.ToArray())
			{
				if (c.m_done) continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { c.m_done = true; continue; }
				if ((c.m_wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && c.m_frame >= Engine.FrameCount) continue;
				bool ready = c.m_wait switch
				{
					WaitForSeconds _ => Time.time >= c.m_resumeAt,
					WWW www => www.isDone,
					Coroutine other => other.m_done,
					_ => true
				};
				if (ready) Advance(c);
			}
			s_list.RemoveAll(c => c.m_done);
		}
	}

	/// <summary>Instantiate: copies a hierarchy with its components, pointing references into it at the copy.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Action<Transform> place)
		{
			var srcRoot = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			Engine.Build(() =>
			{
				copy = CopyTree(srcRoot, map);
				copy.name = srcRoot.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, sc.GetType(), map);
				place?.Invoke(copy.transform);
			});
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			var st = src.transform;
			go.transform.localPosition = st.m_parent == null ? st.position : st.localPosition;
			go.transform.localRotation = st.m_parent == null ? st.rotation : st.localRotation;
			go.transform.localScale = st.localScale;
			foreach (var c in src.m_components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in st.m_children)
			{
				var cc = CopyTree(child.gameObject, map);
				cc.transform.m_parent = go.transform;
				go.transform.m_children.Add(cc.transform);
			}
			return go;
		}

		static bool Copied(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			if (f.DeclaringType.Assembly == typeof(Engine).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Copied(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			// Each part of a delegate whose target is inside the copied tree is pointed at that
			// target's copy. Unity does not serialize C# delegate fields, so in Unity the copy
			// keeps what its own constructor gave it.
			if (v is Delegate d)
			{
				Delegate result = null;
				foreach (var part in d.GetInvocationList())
					result = Delegate.Combine(result, part.Target != null && map.TryGetValue(part.Target, out var nt)
						? Delegate.CreateDelegate(part.GetType(), nt, part.Method) : part);
				return result;
			}
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(CopyValue(e, map));
				return nl;
			}
			// Inside a Serializable class, every field not marked NonSerialized is copied, private
			// ones too, and a null field stays null (see the first check above). Unity copies only
			// public or SerializeField fields and fills a null one with a new instance.
			if (v.GetType().IsDefined(typeof(SerializableAttribute)))
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				for (Type t = v.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			// Any other object, such as a Dictionary, comes back as the same reference, so the
			// original and the copy share it. Unity does not serialize such fields, so its copy
			// keeps the value its own constructor set.
			return v;
		}
	}
}
