using UnityEngine;

/// <summary>
/// 클럽 정보 목록의 우수 멤버 메뉴: the member with the most experience this week.
/// </summary>
public class ClubMainTopPlayerItemUI : UIBase, ClubMyInfoListUI.IMenu
{
	[SerializeField] private Unit.ClubMemberUI unit_TopMember;

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply()
	{
		Refresh();
	}

	public void Refresh()
	{
		if (unit_TopMember != null)
			unit_TopMember.Apply(GetTopPlayer());
	}

	/// <summary>
	/// Shown once some member has earned experience this week.
	/// </summary>
	public bool IsShow()
	{
		Club.User top = GetTopPlayer();
		return top != null && 0 < top.weekEXP;
	}

	private Club.User GetTopPlayer()
	{
		Club.Users members = clubMgr.members;
		Club.User top = null;
		for (int i = 0; members != null && i < members.length; ++i)
		{
			if (top == null || top.weekEXP < members[i].weekEXP)
				top = members[i];
		}
		return top;
	}
}
