using System.Collections.Generic;

/// <summary>
/// Keeps up to capacity values by key; adding to a full cache drops the value added first, and
/// adding a key again replaces its value.
/// </summary>
public class Cache<TKey, TValue> where TValue : class
{
	readonly int capacity;
	readonly Dictionary<TKey, TValue> dicData = new Dictionary<TKey, TValue>();
	readonly LinkedList<TKey> order = new LinkedList<TKey>();

	public Cache(int capacity)
	{
		this.capacity = capacity;
	}

	public int Count
	{
		get { return dicData.Count; }
	}

	public void Add(TKey key, TValue value)
	{
		if (dicData.ContainsKey(key))
		{
			order.Remove(key);
		}
		else if (0 < capacity && capacity <= dicData.Count)
		{
			dicData.Remove(order.First.Value);
			order.RemoveFirst();
		}
		dicData[key] = value;
		order.AddLast(key);
	}

	/// <summary>
	/// The value of the key; null when it is not kept.
	/// </summary>
	public TValue Find(TKey key)
	{
		TValue value;
		return dicData.TryGetValue(key, out value) ? value : null;
	}

	public void Clear()
	{
		dicData.Clear();
		order.Clear();
	}
}
