// Stands in for Unity's engine API: UnityEngine.Object (names, destruction at the end of the frame,
// Instantiate, FindObjectOfType, and the == that makes a destroyed object equal null).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace UnityEngine
{
	/// <summary>
	/// Gives every object a sequential instance ID and treats a destroyed object as null in ==, !=
	/// and the bool conversion. Destruction is handed to EngineLoop. Instantiate copies a whole
	/// GameObject tree, places its root, then copies the fields and brings the copy to life.
	/// </summary>
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = ++s_NextId;
		string m_Name;
		internal bool m_Destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set { Component c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return m_InstanceID; }

		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return m_InstanceID; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// ---- destruction ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// This stub ignores allowDestroyingAssets, so any live object is destroyed at once,
		/// whereas Unity refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).m_GameObject;
			if (IsNull(go)) return;
			// For a child object this stub marks its root, whereas Unity warns that
			// DontDestroyOnLoad only works for root objects and marks nothing.
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }

		static Object Clone(Object original, Transform parent, bool worldStays, KeyValuePair<Vector3, Quaternion>? place)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component) srcGo = ((Component)original).m_GameObject;
			if ((object)srcGo == null)
			{
				// A plain asset (material, texture, clip...): a copy of its values.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_NextId;
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = GameObject.CloneTree(srcGo, map);
			root.m_Name = srcGo.m_Name + "(Clone)";
			Transform t = root.transform;
			if (place.HasValue)
			{
				t.SetParentRaw(parent);
				t.position = place.Value.Key;
				t.rotation = place.Value.Value;
			}
			else if (worldStays || (object)parent == null)
			{
				Vector3 p = srcGo.transform.position; Quaternion r = srcGo.transform.rotation;
				t.SetParentRaw(parent);
				t.position = p; t.rotation = r;
			}
			else
			{
				t.SetParentRaw(parent);
			}
			GameObject.CopyClonedFields(map);
			GameObject.GoLive(root);
			return (object)srcGo == original ? root : map[original];
		}

		// ---- finding ----

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineLoop.LiveObjectsOf(type, false)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in EngineLoop.LiveObjectsOf(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(EngineLoop.LiveObjectsOf(type, false)).ToArray();
		}

		internal static Object CreateBlank(Type type, string name)
		{
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			o.m_Name = name;
			return o;
		}
	}
}
