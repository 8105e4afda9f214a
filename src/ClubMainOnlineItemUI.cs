using UnityEngine;

/// <summary>
/// 클럽 정보 목록의 접속 멤버 메뉴: how many members are online, and who.
/// </summary>
public class ClubMainOnlineItemUI : UIBase, ClubMyInfoListUI.IMenu
{
	[SerializeField] private UILabel				label_OnlineCount;
	[SerializeField] private ClubOnlineGroupItemUI	unit_OnlineGroup;

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply()
	{
		Refresh();
	}

	public void Refresh()
	{
		Club.Users members = clubMgr.members;
		int total = members != null ? members.length : 0;
		int online = 0;
		for (int i = 0; i < total; ++i)
		{
			if (members[i].isLogin)
				++online;
		}

		if (label_OnlineCount != null)
			UIUtil.SetLabel(label_OnlineCount, string.Format("{0}/{1}", online, total), null);
	}

	public bool IsShow()
	{
		return clubMgr.isJoin;
	}
}
