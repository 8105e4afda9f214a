using System;
using System.Collections.Generic;

/// <summary>
/// One entry picked out of a list, moved by steps (IndexUtil.Type says what happens at the ends)
/// or set directly. Moving or setting by index reports the entry to onChange.
/// </summary>
public class Selector<T> where T : class
{
	IndexUtil.Type type;
	List<T> list;
	Action<T> onChange;

	public int index { get; private set; }

	public T current { get { return (list != null && 0 <= index && index < list.Count) ? list[index] : null; } }

	public Selector(IndexUtil.Type type)
	{
		this.type = type;
	}

	public void Clear()
	{
		list = null;
		onChange = null;
		index = 0;
	}

	public void Apply(List<T> list, Action<T> onChange)
	{
		this.list = list;
		this.onChange = onChange;
		index = 0;
	}

	public bool SetChange(int newIndex)
	{
		if (list == null || newIndex < 0 || list.Count <= newIndex)
			return false;

		index = newIndex;
		if (onChange != null)
			onChange(list[index]);
		return true;
	}

	/// <summary>
	/// Picks the entry without reporting it; false when it is not in the list or already picked.
	/// </summary>
	public bool SetChange(T data)
	{
		int found = (list != null) ? list.IndexOf(data) : -1;
		if (found < 0 || found == index)
			return false;

		index = found;
		return true;
	}

	public void AddChange(int add)
	{
		if (list == null || list.Count == 0)
			return;

		SetChange(IndexUtil.Move(type, index, add, list.Count));
	}
}
