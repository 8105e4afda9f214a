using UnityEngine;

/// <summary>
/// 클럽 하우스 화면: 클럽 정보 목록, 클럽 요약, 멤버 목록, 메뉴 버튼 (each opens one of the club's screens).
/// </summary>
public class ClubMainSceneUI : UIBase
{
	[SerializeField] private ClubMyInfoListUI	uiInfoList;
	[SerializeField] private ClubSimplyInfoUI	uiSimplyInfo;
	[SerializeField] private ClubMainMemberUI	uiMember;

	[SerializeField] private ClubMenuButtonUI	button_JoinRecv;	// 가입 신청 목록
	[SerializeField] private ClubMenuButtonUI	button_DailyCheck;	// 출석 체크
	[SerializeField] private ClubMenuButtonUI	button_Buff;		// 클럽 버프
	[SerializeField] private ClubMenuButtonUI	button_War;			// 클럽전
	[SerializeField] private ClubMenuButtonUI	button_Mission;		// 클럽 미션
	[SerializeField] private ClubMenuButtonUI	button_Notice;		// 공지
	[SerializeField] private ClubMenuButtonUI	button_Online;		// 접속 멤버
	[SerializeField] private ClubMenuButtonUI	button_Quit;		// 클럽 탈퇴

	public override void Init()
	{
		base.Init();

		if (uiInfoList != null)
			uiInfoList.Init();
		if (uiSimplyInfo != null)
			uiSimplyInfo.Init();
		if (uiMember != null)
			uiMember.Init();

		ApplyMenus();
	}

	/// <summary>
	/// Each button's label (the string its screen is shown under) and what its tap opens.
	/// </summary>
	private void ApplyMenus()
	{
		ApplyMenu(button_JoinRecv,		970119, OnOpenJoinRecv);
		ApplyMenu(button_DailyCheck,	970401, OnOpenDailyCheck);
		ApplyMenu(button_Buff,			970107, OnOpenBuff);
		ApplyMenu(button_War,			970106, OnOpenWar);
		ApplyMenu(button_Mission,		955000, OnMoveMission);
		ApplyMenu(button_Notice,		971020, OnOpenNotice);
		ApplyMenu(button_Online,		970066, OnRefreshOnline);
		ApplyMenu(button_Quit,			970304, OnQuit);
	}

	private void ApplyMenu(ClubMenuButtonUI button, int nameID, System.Action action)
	{
		if (button != null)
			button.Apply(new ClubMenuButtonUI.MainScene(nameID, action));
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

	// 가입 신청 목록: the first page; its answer opens the box.
	private void OnOpenJoinRecv()
	{
		ClubInterface.OnClubJoinRecvList(0);
	}

	// 출석 체크: who checked in today; its answer opens the box with the daily gift.
	private void OnOpenDailyCheck()
	{
		ClubInterface.OnDailyCheckInfo();
	}

	// 클럽 버프: the box opens at once and is redrawn when the slots come; a slot is switched there.
	private void OnOpenBuff()
	{
		ClubInterface.OnClubBuffList();
		ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Change);
	}

	// 클럽전: its answer opens the war box.
	private void OnOpenWar()
	{
		ClubInterface.OnClubWarInfo();
	}

	// 클럽 미션: the mission scene's club missions.
	private void OnMoveMission()
	{
		ClubInterface.OnMoveScene((int)SceneType.MissionScene, (int)MissionSubScene.Type.ClubMission);
	}

	// 공지: the community box, the club's notices first.
	private void OnOpenNotice()
	{
		ClubCommunityBoxUI.Open();
	}

	// 접속 멤버: the member list again, whose answer redraws who is online.
	private void OnRefreshOnline()
	{
		ClubInterface.OnClubOnlineMember();
	}

	// 클럽 탈퇴: its answer's box leads back to the club search.
	private void OnQuit()
	{
		ClubInterface.OnClubQuit();
	}
}
