/*
 * Hosts the three panels of the homerun main page in slots indexed by the UI enum, with Max as the
 * slot count. Init loads each panel prefab once and then hides them all. RefreshMainPage hides
 * everything again, re-activates each panel and fills it from the scene's manager. The button
 * handlers forward to delegates the scene assigns, except the charge button, which opens the shop
 * directly.
 */
using UnityEngine;

public class HomerunMainSceneUI : UIManager
{
	public enum UI
	{
		TopInfo,
		RankInfo,
		UserInfo,

		Max,
	}

	[SerializeField]
	UILabel			label_SelectPlayerBtn;
	[SerializeField]
	UILabel			label_Desc;   //홈런레이스 공통 설명 문구

	HomerunTopInfoUI			uiBaseInfo;
	HomerunRankInfoUI			uiRankInfo;
	HomerunUserInfoUI			uiUserInfo;

	public dgOnUIEvent onClickRankRewardInfo;
	public dgOnUIEvent onClickSelectPlayer;
	
	public override void Init()
	{
		// The slots must exist before base.Init and the Active calls, which index them by enum
		// value.
		NewBases((int)UI.Max);

		base.Init();

		// base Info,
		uiBaseInfo = Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B1Info"), null, true);

		// rank Info,
		uiRankInfo = Active<HomerunRankInfoUI>((int)UI.RankInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B2Rank"), null, true);

		// user Info
		uiUserInfo = Active<HomerunUserInfoUI>((int)UI.UserInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B3DataTotal"), null, true);

		SetActiveAll(false);

		UIUtil.SetLabel(label_SelectPlayerBtn, 914009);
		UIUtil.SetLabel(label_Desc, 914010);
    }
	public override void Clear()
	{
        base.Clear();
	}

	public void RefreshMainPage(HomerunMainScene scene)
	{
		// Everything is hidden first so that only the panels re-activated below are visible. Each
		// panel is null-checked before it is filled.
		SetActiveAll(false);
		{
			uiBaseInfo = Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B1Info"), null, false, true);
			if (uiBaseInfo != null)
			{
				uiBaseInfo.ApplyBaseInfo(scene.homerunMgr);
			}

			uiRankInfo = Active<HomerunRankInfoUI>((int)UI.RankInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B2Rank"), null, false, true);
			if (uiRankInfo != null)
			{
				uiRankInfo.ApplyRankInfo(scene.homerunMgr);
			}
			
			uiUserInfo = Active<HomerunUserInfoUI>((int)UI.UserInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B3DataTotal"), null, false, true);
			if (uiUserInfo != null)
			{
				uiUserInfo.ApplyUserInfo(scene.homerunMgr);
			}
		}
	}

	public void UpdateDateInfo()
	{
		// This runs on every tick from the scene's Execute. It fetches the panel through Active
		// each time instead of using the uiBaseInfo field.
		var dateInfo = Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B1Info"), null, false, true);
		if(dateInfo != null)
		{
			dateInfo.ApplyDateInfo();
		}
	}
	
	public void UpdateTicketInfo()
	{
		var uiInfo = Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("02_PART/HomeRun_Detail/UI/P_HomeRun_B1Info"), null, false, true);
		if (uiInfo != null)
		{
			uiInfo.ApplyTicketInfo();
		}
	}

	//===============================================================
	//	UI Action Methods.
	//===============================================================

	public void OnClickChargeTicket()
	{
		// Sound:
		AppSound.PlayUISound(UIEffectSound.Ok);

        ShopPopUp.Open(ShopCategory.PRE_EVENT_TICKET);
	}
	public void OnClickRankRewardInfo()
	{
		// The delegates stay null until the scene's Enter assigns them, so a press before that
		// does nothing.
		if (onClickRankRewardInfo != null)
			onClickRankRewardInfo();
	}
	public void OnClickSelectPlayer()
	{
		if (onClickSelectPlayer != null)
			onClickSelectPlayer();
	}
}
