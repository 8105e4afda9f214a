/*
 * Fills one list entry of the versus-mode main screen from a VersusInfo. Apply stores it in
 * currVsInfo and then sets the title, background, win/draw/loss record, rank-point bar, rank
 * emblem, rule or inning controls and the join/previous-result buttons. Rank data comes from
 * VersusUserGroupPointTBL, looked up by mode type and current rank point. The click handlers play
 * a sound and pass the stored mode type to public delegate fields set by the owner, so Apply must
 * run before any handler that reads currVsInfo. Changing the lineup is confirmed in a message box
 * and then loads the team manage scene.
 */
using Manage;
using UnityEngine;
public class VersusMainListItem : UIBase, IVersusMode
{
	/// <summary>
	/// These callbacks are assigned by the owner, and each handler checks for null before calling
	/// one. An unassigned delegate therefore turns the click into a no-op, apart from any sound it
	/// plays.
	/// </summary>
	public dgOnClickRule onRule;
	public dgOnClickPlayType onHistory;
	public dgOnClickRoster onRotserChange;
	public dgOnClickButton onModeManage;
	public dgOnClickButton onMatchJoin;
	public dgOnClickButton onPrevResult;
	[SerializeField]
	private UILabel label_TitleName;
	[SerializeField]
	private UILabel label_MatchRecord;
	[SerializeField]
	private UISprite sprite_ModeType;
	[SerializeField]
	private UISprite sprite_ClassIcon;
	[SerializeField]
	private UISprite sprite_ClassMark_S;
	[SerializeField]
	private UILabel label_TopRank;
	[SerializeField]
	private GameObject go_NeedMatchGroup;
	[SerializeField]
	private UILabel label_NeedMatchTitle;
	[SerializeField]
	private GameObject[] go_NeedMatchCount;
	[SerializeField]
	private GameObject go_RankingPointGroup;
	[SerializeField]
	private UILabel label_RankingPoint;
	[SerializeField]
	private UIProgressBar pb_RankingPoint;
	[SerializeField]
	private UISprite sprite_CurrPoint;
	[SerializeField]
	private UISprite sprite_Degrade;
	[SerializeField]
	private UISprite sprite_Upgrade;
	[SerializeField]
	private GameObject go_InningTypeGroup;
	[SerializeField]
	private UILabel label_InningType;
	[SerializeField]
	private GameObject go_RuleTypeGroup;
	[SerializeField]
	private UIToggle[] toggle_Rule = new UIToggle[4];
	[SerializeField]
	private UILabel label_NormalTitle;
	[SerializeField]
	private UILabel label_Inning1;
	[SerializeField]
	private UILabel label_Inning4;
	[SerializeField]
	private UILabel label_FullcountTitle;
	[SerializeField]
	private UIButton button_Roster;
	[SerializeField]
	private UIButton button_History;
	[SerializeField]
	private UIButton button_LineupView;
	[SerializeField]
	private UIButton button_MatchJoin;
	[SerializeField]
	private UIButton button_PrevResult;
	[SerializeField]
	private RosterSelectBoxUI uiRosterSelectBox;
	/// <summary>
	/// Stays null until Apply receives a non-null VersusInfo. Every handler that forwards the mode
	/// type or roster dereferences it.
	/// </summary>
	private VersusInfo currVsInfo;
	public void Apply(VersusInfo vsInfo)
	{
		// A null argument leaves the previously applied state and UI untouched.
		if (vsInfo == null)
		{
			return;
		}
		this.currVsInfo = vsInfo;
		// SetStaticUI first hides the four optional groups, so only the groups that later steps
		// switch back on are shown. It therefore has to run before SetRankInfoUI and
		// SetMatchPlayTypeUI.
		this.SetStaticUI();
		this.SetTitleName(vsInfo.modeType);
		this.SetBackground(vsInfo.modeType);
		this.SetRoster(vsInfo.playRoster);
		// Rebuilds the roster box in its closed state and hooks up its selection callback.
		this.SetRosterSelectBox(false);
		this.SetMatchResultCount();
		this.SetRankInfoUI();
		this.SetMatchPlayTypeUI();
		this.SetNowRankIcon(vsInfo);
		this.SetPrevButton(vsInfo.isPrevResultValid);
	}
	private void SetStaticUI()
	{
		UIUtil.SetLabel(this.label_NeedMatchTitle, Utility.GetString(912010), null);
		this.go_NeedMatchGroup.SetActive(false);
		this.go_RankingPointGroup.SetActive(false);
		this.go_InningTypeGroup.SetActive(false);
		this.go_RuleTypeGroup.SetActive(false);
		UIUtil.SetLabel(this.label_InningType, Utility.GetString(912014), null);
		UIUtil.SetLabel(this.label_NormalTitle, Utility.GetString(912015), null);
		UIUtil.SetLabel(this.label_Inning1, Utility.GetString(912240), null);
		UIUtil.SetLabel(this.label_Inning4, Utility.GetString(912241), null);
		UIUtil.SetLabel(this.label_FullcountTitle, Utility.GetString(912016), null);
	}
	private void SetTitleName(Versus.eModeType type)
	{
		int titleStringID = 0;
		// Simulation mode uses string 912012; every other mode uses 912013.
		if (type != Versus.eModeType.Simulation)
		{
			titleStringID = 912013;
		}
		else
		{
			titleStringID = 912012;
		}
		UIUtil.SetLabel(this.label_TitleName, Utility.GetString(titleStringID), null);
	}
	private void SetBackground(Versus.eModeType type)
	{
		Versus.eModeType eModeType = this.currVsInfo.modeType;
		string spriteName = string.Empty;
		if (eModeType != Versus.eModeType.Simulation)
		{
			spriteName = Module1.kg<string>(2754969458u);
		}
		else
		{
			spriteName = Module1.ki<string>(1417337155u);
		}
		UIUtil.SetSprite(this.sprite_ModeType, spriteName, true);
	}
	private void SetMatchResultCount()
	{
		UIUtil.SetLabel(this.label_MatchRecord, Utility.GetStringFormat(912009, new object[]
		{
			this.currVsInfo.winCount,
			this.currVsInfo.drawCount,
			this.currVsInfo.loseCount
		}), null);
	}
	private void SetRankInfoUI()
	{
		this.SetRankingPointGroup();
	}
	/// <summary>
	/// Numbers the slots from 1 and colours them by their position relative to currMatchCount.
	/// Example: with currMatchCount 2 and needMatchCount 5, slots 0 and 1 get the fixed green, slot
	/// 2 gets Color_22, and slots 3 and 4 get Color_10. If currMatchCount is at or above
	/// needMatchCount, every slot is green.
	/// </summary>
	private void SetNeedMatchCountGroup(int currMatchCount, int needMatchCount)
	{
		this.go_NeedMatchGroup.SetActive(true);
		UIColor uIColor = null;
		bool reachedCurrent = false;
		for (int i = 0; i < needMatchCount; i++)
		{
			UILabel uILabel = GameObjectUtil.FindChildComponentByName<UILabel>(this.go_NeedMatchCount[i].transform, Module1.kg<string>(1826973069u));
			UISprite uISprite = GameObjectUtil.FindChildComponentByName<UISprite>(this.go_NeedMatchCount[i].transform, Module1.ke<string>(512555015u));
			if (null != uILabel)
			{
				uILabel.text = (i + 1).ToString();
			}
			if (currMatchCount == i)
			{
				reachedCurrent = true;
			}
			if (currMatchCount < i)
			{
				uIColor = CustomColor.Color_10;
			}
			else
			{
				uIColor = CustomColor.Color_22;
				// reachedCurrent becomes true only at the slot equal to currMatchCount, so the
				// green override applies only to slots before it.
				if (!reachedCurrent)
				{
					uIColor = new UIColor(119, 147, 60);
				}
			}
			if (null != uISprite)
			{
				uISprite.color = uIColor;
			}
		}
	}
	private void SetRankingPointGroup()
	{
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(this.currVsInfo.modeType, this.currVsInfo.nowRankPoint);
		if (data == null)
		{
			return;
		}
		this.go_RankingPointGroup.SetActive(true);
		this.CulcProgressbarInfo(data);
		this.SetProgressbarColorInfo(data);
	}
	private void CulcProgressbarInfo(VersusUserGroupPointData data)
	{
		// The pixel width of a child sprite of the progress bar is the scale used to place the
		// markers.
		int width = GameObjectUtil.FindChildComponentByName<UISprite>(this.pb_RankingPoint.transform, Module1.ki<string>(1130180574u)).width;
		int pointRange = data.pointMax - data.pointMin;
		// The fill is the point's position inside the band. Example: pointMin 100, pointMax 200
		// and nowRankPoint 150 give 50 / 100 = 0.5.
		float fillRatio = (float)(this.currVsInfo.nowRankPoint - data.pointMin) / (float)pointRange;
		this.pb_RankingPoint.Set(fillRatio, true);
		int upgradePoint = data.UpgradePoint;
		// Converts the upgrade point into a local x offset. Example: width 300, band 100 to 200
		// and UpgradePoint 180 give 80 * 3 = 240.
		float upgradeX = (upgradePoint - data.pointMin) * (width / (float)pointRange);
		// The marker is hidden when it falls exactly on the left edge or exactly on the right edge
		// of the bar.
		if (upgradeX == 0f || width == upgradeX)
		{
			this.sprite_Upgrade.gameObject.SetActive(false);
		}
		else
		{
			this.sprite_Upgrade.gameObject.SetActive(true);
			this.sprite_Upgrade.transform.localPosition = new Vector3(upgradeX, this.sprite_Degrade.transform.localPosition.y, 0f);
		}
		int degradePoint = data.DegradePoint;
		float degradeX = (degradePoint - data.pointMin) * (width / (float)pointRange);
		// The degrade marker is hidden only when it sits at the left edge; otherwise it is moved
		// along x and keeps its current y.
		if (degradeX == 0f)
		{
			this.sprite_Degrade.gameObject.SetActive(false);
		}
		else
		{
			this.sprite_Degrade.gameObject.SetActive(true);
			this.sprite_Degrade.transform.localPosition = new Vector3(degradeX, this.sprite_Degrade.transform.localPosition.y, 0f);
		}
	}
	private void SetProgressbarColorInfo(VersusUserGroupPointData data)
	{
		string text = string.Empty;
		Color labelColor = default(Color);
		Color pointColor = default(Color);
		// A Challenger balance shows text 912020 and a Demotion balance shows text 912021. Any
		// other balance shows the current point through format 912019, with Color_07 for the label
		// and Color_22 for the point sprite.
		if (this.currVsInfo.GetBalance(true) == Versus.eBalanceType.Challenger)
		{
			text = Utility.GetString(912020);
			labelColor = CustomColor.Color_17;
			pointColor = CustomColor.Color_17;
		}
		else
		{
			if (this.currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion)
			{
				text = Utility.GetString(912021);
				labelColor = new Color(255f, 0f, 0f);
				pointColor = new Color(255f, 0f, 0f);
			}
			else
			{
				text = Utility.GetStringFormat(912019, new object[]
				{
					this.currVsInfo.nowRankPoint
				});
				labelColor = CustomColor.Color_07;
				pointColor = CustomColor.Color_22;
			}
		}
		UIUtil.SetLabel(this.label_RankingPoint, text, labelColor);
		this.sprite_CurrPoint.color = pointColor;
	}
	private void SetMatchPlayTypeUI()
	{
		// Simulation mode shows the inning group; every other mode shows the rule toggles and
		// marks the current rule.
		if (this.currVsInfo.modeType == Versus.eModeType.Simulation)
		{
			this.go_InningTypeGroup.SetActive(true);
		}
		else
		{
			this.go_RuleTypeGroup.SetActive(true);
			this.SetMatchRule();
		}
	}
	private void SetMatchRule()
	{
		Match.GameRule ruleType = this.currVsInfo.setInfo.ruleType;
		// A rule other than Normal or FullCount leaves all four toggles as they are.
		if (ruleType == Match.GameRule.Normal)
		{
			this.toggle_Rule[1].value = true;
		}
		else if (ruleType == Match.GameRule.FullCount)
		{
			this.toggle_Rule[3].value = true;
		}
	}
	public void SetRoster(int roster)
	{
		string rosterName = Module1.kh<string>(852248189u);
		// A roster value of 1 selects the second name; any other value keeps the default.
		if (roster == 1)
		{
			rosterName = Module1.kh<string>(926395515u);
		}
		UIUtil.SetButton(this.button_Roster, true, Utility.GetStringFormat(912017, new object[]
		{
			rosterName
		}), null);
	}
	private void SetNowRankIcon(VersusInfo vsInfo)
	{
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
		if (data != null)
		{
			if (!AppAtlas.Utility.SetGradeEmblemAtlas(this.sprite_ClassIcon, data.classIcon, UnitEnum.IconSize.IconSize_64))
			{
				UIUtil.SetActive(this.sprite_ClassIcon, false);
			}
			UIUtil.SetSprite(this.sprite_ClassMark_S, data.classMark_S, true);
			// The rank label is cleared first, so it stays blank unless the range check below
			// passes.
			UIUtil.SetLabel(this.label_TopRank, string.Empty, null);
			VersusDefineData defineData = VersusDefineTBL.GetData();
			// The rank number is shown only for ranks 1 to 100, and only when the define table
			// returns data.
			if (defineData != null && vsInfo.nowRank <= 100 && 0 < vsInfo.nowRank)
			{
				UIUtil.SetLabel(this.label_TopRank, vsInfo.nowRank, null);
			}
		}
	}
	private void SetPrevButton(bool bPrevResult)
	{
		// Exactly one of the two buttons is enabled and visible: previous result when a valid
		// result exists, match join otherwise.
		UIUtil.SetButton(this.button_MatchJoin, !bPrevResult, Utility.GetString(912011), null);
		UIUtil.SetButton(this.button_PrevResult, bPrevResult, Utility.GetString(912018), null);
		this.button_MatchJoin.gameObject.SetActive(!bPrevResult);
		this.button_PrevResult.gameObject.SetActive(bPrevResult);
	}
	private void SetRosterSelectBox(bool bActive)
	{
		if (this.uiRosterSelectBox != null)
		{
			// The roster value comes from the manager's current VersusInfo for this mode, not from
			// currVsInfo. The callback is assigned with =, so repeated calls replace it instead of
			// stacking handlers.
			VersusInfo versusInfo = Singleton<VersusManager>.Inst.GetVersusInfo(this.currVsInfo.modeType);
			if (versusInfo != null)
			{
				this.uiRosterSelectBox.Init();
				this.uiRosterSelectBox.Apply(versusInfo.playRoster);
				this.uiRosterSelectBox.onSelectRoster = new dgOnSelectRoster(this.OnClick_SelectRoster);
				this.uiRosterSelectBox.SetActive(bActive);
			}
		}
	}
	public void OnClickSoundOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
	}
	public void OnClickSoundChoice()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
	}
	public void OnClick_History()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onHistory != null)
		{
			this.onHistory(this.currVsInfo.playType);
		}
	}
	public void OnClick_RosterBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (null != this.uiRosterSelectBox)
		{
			this.SetRosterSelectBox(true);
		}
	}
	public void OnClick_SelectRoster(int roster)
	{
		if (null != this.uiRosterSelectBox)
		{
			this.uiRosterSelectBox.SetActive(false);
		}
		// Picking the roster already in use only closes the box. A different pick passes the mode
		// type and this item to the owner.
		if (roster != this.currVsInfo.playRoster)
		{
			if (this.onRotserChange != null)
			{
				this.onRotserChange(this.currVsInfo.modeType, this);
			}
		}
	}
	public void OnClick_ModeManage()
	{
		if (this.onModeManage != null)
		{
			this.onModeManage(this.currVsInfo.modeType);
		}
	}
	public void OnClick_MatchJoin()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onMatchJoin != null)
		{
			this.onMatchJoin(this.currVsInfo.modeType);
		}
	}
	public void OnClick_PrevResult()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onPrevResult != null)
		{
			this.onPrevResult(this.currVsInfo.modeType);
		}
	}
	public void OnClick_LineupView()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// Open may return null, and the lineup-change callback is attached only when a box was
		// actually opened.
		VersusLineupViewBoxUI versusLineupViewBoxUI = VersusLineupViewBoxUI.Open(this.currVsInfo.modeType, this.currVsInfo.playRoster);
		if (null != versusLineupViewBoxUI)
		{
			versusLineupViewBoxUI.onChangeLineup = new dgOnUIEvent(this.OnClick_ChangeLineup);
		}
	}
	private void OnClick_ChangeLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// The change is not made directly; it waits for the user to press Ok in the OkCancel box,
		// which calls OnChangeLineup.
		MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnChangeLineup), NotiType.Alert, 912097, 912098, 0, 0, -1L, -1L, -1L);
	}
	private void OnChangeLineup(MsgID id)
	{
		// Cancel does nothing. Ok shows the waiting UI, sets the manager status to Main, and loads
		// TeamManageScene with 1 for roster 1 and 2 for any other roster.
		if (id == MsgID.Ok)
		{
			WaitingUI.Active(true, null);
			VersusManager inst = Singleton<VersusManager>.Inst;
			if (inst != null)
			{
				inst.OnStatus(Versus.eStatus.Main);
				AppScene.Load(SceneType.TeamManageScene, (this.currVsInfo.playRoster != 1) ? 2 : 1, false);
			}
		}
	}
	public void OnClick_ChangeRule_Inn1()
	{
		// UIToggle.current is the toggle that raised the event. Acting only when it turns on means
		// the event from a toggle being switched off sends no rule change.
		if (UIToggle.current.value)
		{
			if (this.onRule != null)
			{
				this.onRule(this.currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning1);
			}
		}
	}
	public void OnClick_ChangeRule_Inn4()
	{
		if (UIToggle.current.value)
		{
			if (this.onRule != null)
			{
				// This handler sends the Normal rule with Versus.eInningType.Inning3.
				this.onRule(this.currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning3);
			}
		}
	}
	public void OnClick_ChangeRule_Inn9()
	{
		if (UIToggle.current.value)
		{
			if (this.onRule != null)
			{
				this.onRule(this.currVsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning9);
			}
		}
	}
	/// <summary>
	/// Full count is sent with Inning9, the same inning type that OnClick_ChangeRule_Inn9 uses.
	/// </summary>
	public void OnClick_ChangeRule_Fullcount()
	{
		if (UIToggle.current.value)
		{
			if (this.onRule != null)
			{
				this.onRule(this.currVsInfo.modeType, Match.GameRule.FullCount, Versus.eInningType.Inning9);
			}
		}
	}
}
