/*
 * Runs the club war box window, which shows one of three content panels chosen by tab. Open
 * activates the instance through MainUI and fills it, while Refresh and Close find the same
 * registered instance by its UI key. Init connects the child panels' callbacks to this class, so
 * page, tab and step clicks from the children come back here and become RefreshInfoUI or
 * OnChangeTab calls. Apply sets the title from the club war's open state, fills the base info from
 * ClubManager's war data, and then shows the club rank tab at page 1.
 */
using System;
using UnityEngine;


public class ClubWarBoxUI : UIBase
{

	/// <summary>
	/// These values are the int tab index that OnChangeTab casts and passes on to
	/// uiBaseInfo.SetToggle; None matches no panel, so all content stays hidden.
	/// </summary>
	public enum Type
	{
		None = 0,
		ClubRank = 1,
		ContributionRank = 2,
		RewardInfo = 3
	}

	[UnityEngine.SerializeField]
	private ClubBigBoxBaseFrameUI uiFrame;
	[UnityEngine.SerializeField]
	private ClubWarBaseInfoUI uiBaseInfo;
	[UnityEngine.SerializeField]
	private ClubWarClubRankInfoUI uiClubRankInfo;
	[UnityEngine.SerializeField]
	private ClubWarContributionInfoUI uiContributionInfo;
	[UnityEngine.SerializeField]
	private ClubWarRewardInfoUI uiRewardInfoUI;


	public static ClubWarBoxUI Open()
	{
		// The Unity object test skips Apply when no instance came back, so the caller gets that
		// null result with nothing filled.
		ClubWarBoxUI ui = MainUI.ActiveUI<ClubWarBoxUI>(UI.ClubWarBoxUI, new UIResc("Prefabs/UI/Club/ClubWarBoxUI"), true, false);

		if (ui)
		{
			ui.Apply();
		}

		return ui;
	}

	public static void Refresh(int page)
	{
		// When the box is not registered or has been destroyed, this does nothing, so callers may
		// refresh without checking whether the box is open.
		ClubWarBoxUI ui = MainUI.GetUI<ClubWarBoxUI>(UI.ClubWarBoxUI);

		if (ui)
		{
			ui.RefreshInfoUI(page);
		}
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubWarBoxUI>(UI.ClubWarBoxUI);
	}


	private ClubManager clubMgr	{ get { return Singleton<ClubManager>.Inst; } }


	/// <summary>
	/// The child callbacks are connected only here, so clicks in a child reach this box only after
	/// Init has run; each child is optional and skipped when unassigned.
	/// </summary>
	public override void Init()
	{
		base.Init();

		if (uiBaseInfo != null)
		{
			uiBaseInfo.Init();
			uiBaseInfo.onClickTap = OnChangeTab;
		}

		if (uiClubRankInfo != null)
		{
			uiClubRankInfo.Init();
			uiClubRankInfo.onClickPrev = OnClick_PrevPage;
			uiClubRankInfo.onClickNext = OnClick_NextPage;
			uiClubRankInfo.onClickNextStep = OnClick_NextStep;
		}

		if (uiContributionInfo != null)
		{
			uiContributionInfo.Init();
			uiContributionInfo.onClickPrevResult = OnClick_PrevResult;
			uiContributionInfo.onClickCloseResult = OnClick_CloseResult;
		}

		if (uiRewardInfoUI != null)
		{
			uiRewardInfoUI.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}


	#region form methods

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

	public void Apply()
	{
		SetBoxFrame();

		if (uiBaseInfo != null)
		{
			uiBaseInfo.Apply(clubMgr.clubWarInfo.warBaseInfo);
		}

		OnChangeTab((int)Type.ClubRank);
	}

	/// <summary>
	/// Both panels are re-applied whichever tab is visible, but neither is activated here, so a
	/// hidden panel stays hidden with fresh data.
	/// </summary>
	public void RefreshInfoUI(int page)
	{
		if (uiClubRankInfo != null)
		{
			uiClubRankInfo.Apply(page);
		}
		if (uiContributionInfo != null)
		{
			uiContributionInfo.Apply();
		}
	}


	private void SetBoxFrame()
	{
		if (uiFrame != null)
		{
			// The title is read only here, so after isOpenedClubWar changes it updates only when
			// Apply runs again.
			uiFrame.SetTitle(clubMgr.clubWarInfo.isOpenedClubWar ? SystemMessageType.ClubWarBoxUI_OpenState : SystemMessageType.ClubWarBoxUI_CloseState);
		}
	}

	#endregion form methods
	
	
	#region event methods

	private void OnChangeTab(int tab)
	{
		// The cast does not check the range: with an int outside 1–3, all three panels stay
		// hidden, yet the same value still goes to SetToggle.
		Type type = (Type)tab;

		// 모든 컨텐츠 UI 비활성
		UIUtil.SetActive(uiClubRankInfo, false);
		UIUtil.SetActive(uiContributionInfo, false);
		UIUtil.SetActive(uiRewardInfoUI, false);

		if (type == Type.ClubRank)
		{
			UIUtil.SetActive(uiClubRankInfo, true);

			if (uiClubRankInfo != null)
			{
				// Switching to this tab always starts again at page 1, whatever page was shown
				// before.
				uiClubRankInfo.Apply(1);
			}
		}
		else if (type == Type.ContributionRank)
		{
			UIUtil.SetActive(uiContributionInfo, true);

			if (uiContributionInfo != null)
			{
				uiContributionInfo.Apply();
			}
		}
		else if (type == Type.RewardInfo)
		{
			UIUtil.SetActive(uiRewardInfoUI, true);

			if (uiRewardInfoUI != null)
			{
				uiRewardInfoUI.Apply();
			}
		}


		if (uiBaseInfo != null)
		{
			uiBaseInfo.SetToggle(tab);
		}
	}

	public void OnSelect()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}


	/// <summary>
	/// Page 1 is the floor: a click at page 1 does nothing, while a click at page 3 refreshes with
	/// page 2.
	/// </summary>
	private void OnClick_PrevPage(int page)
	{
		if (page != 1)
		{
			page--;
			RefreshInfoUI(page);
		}
	}

	private void OnClick_NextPage(int page)
	{
		// There is no upper bound here: page 5 becomes page 6 whatever the page count is.
		page++;
		RefreshInfoUI(page);
	}

	private void OnClick_NextStep()
	{
		OnChangeTab((int)Type.ContributionRank);
	}

	private void OnClick_PrevResult()
	{
		OnChangeTab((int)Type.ClubRank);
	}

	private void OnClick_CloseResult()
	{
		// This hides the box through MainUI's InactiveUI by its UI key instead of the local
		// SetActive used by OnClose.
		Close();
	}
	
	#endregion event methods
}
