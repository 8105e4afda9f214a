using System;

/// <summary>
/// The player's friends, one list for each FriendType.
/// </summary>
public class FriendManager : Singleton<FriendManager>
{
	private FriendList[] friendLists;

	public FriendManager()
	{
		friendLists = new FriendList[(int)FriendType.Max];
		for (int i = 0; i < friendLists.Length; i++)
		{
			friendLists[i] = new FriendList();
		}
	}

	public void Clear()
	{
		for (int i = 0; i < friendLists.Length; i++)
		{
			friendLists[i].Clear();
		}
	}

	public FriendList GetFriends(FriendType type)
	{
		return friendLists[(int)type];
	}

	/// <summary>
	/// The friend of this friend index in the list of the type, or null.
	/// </summary>
	public FriendData GetFriend(FriendType type, int friendIndex)
	{
		return GetFriends(type).Find(friendIndex);
	}

	/// <summary>
	/// With bUnique an entry of the same friend index already in the list is replaced, so an
	/// answer that repeats a friend does not list it twice.
	/// </summary>
	public void AddFriend(FriendType type, FriendData data, bool bUnique = false)
	{
		FriendList list = GetFriends(type);
		if (bUnique)
			list.Remove(data.friendIndex);
		list.Add(data);
	}

	public FriendData RemoveFriend(FriendType type, int friendIndex)
	{
		return GetFriends(type).Remove(friendIndex);
	}
}
