using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finding children by name or component, and putting an object under another one (also as
/// extension methods of Transform and GameObject). A missing root gives null (or nothing).
/// </summary>
public static class GameObjectUtil
{
	/// <summary>
	/// The first object named name under root (root itself excluded), searched depth first.
	/// </summary>
	public static GameObject FindChildByName(this GameObject root, string name)
	{
		if (root == null)
			return null;
		Transform found = FindChild(root.transform, name) ?? root.transform.Find(name);
		return found != null ? found.gameObject : null;
	}

	public static T FindChildComponentByName<T>(this Transform root, string name) where T : Component
	{
		Transform found = FindChild(root, name) ?? (root != null ? root.Find(name) : null);
		return found != null ? found.GetComponent<T>() : null;
	}

	public static T FindChildComponentByName<T>(this GameObject root, string name) where T : Component
	{
		return FindChildComponentByName<T>(root != null ? root.transform : null, name);
	}

	/// <summary>
	/// The first T on root or under it, hidden children included.
	/// </summary>
	public static T FindChildInComponent<T>(this Transform root) where T : Component
	{
		if (root == null)
			return null;
		return root.GetComponentInChildren<T>(true);
	}

	public static T FindChildInComponent<T>(this Component root) where T : Component
	{
		return FindChildInComponent<T>(root != null ? root.transform : null);
	}

	/// <summary>
	/// Fills list with every T on root or under it, hidden children included.
	/// </summary>
	public static void FindChildInComponents<T>(this Transform root, List<T> list) where T : Component
	{
		if (root == null || list == null)
			return;
		list.Clear();
		list.AddRange(root.GetComponentsInChildren<T>(true));
	}

	/// <summary>
	/// Puts go and everything under it on the layer of that name.
	/// </summary>
	public static void SetLayerRecursively(this GameObject go, string layerName)
	{
		if (go == null)
			return;
		int layer = GetLayer(layerName);
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = layer;
	}

	// The project's layers: the built-in ones keep their numbers, a game layer gets the next free
	// number from 8 the first time it is named.
	static readonly List<string> layerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

	static int GetLayer(string layerName)
	{
		int layer = layerNames.IndexOf(layerName);
		if (layer < 0)
		{
			layer = layerNames.Count;
			layerNames.Add(layerName);
		}
		return layer;
	}

	/// <summary>
	/// Puts child under parent with its local placement kept (position, rotation, scale).
	/// </summary>
	public static void AttachObject(GameObject parent, GameObject child)
	{
		if (parent == null || child == null)
			return;
		Transform t = child.transform;
		Vector3 pos = t.localPosition;
		Quaternion rot = t.localRotation;
		Vector3 scale = t.localScale;
		t.parent = parent.transform;
		t.localPosition = pos;
		t.localRotation = rot;
		t.localScale = scale;
		child.layer = parent.layer;
	}

	/// <summary>
	/// AttachObject, then with reset the child sits at the parent's origin at scale one. Returns
	/// the child.
	/// </summary>
	public static GameObject AttachObjectEx(GameObject parent, GameObject child, bool reset = true)
	{
		AttachObject(parent, child);
		if (reset && child != null)
		{
			child.transform.localPosition = Vector3.zero;
			child.transform.localRotation = Quaternion.identity;
			child.transform.localScale = Vector3.one;
		}
		return child;
	}

	static Transform FindChild(Transform root, string name)
	{
		if (root == null)
			return null;
		for (int i = 0; i < root.childCount; ++i)
		{
			Transform child = root.GetChild(i);
			if (child.name == name)
				return child;
			Transform found = FindChild(child, name);
			if (found != null)
				return found;
		}
		return null;
	}
}
