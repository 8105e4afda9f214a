using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one prefab, kept hidden under the pool's object. AddChild hands out a
/// copy under a parent (a returned one first, else a new one); Remove and Delete give copies back
/// to the pool, where the next AddChild reuses them.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
	public enum PoolType
	{
		/// <summary>
		/// Made up front and kept for the pool's life.
		/// </summary>
		Persistance,
	}

	[SerializeField] GameObject prefab;
	[SerializeField] int loadingBuffer = 1;

	List<GameObject> free = new List<GameObject>();
	List<GameObject> used = new List<GameObject>();

	/// <summary>
	/// Adds a pool of prefab to parent with buffer copies made up front; when it runs out it makes
	/// loadingBuffer more at a time.
	/// </summary>
	public static GameObjectPool MakeComponent(GameObject parent, GameObject prefab, int buffer, int loadingBuffer)
	{
		if (parent == null)
			return null;
		GameObjectPool pool = parent.AddComponent<GameObjectPool>();
		pool.prefab = prefab;
		pool.loadingBuffer = Mathf.Max(1, loadingBuffer);
		pool.Make(buffer);
		return pool;
	}

	public static GameObjectPool MakeComponent(GameObject parent, GameObject prefab, PoolType type, int buffer)
	{
		return MakeComponent(parent, prefab, buffer, buffer);
	}

	/// <summary>
	/// A copy under parent, shown, last among its children.
	/// </summary>
	public GameObject AddChild(GameObject parent)
	{
		if (free.Count == 0)
			Make(loadingBuffer);
		if (free.Count == 0)
			return null;

		GameObject go = free[free.Count - 1];
		free.RemoveAt(free.Count - 1);
		used.Add(go);

		GameObjectUtil.AttachObject(parent != null ? parent : gameObject, go);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Gives back every copy of this pool that is under parent; true when any was given back.
	/// </summary>
	public bool Remove(GameObject parent)
	{
		if (parent == null)
			return false;
		bool removed = false;
		for (int i = used.Count - 1; i >= 0; --i)
		{
			GameObject go = used[i];
			if (go != null && go != parent && IsUnder(go.transform, parent.transform))
			{
				Delete(go);
				removed = true;
			}
		}
		return removed;
	}

	/// <summary>
	/// Gives one copy back; an object that is not from this pool is destroyed.
	/// </summary>
	public void Delete(GameObject go)
	{
		if (go == null)
			return;
		if (used.Remove(go) == false)
		{
			Destroy(go);
			return;
		}
		Keep(go);
	}

	static bool IsUnder(Transform t, Transform parent)
	{
		for (Transform p = t.parent; p != null; p = p.parent)
		{
			if (p == parent)
				return true;
		}
		return false;
	}

	void Make(int count)
	{
		if (prefab == null)
			return;
		for (int i = 0; i < count; ++i)
		{
			GameObject go = Instantiate(prefab);
			go.name = prefab.name;
			Keep(go);
		}
	}

	void Keep(GameObject go)
	{
		go.SetActive(false);
		GameObjectUtil.AttachObject(gameObject, go);
		free.Add(go);
	}
}
