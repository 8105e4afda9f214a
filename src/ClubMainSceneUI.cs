using UnityEngine;

/// <summary>
/// 클럽 하우스 화면: 클럽 정보 목록, 클럽 요약, 멤버 목록.
/// </summary>
public class ClubMainSceneUI : UIBase
{
	[SerializeField] private ClubMyInfoListUI	uiInfoList;
	[SerializeField] private ClubSimplyInfoUI	uiSimplyInfo;
	[SerializeField] private ClubMainMemberUI	uiMember;

	public override void Init()
	{
		base.Init();

		if (uiInfoList != null)
			uiInfoList.Init();
		if (uiSimplyInfo != null)
			uiSimplyInfo.Init();
		if (uiMember != null)
			uiMember.Init();
	}

	public void Refresh()
	{
		RefreshInfoList();

		if (uiSimplyInfo != null)
			uiSimplyInfo.Refresh();
		if (uiMember != null)
			uiMember.Refresh();
	}

	/// <summary>
	/// 클럽 정보 목록 갱신.
	/// </summary>
	public void RefreshInfoList()
	{
		if (uiInfoList != null)
			uiInfoList.Refresh();
	}

	/// <summary>
	/// 온라인 인원 갱신.
	/// </summary>
	public void RefreshOnline()
	{
		if (uiInfoList != null)
			uiInfoList.RefreshOnline();
	}
}
