// Stand-in for the Unity engine: the player loop (EngineLoop control API), Time, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		internal static double unscaledD;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float time => (float)timeD;
		public static float unscaledTime => (float)unscaledD;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	// Unscaled time; the wait starts at its first check (when it is yielded), as in Unity.
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float seconds;
		private double until = -1;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (until < 0)
				{
					until = Time.unscaledD + seconds;
				}
				if (Time.unscaledD >= until - 1e-5)
				{
					until = -1;
					return false;
				}
				return true;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation counts as done from the start here, while in Unity isDone turns true
		/// only once its work finishes.
		/// </summary>
		internal bool done = true;

		public virtual bool isDone => done;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		internal object waitFor;
		internal int waitFrame;
		internal double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			finished = true;
			stack.Clear();
		}
	}

	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> allComponents = new List<Component>();
		internal static readonly List<BoxCollider> boxColliders = new List<BoxCollider>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		private static bool loading;
		private static bool quitDone;
		private static bool inEndOfFrame;

		private sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public bool cancelled;
		}

		public static bool QuitRequested { get; internal set; }

		public static void BeginScene()
		{
			loading = true;
		}

		public static void EndScene()
		{
			loading = false;
			List<Component> list = new List<Component>(allComponents);
			List<Component> awoken = new List<Component>();
			foreach (Component c in list)
			{
				if (!c.destroyed && !c.awoken && c.go is not null && !c.go.InPrefab && c.go.activeInHierarchy)
				{
					c.awoken = true;
					awoken.Add(c);
					if (c is MonoBehaviour mb)
					{
						Call(mb, "Awake");
					}
				}
			}
			foreach (Component c in awoken)
			{
				if (c is Behaviour b && !b.destroyed && b.enabledFlag && !b.live && b.go.activeInHierarchy)
				{
					Enable(b);
				}
			}
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledD += FrameTime;
			Time.timeD += (double)FrameTime * Time.timeScale;
			// Every frame is exactly FrameTime long, scaled by timeScale, so deltaTime and
			// unscaledDeltaTime never vary. Unity measures the real time of each frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledDeltaTime = FrameTime;
			Input.BeginFrame();

			// Frame sends Start, Update and LateUpdate but never FixedUpdate or OnGUI, both of
			// which Unity calls every frame or fixed step.
			int n = allComponents.Count;
			for (int i = 0; i < n; i++)
			{
				if (allComponents[i] is MonoBehaviour mb && mb.live && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			n = allComponents.Count;
			for (int i = 0; i < n; i++)
			{
				if (allComponents[i] is MonoBehaviour mb && mb.live && mb.started && !mb.destroyed)
				{
					Call(mb, "Update");
				}
			}

			n = coroutines.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = coroutines[i];
				if (!c.finished && !(c.waitFor is WaitForEndOfFrame) && Ready(c))
				{
					Step(c);
				}
			}

			n = invokes.Count;
			for (int i = 0; i < n; i++)
			{
				InvokeEntry e = invokes[i];
				if (!e.cancelled && Time.timeD >= e.at - 1e-5)
				{
					e.cancelled = true;
					if (!e.owner.destroyed)
					{
						MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
						if (m is not null)
						{
							Invoke(e.owner, m, null);
						}
					}
				}
			}
			invokes.RemoveAll(e => e.cancelled);

			n = allComponents.Count;
			for (int i = 0; i < n; i++)
			{
				if (allComponents[i] is MonoBehaviour mb && mb.live && mb.started && !mb.destroyed)
				{
					Call(mb, "LateUpdate");
				}
			}

			inEndOfFrame = true;
			n = coroutines.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = coroutines[i];
				if (!c.finished && c.waitFor is WaitForEndOfFrame && c.waitFrame <= Time.frameCount)
				{
					Step(c);
				}
			}
			inEndOfFrame = false;

			// Queued destroys happen only after the end-of-frame coroutines here. Unity finishes
			// them before rendering, so objects destroyed this frame are already gone when a
			// WaitForEndOfFrame resumes there.
			List<KeyValuePair<Object, double>> due = pendingDestroy.FindAll(p => Time.timeD >= p.Value - 1e-5);
			pendingDestroy.RemoveAll(p => Time.timeD >= p.Value - 1e-5);
			foreach (KeyValuePair<Object, double> p in due)
			{
				DestroyNow(p.Key);
			}

			if (QuitRequested && !quitDone)
			{
				SendApplicationMessage("OnApplicationQuit");
			}
			Compact();
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds * 60f);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void Reset()
		{
			loading = false;
			foreach (GameObject go in new List<GameObject>(objects))
			{
				if (!go.destroyed && go.transformRef.parentRef is null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in new List<GameObject>(objects))
			{
				DestroyNow(go);
			}
			foreach (Coroutine c in coroutines)
			{
				c.Stop();
			}
			objects.Clear();
			allComponents.Clear();
			boxColliders.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			Time.timeD = 0;
			Time.unscaledD = 0;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Clear();
			Resources.Clear();
			// Random is seeded with 0, so every run after Reset draws the same numbers, whereas
			// Unity starts from a different seed each run.
			Random.InitState(0);
			QuitRequested = false;
			quitDone = false;
		}

		public static void SendApplicationMessage(string method, params object[] args)
		{
			if (method == "OnApplicationQuit")
			{
				if (quitDone)
				{
					return;
				}
				quitDone = true;
			}
			int argc = args is null ? 0 : args.Length;
			foreach (Component c in new List<Component>(allComponents))
			{
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.go is not null && !mb.go.InPrefab && mb.go.activeInHierarchy)
				{
					MethodInfo m = FindMethod(mb.GetType(), method, argc);
					if (m is not null)
					{
						Invoke(mb, m, argc == 0 ? null : args);
					}
				}
			}
			if (method == "OnApplicationQuit")
			{
				PlayerPrefs.Save();
			}
		}

		// The quit path: OnApplicationQuit to every active MonoBehaviour declaring it (once), then PlayerPrefs.Save().
		public static void Quit()
		{
			QuitRequested = true;
			SendApplicationMessage("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		// ---- object model ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			allComponents.Add(go.transformRef);
		}

		internal static bool CanMessage(Component c)
		{
			return !loading && c.go is not null && !c.go.InPrefab && c.go.activeInHierarchy;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (rc.m_Type0 is not null && go.GetComponent(rc.m_Type0) is null)
				{
					AddComponent(go, rc.m_Type0);
				}
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(go.transformRef))
				{
					return go.transformRef;
				}
				return ReplaceTransform(go, type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			Track(c);
			if (CanMessage(c))
			{
				Activate(c);
			}
			return c;
		}

		private static void Track(Component c)
		{
			allComponents.Add(c);
			if (c is BoxCollider b)
			{
				boxColliders.Add(b);
			}
		}

		private static Component ReplaceTransform(GameObject go, Type type)
		{
			Transform old = go.transformRef;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t.go = go;
			t.localPos = old.localPos;
			t.localRot = old.localRot;
			t.localScl = old.localScl;
			t.parentRef = old.parentRef;
			if (old.parentRef is not null)
			{
				int i = old.parentRef.children.IndexOf(old);
				old.parentRef.children[i] = t;
			}
			foreach (Transform ch in old.children)
			{
				ch.parentRef = t;
				t.children.Add(ch);
			}
			old.children.Clear();
			old.destroyed = true;
			go.components[go.components.IndexOf(old)] = t;
			go.transformRef = t;
			allComponents.Add(t);
			return t;
		}

		// Awake (first time) and OnEnable for a component whose object is now active in the scene.
		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb)
				{
					Call(mb, "Awake");
				}
			}
			if (c is Behaviour b && !b.destroyed && b.enabledFlag && !b.live && b.go.activeInHierarchy)
			{
				Enable(b);
			}
		}

		private static void Enable(Behaviour b)
		{
			b.live = true;
			if (b is MonoBehaviour mb)
			{
				Call(mb, "OnEnable");
			}
		}

		private static void Disable(Behaviour b)
		{
			if (!b.live)
			{
				return;
			}
			b.live = false;
			if (b is MonoBehaviour mb)
			{
				Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || b.go is null || !b.awoken)
			{
				return;
			}
			if (b.enabledFlag)
			{
				if (CanMessage(b))
				{
					Enable(b);
				}
			}
			else
			{
				Disable(b);
			}
		}

		internal static List<KeyValuePair<GameObject, bool>> CaptureActive(GameObject root)
		{
			List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
			if (root is not null)
			{
				Capture(root, list);
			}
			return list;
		}

		private static void Capture(GameObject go, List<KeyValuePair<GameObject, bool>> list)
		{
			list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
			foreach (Transform t in go.transformRef.children)
			{
				Capture(t.go, list);
			}
		}

		internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
		{
			if (loading)
			{
				return;
			}
			foreach (KeyValuePair<GameObject, bool> p in before)
			{
				GameObject go = p.Key;
				if (go.destroyed || go.InPrefab)
				{
					continue;
				}
				bool now = go.activeInHierarchy;
				if (now && !p.Value)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (!c.destroyed && go.activeInHierarchy)
						{
							Activate(c);
						}
					}
				}
				else if (!now && p.Value)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (c is Behaviour b)
						{
							Disable(b);
						}
						if (c is MonoBehaviour mb)
						{
							StopCoroutines(mb);
						}
					}
				}
			}
		}

		internal static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform ch in go.transformRef.children)
			{
				CollectInChildren(ch.go, includeInactive, list, firstOnly);
				if (firstOnly && list.Count > 0)
				{
					return;
				}
			}
		}

		// Components (or GameObjects) of a type on active scene objects, in creation order.
		internal static IEnumerable<Object> FindAll(Type type, bool first)
		{
			if (typeof(GameObject).IsAssignableFrom(type))
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.destroyed && !go.InPrefab && go.activeInHierarchy)
					{
						yield return go;
					}
				}
				yield break;
			}
			for (int i = 0; i < allComponents.Count; i++)
			{
				Component c = allComponents[i];
				if (!c.destroyed && type.IsInstanceOfType(c) && c.go is not null && !c.go.InPrefab && c.go.activeInHierarchy)
				{
					yield return c;
				}
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy && !go.InPrefab;
				foreach (Transform ch in go.transformRef.children.ToArray())
				{
					DestroyNow(ch.go);
				}
				foreach (Component c in go.components.ToArray())
				{
					DestroyComponent(c, active);
				}
				go.destroyed = true;
				go.transformRef.parentRef?.children.Remove(go.transformRef);
				return;
			}
			if (obj is Component comp)
			{
				// A Transform on an object is left alone without a word. Unity also refuses to
				// destroy it but logs an error telling the caller to destroy the GameObject.
				if (comp is Transform && comp.go is not null)
				{
					return;
				}
				DestroyComponent(comp, comp.go is not null && comp.go.activeInHierarchy && !comp.go.InPrefab);
				comp.go?.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed)
			{
				return;
			}
			if (c is Behaviour b && active)
			{
				Disable(b);
			}
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb);
				CancelInvoke(mb, null);
				if (mb.awoken)
				{
					Call(mb, "OnDestroy");
				}
			}
			c.destroyed = true;
		}

		private static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			allComponents.RemoveAll(c => c.destroyed);
			boxColliders.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.finished);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original is null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot;
			if (original is GameObject g)
			{
				srcRoot = g;
			}
			else if (original is Component component)
			{
				srcRoot = component.go;
			}
			else if (original is Material mat)
			{
				// The copy keeps the source material's name here, whereas Unity's Instantiate adds
				// "(Clone)" to it.
				return new Material(mat);
			}
			else
			{
				Object copy = (Object)CloneMemberwise(original);
				copy.destroyed = false;
				copy.objectName = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool wasLoading = loading;
			loading = true;
			GameObject root;
			try
			{
				root = CloneTree(srcRoot, map, pairs);
			}
			finally
			{
				loading = wasLoading;
			}
			root.objectName = srcRoot.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, map);
			}
			Transform rt = root.transformRef;
			Vector3 pos = position ?? (parent is not null && !worldSpace ? srcRoot.transformRef.localPos : srcRoot.transformRef.position);
			Quaternion rot = rotation ?? (parent is not null && !worldSpace ? srcRoot.transformRef.localRot : srcRoot.transformRef.rotation);
			if (parent is not null)
			{
				rt.parentRef = parent;
				parent.children.Add(rt);
			}
			if (parent is null || worldSpace || position.HasValue)
			{
				rt.position = pos;
				rt.rotation = rot;
			}
			else
			{
				rt.localPos = pos;
				rt.localRot = rot;
			}
			if (!loading && root.activeInHierarchy && !root.InPrefab)
			{
				foreach (KeyValuePair<Component, Component> p in pairs)
				{
					Component c = p.Value;
					if (!c.destroyed && c.go.activeInHierarchy)
					{
						Activate(c);
					}
				}
			}
			return original is GameObject ? root : (Object)map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.activeSelfFlag = src.activeSelfFlag;
			go.tag = src.tag;
			go.layer = src.layer;
			go.hideFlags = src.hideFlags;
			map[src] = go;
			foreach (Component c in src.components)
			{
				if (c.destroyed)
				{
					continue;
				}
				Component copy;
				if (c is Transform st)
				{
					if (!st.GetType().IsInstanceOfType(go.transformRef))
					{
						ReplaceTransform(go, st.GetType());
					}
					Transform t = go.transformRef;
					t.localPos = st.localPos;
					t.localRot = st.localRot;
					t.localScl = st.localScl;
					copy = t;
				}
				else
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.go = go;
					go.components.Add(copy);
					Track(copy);
				}
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform ch in src.transformRef.children)
			{
				GameObject childCopy = CloneTree(ch.go, map, pairs);
				childCopy.transformRef.parentRef = go.transformRef;
				go.transformRef.children.Add(childCopy.transformRef);
			}
			return go;
		}

		private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour sb)
			{
				((Behaviour)dst).enabledFlag = sb.enabledFlag;
			}
			for (Type t = src.GetType(); t is not null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields without SerializeField are copied too, and a field holding
					// any class object other than a mapped Object, array or List, such as a
					// dictionary or a serializable class, ends up shared with the original.
					// Unity's Instantiate copies only serialized fields and gives serializable
					// class values their own copy.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly)
					{
						continue;
					}
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		// References inside the copied hierarchy point to the copies; arrays and lists are new ones (elements remapped).
		private static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is null)
			{
				return null;
			}
			if (v is Object && map.TryGetValue(v, out object copy))
			{
				return copy;
			}
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < na.Length; i++)
					{
						na.SetValue(Remap(a.GetValue(i), map), i);
					}
				}
				return na;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList nl = (IList)Activator.CreateInstance(vt, src.Count);
				foreach (object e in src)
				{
					nl.Add(Remap(e, map));
				}
				return nl;
			}
			return v;
		}

		private static object CloneMemberwise(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			if (methodCache.TryGetValue(key, out MethodInfo m))
			{
				return m;
			}
			m = null;
			for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters)
					{
						m = mi;
						break;
					}
				}
				if (m is not null)
				{
					break;
				}
			}
			methodCache[key] = m;
			return m;
		}

		private static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, 0);
			if (m is not null)
			{
				Invoke(mb, m, null);
			}
		}

		private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e)
				{
					StartCoroutine(mb, e);
				}
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine is null)
			{
				return null;
			}
			if (mb.destroyed || mb.go is null || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine);
			mb.routines ??= new List<Coroutine>();
			mb.routines.RemoveAll(r => r.finished);
			mb.routines.Add(c);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			if (mb.routines is null)
			{
				return;
			}
			foreach (Coroutine c in mb.routines)
			{
				c.Stop();
			}
			mb.routines.Clear();
		}

		private static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (Time.frameCount <= c.waitFrame)
			{
				return false;
			}
			if (w is null)
			{
				return true;
			}
			if (w is WaitForSeconds)
			{
				return Time.timeD >= c.resumeAt - 1e-5;
			}
			if (w is CustomYieldInstruction cy)
			{
				return !cy.keepWaiting;
			}
			if (w is AsyncOperation op)
			{
				return op.isDone;
			}
			if (w is Coroutine other)
			{
				return other.finished;
			}
			return true;
		}

		// Runs the coroutine until its next wait.
		private static void Step(Coroutine c)
		{
			while (!c.finished)
			{
				if (c.owner.destroyed || c.stack.Count == 0)
				{
					c.Stop();
					return;
				}
				IEnumerator e = c.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					c.Stop();
					return;
				}
				if (c.finished)
				{
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.finished = true;
						return;
					}
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitFor = y;
				c.waitFrame = Time.frameCount;
				if (y is WaitForSeconds ws)
				{
					c.resumeAt = Time.timeD + ws.seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					c.waitFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				}
				else if (y is CustomYieldInstruction cy)
				{
					if (!cy.keepWaiting)
					{
						c.waitFor = null;
					}
				}
				return;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			if (mb.go is null)
			{
				return;
			}
			invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.timeD + delay });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (ReferenceEquals(e.owner, mb) && (method is null || e.method == method))
				{
					e.cancelled = true;
				}
			}
		}
	}
}
