/*
 * A popup that lists team abilities in label_Ability slots and works in two modes. Each static
 * Open overload activates the popup through MainUI.ActiveUI, calls the matching Apply, and closes
 * it at once if there is nothing to list. The roster mode shows the two-button group and keeps the
 * roster and list, so that OnClickOK can reset each listed ability's effect category on that
 * roster to 0 and then report MsgID.Ok through onClickOK. The two-list mode shows the one-button
 * and move-badge groups instead, and its move button closes the popup and goes to the badge info
 * screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/** Unit/TeamAbilityDeckCheckBoxUI.prefab */
public class TeamAbilityDeckCheckBoxUI : UIBase
{
	/// <summary>
	/// Only the roster overload of Open assigns this, and OnClickOK calls it only while a roster is
	/// held.
	/// </summary>
	public Action<MsgID, Roster> onClickOK;			// 확인 버튼 누른 경우 처리

	[SerializeField]
	Unit.StringUIs			stringUIs;
	[SerializeField]
	UILabel					label_Title;
	[SerializeField]
	UILabel					label_Desc;
	[SerializeField]
	UILabel[]				label_Ability;
	[SerializeField]
	UIGrid					uiGrid;

	[SerializeField]
	GameObject						go_TwoButton;		// 두번째 팝업 버튼(닫기, 확인)
	[SerializeField]
	GameObject						go_OneButton;		// 첫번째 팝업 버튼(자동 장착된 뱃지 선택, 닫기)
	[SerializeField]			
	GameObject						go_MoveBadgeButton;	// 첫번째 팝업 버튼(뱃지 이동)

	/// <summary>
	/// The roster and the ability list are set only by the roster overload of Apply, and OnClickOK
	/// reads both.
	/// </summary>
	Roster							roster;
	List<TeamAbilityData>			lstAbilityData = new List<TeamAbilityData>();

/// <summary>
/// Methods
/// </summary>
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init ()
	{
		base.Init();
		Unit.StringUIs.SetLabel(stringUIs, 0, 940262);	// 롤 정보 최적화
		Unit.StringUIs.SetLabel(stringUIs, 1, 900081);	// 닫기
		Unit.StringUIs.SetLabel(stringUIs, 2, 900082);	// 확인
		Unit.StringUIs.SetLabel(stringUIs, 3, 900081);	// 닫기
	}

	/// <summary>
	/// 컨트롤
	/// </summary>
	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	/// <summary>
	/// 클리어
	/// </summary>
	public override void Clear ()
	{
		base.Clear();
	}

	/// <summary>
	/// 닫기
	/// </summary>
	public void OnClose ()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}

	/// <summary>
	/// CheckBox 적용
	/// </summary>
	public void Apply (Roster roster, List<TeamAbilityData> lstAbilityData, PlayerBase player)
	{
		this.roster				= roster;

		// All labels are hidden first, so no text from an earlier, longer list stays visible.
		for (int eLoop = 0; eLoop < label_Ability.Length; ++eLoop)
		{
			UIUtil.SetActive(label_Ability[eLoop], false);
		}

		// True shows the close/confirm group and hides the one-button and move-badge groups.
		SetButtonActive(true);

		if (player == null)	{	UIUtil.SetLabel(label_Title, Manage.Utility.GetString(940264));	}
		else				{	UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(940261, player.name));	}

		UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(940263));

		for (int eLoop = 0; eLoop < label_Ability.Length; ++eLoop)
		{
			// List entries beyond the number of labels are not shown, and a null entry leaves its
			// label hidden.
			if (eLoop < lstAbilityData.Count && lstAbilityData[eLoop] != null)
			{
				UIUtil.SetActive(label_Ability[eLoop], true);
				UIUtil.SetLabel(label_Ability[eLoop], Manage.Utility.GetString(lstAbilityData[eLoop].name));
			}
		}
		uiGrid.Reposition();

		// The list is kept whole, so OnClickOK applies every entry, including any that had no
		// label.
		this.lstAbilityData		= lstAbilityData;
	}

	/// <summary>
	/// CheckBox 적용
	/// </summary>
	public void Apply (List<TeamAbilityData> lstAbilityRosterAData, List<TeamAbilityData> lstAbilityRosterBData)
	{
		SetButtonActive(false);

		// One counter runs across both loops. A entries fill labels first and B entries follow
		// until the labels run out. For example, with 5 labels, 3 A entries and 4 B entries, A
		// fills labels 0–2, B fills 3–4, and the last two B entries are dropped.
		int						nAbilityDataCount	= 0;

		for (int eLoop = 0; eLoop < label_Ability.Length; ++eLoop)
		{
			UIUtil.SetActive(label_Ability[eLoop], false);
		}

		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(940265));
		UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(940266));

		for (int eLoopA = 0; eLoopA < lstAbilityRosterAData.Count && nAbilityDataCount < label_Ability.Length; ++eLoopA)
		{
			// NGUI color tags: "[-]" ends the color of the prefix, and the next tag colors the
			// ability name with AppColor.CHECKBOX_ABILITY.
			string					strName	= Manage.Utility.GetString(925003) + "[-][" + AppColor.CHECKBOX_ABILITY + "]" + Manage.Utility.GetString(lstAbilityRosterAData[eLoopA].name);
			UIUtil.SetActive(label_Ability[nAbilityDataCount], true);
			UIUtil.SetLabel(label_Ability[nAbilityDataCount], strName);
			++nAbilityDataCount;
		}

		for (int eLoopB = 0; eLoopB < lstAbilityRosterBData.Count && nAbilityDataCount < label_Ability.Length; ++eLoopB)
		{
			string					strName	= Manage.Utility.GetString(925004) + "[-][" + AppColor.CHECKBOX_ABILITY + "]" + Manage.Utility.GetString(lstAbilityRosterBData[eLoopB].name);

			UIUtil.SetActive(label_Ability[nAbilityDataCount], true);
			UIUtil.SetLabel(label_Ability[nAbilityDataCount], strName);

			++nAbilityDataCount;
		}
		uiGrid.Reposition();
	}

	/// <summary>
	/// SetButtonActive
	/// </summary>
	void SetButtonActive (bool bActive)
	{
		// True shows the two-button group. False shows both the one-button and the move-badge
		// groups.
		UIUtil.SetActive(go_TwoButton, bActive);
		UIUtil.SetActive(go_OneButton, !bActive);
		UIUtil.SetActive(go_MoveBadgeButton, !bActive);
	}

	/// <summary>
	/// 이동 처리
	/// </summary>
	public void OnClickMove ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// The popup closes before the move, so the move to the badge screen does not happen while
		// the popup is still open.
		OnClose();
		AppMove.Action(UI.BadgeInfoUI);
	}

	/// <summary>
	/// On Click OK
	/// </summary>
	public void OnClickOK ()
	{
		// Without a roster the popup only closes; no ability is changed and no callback runs.
		if (roster != null)
		{
			foreach (TeamAbilityData eLoopData in lstAbilityData)
			{
				// Each listed ability's effect category is reset to 0 before the caller is told,
				// so the callback sees the updated roster.
				roster.ApplyTeamAbility(eLoopData.effCategory, 0);
			}

			if (onClickOK != null)
			{
				onClickOK(MsgID.Ok, roster);
			}
		}
		OnClose();
	}

/// <summary>
/// Public static method
/// </summary>
	/// <summary>
	/// CheckBox 열기
	/// </summary>
	public static void Open (Roster roster, Action<MsgID, Roster> onClickOK, List<TeamAbilityData> lstAbilityData, PlayerBase player)
	{
		TeamAbilityDeckCheckBoxUI	ui	= MainUI.ActiveUI<TeamAbilityDeckCheckBoxUI>(UI.TeamAbilityDeckCheckBoxUI
			, new UIResc("Unit/TeamAbilityDeckCheckBoxUI"), true, false);

		// If the popup could not be activated, nothing is applied and the method returns.
		if (ui != null)
		{
			ui.onClickOK	= onClickOK;
			ui.Apply(roster, lstAbilityData, player);
		}
		else
		{
			return;
		}

		// An empty list is still applied but the popup is closed at once. The list must not be
		// null, because Apply and this check both read its Count.
		if (lstAbilityData.Count <= 0)
		{
			ui.OnClose();
		}
	}

	/// <summary>
	/// CheckBox 열기
	/// </summary>
	public static void Open (List<TeamAbilityData> lstAbilityRosterAData, List<TeamAbilityData> lstAbilityRosterBData)
	{
		TeamAbilityDeckCheckBoxUI	ui	= MainUI.ActiveUI<TeamAbilityDeckCheckBoxUI>(UI.TeamAbilityDeckCheckBoxUI
			, new UIResc("Unit/TeamAbilityDeckCheckBoxUI"), true, false);

		if (ui != null)
		{
			ui.Apply(lstAbilityRosterAData, lstAbilityRosterBData);
		}
		else
		{
			return;
		}

		// The popup closes at once when both lists are empty, and neither list may be null.
		if ((lstAbilityRosterAData.Count + lstAbilityRosterBData.Count) <= 0)
		{
			ui.OnClose();
		}
	}
}
