// Stands in for Unity's player loop (this class is the stand-in's own; Unity has no such type).
// Step() runs one frame: posted actions, Time, Start, FixedUpdate, Update, coroutines, Invoke timers,
// LateUpdate, end-of-frame coroutines, destruction, scene loads. A script's exception is logged as
// [Error] with its stack and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Every frame advances Time by exactly FrameTime, however much real time passes, unlike
		/// Unity, whose frame time follows elapsed real time.
		/// </summary>
		public const int FramesPerSecond = 30;
		public const float FrameTime = 1f / FramesPerSecond;

		internal static readonly List<Transform> s_Roots = new List<Transform>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static float s_FixedAccumulator;
		static bool s_QuitSent;

		sealed class InvokeTimer
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float rate;
			public bool cancelled;
		}

		/// <summary>Set by Application.Quit(); the player's loop reads it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The live objects, each root followed by its descendants.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				var list = new List<GameObject>();
				foreach (Transform r in s_Roots.ToArray()) AddTree(r, list);
				return list;
			}
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			if (t.m_GameObject.m_Destroyed) return;
			list.Add(t.m_GameObject);
			foreach (Transform c in t.m_Children.ToArray()) AddTree(c, list);
		}

		/// <summary>Queues an action (from any thread) to run at the start of the next frame.</summary>
		public static void Post(Action action)
		{
			if (action != null) s_Posted.Enqueue(action);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		/// <summary>Runs as many frames as make up the given (unscaled) seconds, without sleeping.</summary>
		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds * FramesPerSecond - 0.001f));
		}

		public static void Step()
		{
			int posted = s_Posted.Count;
			Action action;
			for (int i = 0; i < posted && s_Posted.TryDequeue(out action); i++) Guard(action);

			Time.Advance(FrameTime);
			MonoBehaviour[] all = s_Behaviours.ToArray();

			foreach (MonoBehaviour b in all)
			{
				if (b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled || b.m_Destroyed) continue;
				b.m_Started = true;
				IEnumerator routine = SendMessage(b, "Start") as IEnumerator;
				if (routine != null && b.isActiveAndEnabled) StartCoroutine(b, routine, null);
			}

			if (Time.fixedDeltaTime > 0f)
			{
				s_FixedAccumulator += Time.deltaTime;
				// At most ten fixed steps run in one frame, and any rest stays in the accumulator
				// for later frames; Unity limits this catch-up by Time.maximumDeltaTime rather
				// than by a count of steps.
				for (int n = 0; s_FixedAccumulator >= Time.fixedDeltaTime && n < 10; n++)
				{
					s_FixedAccumulator -= Time.fixedDeltaTime;
					Time.fixedTime += Time.fixedDeltaTime;
					Time.s_InFixedUpdate = true;
					try { SendToRunning(all, "FixedUpdate"); }
					finally { Time.s_InFixedUpdate = false; }
				}
			}

			SendToRunning(all, "Update");
			RunCoroutines(false);
			RunInvokes();
			SendToRunning(all, "LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			SceneManager.CompleteLoads();

			if (QuitRequested && !s_QuitSent)
			{
				s_QuitSent = true;
				foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed && b.m_Awoken) SendMessage(b, "OnApplicationQuit");
			}
		}

		/// <summary>Destroys every object (DontDestroyOnLoad too) and resets Time, scenes and queues (for tests).</summary>
		public static void Reset()
		{
			foreach (Transform r in s_Roots.ToArray()) DestroyNow(r.m_GameObject);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			Action dropped;
			while (s_Posted.TryDequeue(out dropped)) { }
			s_FixedAccumulator = 0f;
			QuitRequested = false;
			s_QuitSent = false;
			Time.Reset();
			Input.Release();
			SceneManager.Reset();
			Resources.Reset();
		}

		// ---- components and messages ----

		internal static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !s_Behaviours.Contains(mb)) s_Behaviours.Add(mb);
		}

		static void SendToRunning(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) SendMessage(b, message);
		}

		// mode 0: no parameter only; 1: one parameter, else none; 2: none, else one.
		internal static MethodInfo FindMethod(Type type, string name, int mode)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + mode;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
				if (none != null && (mode != 1 || one != null)) break;
			}
			found = mode == 0 ? none : mode == 1 ? (one ?? none) : (none ?? one);
			s_Methods[key] = found;
			return found;
		}

		internal static object SendMessage(MonoBehaviour target, string message)
		{
			MethodInfo m = FindMethod(target.GetType(), message, 0);
			return m == null ? null : Call(target, m, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static IEnumerable<Object> LiveObjectsOf(Type type, bool includeInactive)
		{
			foreach (GameObject go in AllObjects)
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object o, float delay)
		{
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, delay)));
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10 && s_PendingDestroy.Count > 0; pass++)
			{
				var due = new List<Object>();
				float now = Time.time;
				s_PendingDestroy.RemoveAll(p => { if (p.Value <= now) { due.Add(p.Key); return true; } return false; });
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			if ((object)go == null && o is Transform) go = ((Transform)o).m_GameObject;
			if ((object)go != null) { DestroyTree(go); return; }
			Component c = o as Component;
			if (c != null)
			{
				TearDown(c);
				if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			}
			o.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_Destroying || go.m_Destroyed) return;
			go.m_Destroying = true;
			foreach (Component c in go.m_Components.ToArray()) TearDown(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
			go.transform.Detach();
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
		}

		static void TearDown(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopCoroutines(mb, null, null);
			CancelInvokes(mb, null);
			if (mb.m_EnableSent)
			{
				mb.m_EnableSent = false;
				SendMessage(mb, "OnDisable");
			}
			if (mb.m_Awoken) SendMessage(mb, "OnDestroy");
			StopCoroutines(mb, null, null);
			CancelInvokes(mb, null);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine(owner, routine, methodName);
			s_Coroutines.Add(co);
			Advance(co, false);
			return co;
		}

		// Runs the coroutine to its next real wait; a yielded IEnumerator runs nested, at once.
		static void Advance(Coroutine co, bool endOfFrame)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
				if (co.m_Done) return;
				if (!moved) { co.m_Stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_Stack.Push(nested); continue; }
				co.m_Wait = y;
				co.m_YieldFrame = Time.frameCount;
				co.m_YieldInEndOfFrame = endOfFrame;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.m_ResumeAt = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame && (!co.m_YieldInEndOfFrame || Time.frameCount > co.m_YieldFrame);
			if (endOfFrame) return false;
			Coroutine other = w as Coroutine;
			if (other != null) return other.m_Done;
			AsyncOperation op = w as AsyncOperation;
			if (op != null) return op.isDone;
			if (Time.frameCount <= co.m_YieldFrame) return false;
			WaitForSeconds s = w as WaitForSeconds;
			if (s != null) return Time.time >= co.m_ResumeAt;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co, endOfFrame);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutine(Coroutine co)
		{
			co.m_Done = true;
		}

		// Stops the owner's coroutines: all, or those of one routine, or those started by method name.
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner != owner) continue;
				if (routine != null && co.m_Routine != routine) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				co.m_Done = true;
			}
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			s_Invokes.Add(new InvokeTimer { owner = owner, method = method, at = Time.time + Math.Max(0f, delay), rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeTimer t in s_Invokes)
				if (t.owner == owner && (method == null || t.method == method)) t.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (InvokeTimer t in s_Invokes)
				if (!t.cancelled && t.owner == owner && (method == null || t.method == method)) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in s_Invokes.ToArray())
			{
				if (t.cancelled || Time.time < t.at) continue;
				if (t.owner.m_Destroyed) { t.cancelled = true; continue; }
				if (t.rate > 0f) t.at += t.rate;
				else t.cancelled = true;
				MethodInfo m = FindMethod(t.owner.GetType(), t.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
				else Call(t.owner, m, null);
			}
			s_Invokes.RemoveAll(t => t.cancelled);
		}
	}
}
