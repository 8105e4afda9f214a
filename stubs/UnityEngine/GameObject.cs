// Stands in for Unity's engine API: GameObject (components, active flags, Find, tags, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		readonly Transform m_Transform;
		internal bool m_Active = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;	// a prefab or its part: not in the world, no lifecycle
		internal bool m_AutoAdd;	// a blank placeholder: GetComponent<T>() adds T
		internal bool m_Destroying;
		internal Scene m_Scene;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object", false, null) { }
		public GameObject(string name) : this(name, false, null) { }
		public GameObject(string name, params Type[] components) : this(name, false, null)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset, Transform parent)
		{
			this.name = name;
			m_IsAsset = asset || ((object)parent != null && parent.m_GameObject.m_IsAsset);
			m_Scene = SceneManager.s_Active;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_Transform.SetParentRaw(parent);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get { return m_Active && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Any string is accepted here and null becomes Untagged; Unity rejects a tag that is not
		/// defined in the Tag Manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// Any int is accepted here; Unity only accepts a layer in the range 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public Scene scene
		{
			get { GameObject r = m_Transform.root.m_GameObject; return r.m_DontDestroy ? SceneManager.s_DontDestroyScene : r.m_Scene; }
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) PropagateActive(this, !was);
		}

		// Sends Awake/OnEnable or OnDisable down the part of the tree whose activeInHierarchy changed.
		internal static void PropagateActive(GameObject go, bool active)
		{
			if (go.m_IsAsset || go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (active) { if (go.activeInHierarchy) mb.Activate(); }
				else mb.Deactivate(true);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_Active) PropagateActive(child.m_GameObject, active);
			}
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
				return componentType.IsInstanceOfType(m_Transform) ? m_Transform : null;
			// The component is created without checking [RequireComponent] or
			// [DisallowMultipleComponent]; Unity first adds the required components and refuses a
			// second disallowed one.
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			SerializedReferences.Fill(c);
			if (!m_IsAsset)
			{
				EngineLoop.Register(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && activeInHierarchy) mb.Activate();
			}
			return c;
		}

		static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !typeof(Transform).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			// On a blank placeholder, a missing component is added and returned here instead of
			// null; Unity's GetComponent never adds one.
			if (m_AutoAdd && !m_Destroyed && CanAdd(type)) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in m_Transform.m_Children.ToArray())
				foreach (GameObject g in child.m_GameObject.SelfAndDescendants(includeInactive)) yield return g;
		}

		IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				if (includeInactive || t.m_GameObject.activeInHierarchy) yield return t.m_GameObject;
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject g in SelfAndDescendants(includeInactive))
				foreach (Component c in g.m_Components) if (type.IsInstanceOfType(c)) return c;
			if (!m_AutoAdd || m_Destroyed || !CanAdd(type)) return null;
			// A placeholder that already holds a script keeps another script as a part of its own (a card's
			// faces, a screen's panels), each on its own child, so that showing or hiding one leaves the rest.
			if (typeof(MonoBehaviour).IsAssignableFrom(type) && m_Components.Exists(c => c is MonoBehaviour))
			{
				var part = new GameObject(type.Name, false, m_Transform);
				part.m_AutoAdd = true;
				return part.AddComponent(type);
			}
			return AddComponent(type);
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			foreach (GameObject g in SelfAndDescendants(includeInactive))
				foreach (Component c in g.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			foreach (GameObject g in SelfAndDescendants(includeInactive))
				foreach (Component c in g.m_Components) if (c is T) results.Add((T)(object)c);
		}

		public Component GetComponentInParent(Type type)
		{
			foreach (GameObject g in SelfAndAncestors(false))
				foreach (Component c in g.m_Components) if (type.IsInstanceOfType(c)) return c;
			// The nearest blank placeholder above (a prefab that is not here) has it.
			foreach (GameObject g in SelfAndAncestors(false))
				if (g.m_AutoAdd && !g.m_Destroyed && CanAdd(type)) return g.AddComponent(type);
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (GameObject g in SelfAndAncestors(includeInactive))
				foreach (Component c in g.m_Components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') >= 0)
			{
				bool absolute = name.StartsWith("/");
				string path = absolute ? name.Substring(1) : name;
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject g in EngineLoop.AllObjects)
				{
					if (g.name != first || (absolute && (object)g.m_Transform.m_Parent != null)) continue;
					Transform t = slash < 0 ? g.m_Transform : g.m_Transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
				}
				return null;
			}
			foreach (GameObject g in EngineLoop.AllObjects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just gives null here, unlike Unity, which throws for a tag
			// missing from the Tag Manager.
			foreach (GameObject g in EngineLoop.AllObjects)
				if (g.m_Tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject g in EngineLoop.AllObjects)
				if (g.m_Tag == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = SendTo(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in new List<GameObject>(SelfAndDescendants(false))) received |= SendTo(g, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool SendTo(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy || go.m_Destroyed) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				MethodInfo m = EngineLoop.FindMethod(mb.GetType(), methodName, value != null ? 1 : 2);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				EngineLoop.Call(mb, m, args);
			}
			return received;
		}

		// ---- cloning (Instantiate) ----

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			return CloneTree(src, null, map);
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false, parent);
			go.m_Active = src.m_Active;
			go.m_Tag = src.m_Tag;
			go.layer = src.layer;
			go.m_AutoAdd = src.m_AutoAdd;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.CopyLocal(src.m_Transform);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Transform.m_Children) CloneTree(child.m_GameObject, go.m_Transform, map);
			return go;
		}

		internal static void CopyClonedFields(Dictionary<Object, Object> map)
		{
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				Component to = (Component)pair.Value;
				Behaviour b = from as Behaviour;
				if (b != null) ((Behaviour)to).m_Enabled = b.m_Enabled;
				for (Type t = from.GetType(); t != null && !SerializedReferences.IsCoreType(t); t = t.BaseType)
				{
					bool engineType = t.Assembly == typeof(Object).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!engineType && !SerializedReferences.IsSerialized(f)) continue;
						if (f.IsInitOnly && !engineType) continue;
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<Object, Object> map, int depth = 0)
		{
			Object o = value as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			// A serialized plain class is copied with the object, as Unity copies it (to its depth limit of 10).
			if (value != null && depth < 10 && SerializedReferences.IsPlainSerializable(value.GetType()))
			{
				// Only a non-null value reaches this copy, so a null plain-class field stays null
				// in the clone; Unity's serializer gives such a field a new default instance.
				object plain = s_MemberwiseClone.Invoke(value, null);
				for (Type t = plain.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (SerializedReferences.IsSerialized(f) && !f.IsInitOnly) f.SetValue(plain, Remap(f.GetValue(plain), map, depth + 1));
				return plain;
			}
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value) copy.Add(Remap(e, map, depth));
				return copy;
			}
			return value;
		}

		// Registers a cloned tree with the loop and wakes it if it is active.
		internal static void GoLive(GameObject root)
		{
			foreach (GameObject g in root.SelfAndDescendants(true))
				foreach (Component c in g.m_Components) EngineLoop.Register(c);
			if (root.activeInHierarchy) PropagateActive(root, true);
		}
	}
}
