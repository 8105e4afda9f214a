using System;
using System.Collections.Generic;

/// <summary>
/// One list of friends of a kind (accepted, requested, responded, recommended).
/// </summary>
public class FriendList
{
	private List<FriendData> lstFriend = new List<FriendData>();

	public int friendCount
	{
		get
		{
			return lstFriend.Count;
		}
	}

	public FriendData this[int index]
	{
		get
		{
			return lstFriend[index];
		}
	}

	public void Add(FriendData data)
	{
		lstFriend.Add(data);
	}

	/// <summary>
	/// The entry with this friend index, or null.
	/// </summary>
	public FriendData Find(int friendIndex)
	{
		return lstFriend.Find(x => x.friendIndex == friendIndex);
	}

	/// <summary>
	/// Takes the entry with this friend index out of the list and returns it; null when absent.
	/// </summary>
	public FriendData Remove(int friendIndex)
	{
		FriendData data = Find(friendIndex);
		if (data != null)
			lstFriend.Remove(data);
		return data;
	}

	/// <summary>
	/// Added: in the order the friends were registered. Login: the most recently logged in first.
	/// </summary>
	public void Sort(FriendSortType type)
	{
		if (type == FriendSortType.Added)
			lstFriend.Sort((a, b) => a.regIndex.CompareTo(b.regIndex));
		else
			lstFriend.Sort((a, b) => a.elapsedLoginTime.CompareTo(b.elapsedLoginTime));
	}

	public void Clear()
	{
		lstFriend.Clear();
	}
}
