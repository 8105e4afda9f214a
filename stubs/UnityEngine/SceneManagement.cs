// Stands in for Unity's engine API: UnityEngine.SceneManagement. Scenes are not written: loading one
// destroys every root object that is not DontDestroyOnLoad and makes a root object named after the
// scene with the game's component whose class name is the scene name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		readonly string m_Name;
		readonly int m_BuildIndex;

		internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_Name == null ? -1 : m_BuildIndex; } }
		public bool isLoaded { get { return m_Name != null; } }
		public bool IsValid() { return m_Name != null; }

		public GameObject[] GetRootGameObjects()
		{
			var list = new List<GameObject>();
			foreach (Transform r in EngineLoop.s_Roots)
				if (r.gameObject.scene == this) list.Add(r.gameObject);
			return list.ToArray();
		}

		/// <summary>
		/// Scenes compare by name alone here, so two loads of one name count as the same scene,
		/// while Unity compares scene handles.
		/// </summary>
		public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Name != b.m_Name; }
		public override bool Equals(object o) { return o is Scene && (Scene)o == this; }
		public override int GetHashCode() { return m_Name == null ? 0 : m_Name.GetHashCode(); }
	}

	public static class SceneManager
	{
		sealed class PendingLoad
		{
			public string name;
			public LoadSceneMode mode;
			public AsyncOperation op;
			public int frame;
		}

		internal static Scene s_Active = new Scene("", 0);
		internal static readonly Scene s_DontDestroyScene = new Scene("DontDestroyOnLoad", -1);
		static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
		static readonly List<string> s_BuildOrder = new List<string>();

		public static Scene GetActiveScene() { return s_Active; }

		// Done at the end of the current frame.
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			s_Pending.Add(new PendingLoad { name = sceneName, mode = mode, frame = -1 });
		}

		// Done at the end of the next frame (once allowSceneActivation is true).
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			s_Pending.Add(new PendingLoad { name = sceneName, mode = mode, op = op, frame = Time.frameCount });
			return op;
		}

		internal static void CompleteLoads()
		{
			foreach (PendingLoad p in s_Pending.ToArray())
			{
				if (p.op != null)
				{
					if (Time.frameCount <= p.frame) continue;
					p.op.progress = 0.9f;
					if (!p.op.allowSceneActivation) continue;
				}
				s_Pending.Remove(p);
				Load(p.name, p.mode);
				if (p.op != null) p.op.Complete();
			}
		}

		static void Load(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (Transform r in EngineLoop.s_Roots.ToArray())
					if (!r.gameObject.m_DontDestroy) EngineLoop.DestroyNow(r.gameObject);
			}
			// Unity's buildIndex is the scene's place in the build settings; here it is the order
			// in which names are first loaded in this process, and Reset keeps that list, so an
			// index outlasts a reset.
			int index = s_BuildOrder.IndexOf(sceneName);
			if (index < 0) { s_BuildOrder.Add(sceneName); index = s_BuildOrder.Count - 1; }
			var scene = new Scene(sceneName, index);
			Scene previous = s_Active;
			s_Active = scene;
			Type type = FindSceneType(sceneName);
			var root = new GameObject(sceneName);
			if (mode == LoadSceneMode.Single) Time.LevelLoaded();
			else s_Active = previous;
			if (type != null) root.AddComponent(type);
			else Debug.LogWarning("Scene '" + sceneName + "' has no component class of that name.");
		}

		static Type FindSceneType(string sceneName)
		{
			Type found = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || t.Name != sceneName || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
					if (a.GetName().Name == "Game") return t;
					if (found == null) found = t;
				}
			}
			return found;
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			s_Active = new Scene("", 0);
		}
	}
}
