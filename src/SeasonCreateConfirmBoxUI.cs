/*
 * Shows a confirmation box for a chosen season difficulty. Open fetches the shared instance, fills
 * it through Apply with the level's name, game count, recommended-power notice and rewards, and
 * then stores the caller's callback. Both buttons and the Enter key go through OnMessage, which
 * hides the box and fires the stored callback at most once.
 */
using UnityEngine;

using Unit;
using Utility = Manage.Utility;
using Manage;

/// <summary>
/// 시즌제용 컨펌창.
/// - 난이도에 따른 출력 정보를 변경합니다.
/// </summary>
public class SeasonCreateConfirmBoxUI : UIBase
{
    [SerializeField]
    private StringUIs unit_Strings = new StringUIs(4);

	[SerializeField]
	private UILabel label_LevelName;			// 난이도 이름
	[SerializeField]
	private UILabel label_GameCountValue;		// 게임 수
	[SerializeField]
	private UILabel label_RecommendNoti;		// 추천 팀 파워
	[SerializeField]
	private GameObject go_1stBtn;				// 1st 버튼 GameObject
	[SerializeField]
	private GameObject go_2ndBtn;				// 2nd 버튼 GameObject
	[SerializeField]
	private SeasonRewardInfoUI uiRewardInfo;		// 선택 난이도 보상

	public static SeasonCreateConfirmBoxUI Open(int level, dgMsgInvoke onMsg)
	{
		var ui = MainUI.ActiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI, new UIResc(UI.PATH_PREFAB_UI + UI.SeasonCreateConfirmBoxUI), false, false);
        if (ui != null)
        {
			// Apply runs before the callback is stored. The labels are therefore filled even if no
			// callback is given.
			ui.Apply(level);
			ui.onMessage = onMsg;
		}
		ui.SetActive(true);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI);
	}
    private dgMsgInvoke onMessage { get; set; }

	public override void Init()
	{
		base.Init();
        // Init drops any stored callback. Without a new Open call, later button presses only hide
        // the box.
        onMessage = null;
		
		if (uiRewardInfo != null)
        {
			uiRewardInfo.Init();
		}

		SetDefaultUI();
		SetButtonText();
	}
	public override void Clear()
	{
        base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		
		OnClose();
		return true;
	}

	public void OnClose()
	{
		SetActive(false);
	}
	
	public void OnClick1stBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		OnMessage(MsgID.Ok);
	}

	public void OnClick2ndBtn()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnMessage(MsgID.Cancel);
	}
	
	/// <summary>
	/// 엔터키 이벤트 처리용
	/// </summary>
	public void OnBreak()
	{
        // Enter prefers the first button (Ok) when it is active and falls back to the second
        // (Cancel). If neither is active, nothing happens. Unlike the click handlers, this plays
        // no sound.
        if (go_1stBtn != null && go_1stBtn.activeSelf)
        {
			OnMessage(MsgID.Ok);
		}
        else if (go_2ndBtn != null && go_2ndBtn.activeSelf)
        {
			OnMessage(MsgID.Cancel);
		}
	}

	private void OnMessage(MsgID msgID)
	{
		SetActive(false);
        if (onMessage != null)
        {
			// The callback is copied and cleared before it is invoked. That way a callback that
			// calls Open again keeps its newly stored callback instead of having it wiped
			// afterwards.
			dgMsgInvoke invoke = onMessage;
			onMessage = null;
			invoke(msgID);
		}
	}

	private void SetDefaultUI()
    {
        unit_Strings.SetLabel(0, 911007);
        unit_Strings.SetLabel(1, 911008);
		unit_Strings.SetLabel(2, 911009);
        unit_Strings.SetLabel(3, 911004);
    }

	/// <summary>
	/// 버튼 이름 변경
	/// </summary>
	private void SetButtonText(string btn1Text = "", string btn2Text = "")
    {
        if (go_1stBtn != null)
        {
            // 1st 버튼.
            var label1 = GameObjectUtil.FindChildInComponent<UILabel>(go_1stBtn.transform);
            // Only an active button gets its text set; an inactive one keeps its prefab text. The
            // first label is found as any child UILabel, while the second must be named "Label".
            if (label1 != null && go_1stBtn.activeSelf)
            {
                // An empty or omitted argument falls back to string 900081 (or 900082 for the
                // second button). Init passes no arguments, so these defaults are what appear.
                if (string.IsNullOrEmpty(btn1Text))
                {
                    btn1Text = Utility.GetString(900081);
                }
                label1.text = btn1Text;
            }
        }

        if (go_2ndBtn != null)
        {
			// 2nd 버튼
			var label2 = GameObjectUtil.FindChildComponentByName<UILabel>(go_2ndBtn.transform, "Label");
            if (label2 != null && go_2ndBtn.activeSelf)
            {
                if (string.IsNullOrEmpty(btn2Text))
                {
                    btn2Text = Utility.GetString(900082);
                }
                label2.text = btn2Text;
            }
        }
    }

	/// <summary>
	/// 선택한 난이도에 대한 이미지 툴팁 적용
	/// </summary>
	private void Apply(int level)
	{
		string gameCountValue = string.Empty;
		SeasonSettingDifficult settingDifficultData = Season.Utility.GetSeasonDifficultData(level);

		string levelName = string.Empty;
		// When no difficulty data exists for the level, the name and count labels are set empty
		// and the power notice is cleared. The reward panel still receives the level.
		if (settingDifficultData != null)
		{
			levelName = Utility.GetString(settingDifficultData.nameStringID);
			gameCountValue = Utility.GetString(settingDifficultData.gameCountStringID);

		}
		UIUtil.SetLabel(label_LevelName, levelName);
		UIUtil.SetLabel(label_GameCountValue, gameCountValue);
		if (settingDifficultData != null)
		{
			SetTeamPowerInfo(settingDifficultData.recommendTeamPower);
		}
		else
		{
			UIUtil.SetLabel(label_RecommendNoti, string.Empty);
		}
		if (uiRewardInfo != null)
		{
			uiRewardInfo.Apply(level);
		}
	}

	/// <summary>
	/// 팀 파워 정보 출력
	/// </summary>
	private void SetTeamPowerInfo(int recommendTeamPower)
	{
		int powerCtrlNoti = 0;

		int userTeamPower = Utility.GetTeamPower(Roster.defRosterNo);
		PowerRankingGrade recommendRanking	= ManagePowerRankingTBL.GetGrade(PowerRankingType.All, recommendTeamPower); // 추천 파워에 대한 등급 구하기
		PowerRankingGrade curUserRanking	= ManagePowerRankingTBL.GetGrade(PowerRankingType.All, userTeamPower); // UserTeam의 파워 등급 구하기

		powerCtrlNoti = 911243;

		// comResult is the recommended grade minus the user's grade. For example, 5 − 3 = 2 gives
		// 911245, 4 − 3 = 1 gives 911244 and equal grades keep 911243. The user's grade being
		// higher by 1 gives 911242, and higher by 2 or more gives 911241.
		int comResult = (int)recommendRanking - (int)curUserRanking;
		if(0 < comResult)
		{
			powerCtrlNoti = (comResult == 1) ? 911244 : 911245;
		}
		else if (0 > comResult)
		{
			int infoNum = Mathf.Abs(comResult);
			powerCtrlNoti = (infoNum == 1) ? 911242 : 911241;
		}

		UIUtil.SetLabel(label_RecommendNoti, powerCtrlNoti);
	}
}
