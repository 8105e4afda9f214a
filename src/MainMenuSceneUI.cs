/*
 * Drives the main menu screen: each button handler forwards a BTN value, plus an optional payload,
 * to one externally assigned callback, while the rest of the code fills the screen with localized
 * labels, currency, team identity, club state and club-war state. SetMyTeamInfo reads the team
 * tables, refreshes the money labels and then checks the stored team power for rosters 1 and 2,
 * sending updated power to the server when the stored value is zero or out of date. Update asks
 * the child notice panel to rebuild its notice list on every frame. Init hides the Google and
 * achievement buttons on iPhone before it calls SetClubBuffOpenState, which places the club buff
 * button according to whether those buttons are visible.
 */
using System;
using Manage;
using UnityEngine;

public class MainMenuSceneUI : UIBase
{
	public enum SYVIZO_MENU_TYPE
	{
		Scout,
		Mission,
		Inventory,
		Shop,
		Club,
		PlayMode,
		TeamManagement,
		MAX
	}

	public enum BTN
	{
		Notice,
		EventPopup,
		AttendanceCheck,
		SpecialShop,
		Exchange,
		Inventory,
		Mail,
		PlayMode,
		Legend,
		Scout,
		Shop,
		TeamManagement,
		Google,
		Achievement,
		Club,
		Friend,
		Capsule,
		Mission,
		StarShop,
		MileageShop,
		Banner,
		Roulette,
		NewUser,
		Montyly,
		PremiumService,
		ChainShop,
		MissionPackage
	}

	/// <summary>
	/// Every button handler calls this directly, with no null check, so it has to be set before any
	/// button can be pressed; the payload is null for every button except Banner.
	/// </summary>
	public Action<BTN, object> onClickAction;

	[SerializeField]
	private Unit.SceneUnitUI uiSceneUnit;

	/// <summary>
	/// Init assigns fixed string IDs to entries 0 to 18; if the array holds fewer than 19 labels,
	/// none of them is set.
	/// </summary>
	public UILabel[] label;

	public UILabel label_Gold;

	public UILabel label_Cash;

	public UILabel label_Mileage;

	public UILabel label_RosterPrice;

	public UILabel label_RosterInfo;

	public UITexture texture_TeamLogo;

	public UILabel label_TeamName;

	public UISprite sprite_TeamColor;

	public UISprite sprite_UserNation;

	public UILabel label_UserName;

	public MainShopNoticeUI uiNotice;

	public Unit.TeamPowerUnitUI uiTeamPower;

	public UISprite sprite_ClubIcon;

	public GameObject go_Google;

	public GameObject go_Achievement;

	public GameObject go_ClubWarIcon;

	public UIButton button_Capsule;

	public UIButton button_ClubBuff;

	/// <summary>
	/// Flipped by OpenAchievementBtn on each call: true plays the achievement tweens forward and
	/// false plays them back.
	/// </summary>
	private bool achievementPlay;

	public override void Init()
	{
		base.Init();
		// This has to run before SetClubBuffOpenState at the end of Init, because that method
		// reads go_Google.activeSelf to decide where to place the club buff button.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (go_Google != null)
			{
				go_Google.SetActive(false);
			}
			if (go_Achievement != null)
			{
				go_Achievement.SetActive(false);
			}
		}
		if (uiSceneUnit != null)
		{
			uiSceneUnit.Apply();
		}
		// All 19 assignments happen together or not at all, so a short inspector array never
		// causes an index error.
		if (label.Length >= 19)
		{
		UIUtil.SetLabel(label[0], 900910);
		UIUtil.SetLabel(label[1], 900923);
		UIUtil.SetLabel(label[2], 900911);
		UIUtil.SetLabel(label[3], 900906);
		UIUtil.SetLabel(label[4], 900904);
		UIUtil.SetLabel(label[5], 900900);
		UIUtil.SetLabel(label[6], 900901);
		UIUtil.SetLabel(label[7], 900944);
		UIUtil.SetLabel(label[8], 900902);
		UIUtil.SetLabel(label[9], 900907);
		UIUtil.SetLabel(label[10], 900905);
		UIUtil.SetLabel(label[11], 970107);
		UIUtil.SetLabel(label[12], 900914);
		UIUtil.SetLabel(label[13], 900940);
		UIUtil.SetLabel(label[14], 900909);
		UIUtil.SetLabel(label[15], 900912);
		UIUtil.SetLabel(label[16], 900903);
		UIUtil.SetLabel(label[17], 901071);
		UIUtil.SetLabel(label[18], 901072);
		}
		UIUtil.SetLabel(label_RosterInfo, 901073);
		SetClubBuffOpenState();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Runs every frame, so the notice list is rebuilt from GoodsManager on each frame; the panel's
	/// current index survives because ApplyNotice resets it only when it falls out of range.
	/// </summary>
	private void Update()
	{
		RefreshNotice();
	}

	public void OnPlayMode()
	{
		onClickAction(BTN.PlayMode, null);
	}

	public void OnScout()
	{
		onClickAction(BTN.Scout, null);
	}

	public void OnMission()
	{
		onClickAction(BTN.Mission, null);
	}

	public void OnTeamManageMent()
	{
		onClickAction(BTN.TeamManagement, null);
	}

	public void OnInventory()
	{
		onClickAction(BTN.Inventory, null);
	}

	public void OnShop()
	{
		onClickAction(BTN.Shop, null);
	}

	public void OnStarShop()
	{
		onClickAction(BTN.StarShop, null);
	}

	public void OnMileageShop()
	{
		onClickAction(BTN.MileageShop, null);
	}

	public void OnMail()
	{
		onClickAction(BTN.Mail, null);
	}

	public void OnFriend()
	{
		onClickAction(BTN.Friend, null);
	}

	public void OnNotice()
	{
		onClickAction(BTN.Notice, null);
	}

	public void OnAttendanceCheck()
	{
		onClickAction(BTN.AttendanceCheck, null);
	}

	public void OnGoogle()
	{
		onClickAction(BTN.Google, null);
	}

	public void OnAchievement()
	{
		onClickAction(BTN.Achievement, null);
	}

	public void OnBanner(CommonMainBannerData data)
	{
		onClickAction(BTN.Banner, data);
	}

	public void OnRoulette()
	{
		onClickAction(BTN.Roulette, null);
	}

	public void OnCapsule()
	{
		onClickAction(BTN.Capsule, null);
	}

	public void OnNewUser()
	{
		onClickAction(BTN.NewUser, null);
	}

	public void OnMonthly()
	{
		onClickAction(BTN.Montyly, null);
	}

	public void OnPremiumService()
	{
		onClickAction(BTN.PremiumService, null);
	}

	public void OnChainShop()
	{
		onClickAction(BTN.ChainShop, null);
	}

	public void OnEvent()
	{
		onClickAction(BTN.EventPopup, null);
	}

	public void OnClub()
	{
		onClickAction(BTN.Club, null);
	}

	public void OnMissionPackage()
	{
		onClickAction(BTN.MissionPackage, null);
	}

	public void OnLegend()
	{
		onClickAction(BTN.Legend, null);
	}

	public void OnExchange()
	{
		onClickAction(BTN.Exchange, null);
	}

	public void OnSpecialShop()
	{
		onClickAction(BTN.SpecialShop, null);
	}

	/// <summary>
	/// Each call inverts achievementPlay and plays the position tween on go_Achievement and the
	/// first TweenAlpha under it in that direction, so successive calls alternate between open and
	/// close; a missing tween is skipped.
	/// </summary>
	public void OpenAchievementBtn()
	{
		achievementPlay = !achievementPlay;
		TweenPosition tweenPosition = go_Achievement.GetComponent<TweenPosition>();
		if (tweenPosition != null)
		{
			tweenPosition.Play(achievementPlay);
		}
		TweenAlpha tweenAlpha = GameObjectUtil.FindChildInComponent<TweenAlpha>(go_Achievement.transform);
		if (tweenAlpha != null)
		{
			tweenAlpha.Play(achievementPlay);
		}
	}

	/// <summary>
	/// Does nothing if TeamGroupTBL has no entry for TeamNo; if the group exists but TeamListTBL
	/// has no entry for TeamID, the money and roster price are still shown, but the name, logo,
	/// colour, nation and team power are not.
	/// </summary>
	public void SetMyTeamInfo(UserBase userBase)
	{
		int rosterPrice = Roster.defRosterNo;
		TeamGroupData data = TeamGroupTBL.GetData(userBase.TeamNo);
		if (data != null)
		{
			// Money comes from the singleton UserBase through the parameterless overload, not from
			// the userBase passed in.
			RefreshMoneyInfo();
			UIUtil.SetLabel(label_RosterPrice, Utility.GetMoneyText(Utility.GetRosterPrice(rosterPrice)));
			TeamListData data2 = TeamListTBL.GetData(userBase.TeamID);
			if (data2 != null)
			{
				UIUtil.SetLabel(label_TeamName, data.teamNameFullNo);
				UIUtil.SetLabel(label_UserName, userBase.TeamName);
				UIUtil.SetTexture(texture_TeamLogo, Utility.GetTeamEmblemTexture(data2.teamLogo_Temp03));
				UIUtil.SetColor(sprite_TeamColor, Utility.GetTeamColor((byte)userBase.TeamNo));
				Utility.SetNationIcon(sprite_UserNation, userBase.nNation);
				SetTeamPowerInfo();
			}
		}
	}

	/// <summary>
	/// Checks rosters 1 and 2 for power changes first, then has the team power widget show the
	/// default roster.
	/// </summary>
	private void SetTeamPowerInfo()
	{
		int roster = Roster.defRosterNo;
		TeamPowerChange(1);
		TeamPowerChange(2);
		if (uiTeamPower != null)
		{
			uiTeamPower.SetTeamPowerInfo(roster, true);
		}
	}

	/// <summary>
	/// Compares the stored power with a freshly computed one. A stored 0 counts as never recorded,
	/// so it is saved and sent without a popup. A different nonzero value (for example, stored 1200
	/// against computed 1250) opens the change box, for roster 1 only, before saving and sending.
	/// Equal values do nothing.
	/// </summary>
	private void TeamPowerChange(int roster)
	{
		if (Utility.IsValidRoster(roster))
		{
			int teamPower = Singleton<TeamPowerManager>.Inst.GetTeamPower(roster);
			int teamPower2 = Utility.GetTeamPower(roster, true);
			int pitcherPower = Utility.GetPitcherPower(roster);
			int batterPower = Utility.GetBatterPower(roster, true);
			if (teamPower == 0)
			{
				// Saves the pitcher and batter parts rather than teamPower2, then sends the power
				// of all rosters in one message.
				Singleton<TeamPowerManager>.Inst.SetTeamPower(roster, pitcherPower, batterPower);
				Net.GProtocol.OnSend_N_TEAM_POWER_UPDATE(Singleton<TeamPowerManager>.Inst.GetTeamPowerAllInfo());
			}
			else if (teamPower != teamPower2)
			{
				if (roster == 1)
				{
					TeamPowerChangeBoxUI.Open(roster, teamPower, teamPower2);
				}
				Singleton<TeamPowerManager>.Inst.SetTeamPower(roster, pitcherPower, batterPower);
				Net.GProtocol.OnSend_N_TEAM_POWER_UPDATE(Singleton<TeamPowerManager>.Inst.GetTeamPowerAllInfo());
			}
		}
	}

	/// <summary>
	/// A null clubUser means the player has no club: the icon gets a fixed sprite name and a width
	/// of 2. Otherwise the icon shows the player's club authority level.
	/// </summary>
	public void SetMyClubInfo(Club.User clubUser)
	{
		if (clubUser == null)
		{
			sprite_ClubIcon.spriteName = KW2.kw("9ޏ\u077fٲ\u062bޅژٻٹۑޗ");
			sprite_ClubIcon.width = 2;
		}
		else if (sprite_ClubIcon != null)
		{
			Club.Utility.SetAuthImage(sprite_ClubIcon, clubUser.authLevel);
		}
	}

	/// <summary>
	/// The buff button is shown only for club members. It is moved by the width of the login icon
	/// under go_Google: left when Google is hidden, and right when both Google and achievement are
	/// visible.
	/// </summary>
	public void SetClubBuffOpenState()
	{
		bool isJoin = Singleton<ClubManager>.Inst.isJoin;
		UIUtil.SetActive(button_ClubBuff, isJoin);
		if (isJoin)
		{
			UISprite component = GameObjectUtil.FindChildComponentByName<UISprite>(go_Google.transform, "login_icon_lnk");
			if (component != null)
			{
				Vector3 localPosition = button_ClubBuff.transform.localPosition;
				if (!go_Google.activeSelf)
				{
					button_ClubBuff.transform.localPosition = new Vector3(localPosition.x - component.width, localPosition.y, localPosition.z);
				}
				else if (go_Achievement.activeSelf)
				{
					button_ClubBuff.transform.localPosition = new Vector3(localPosition.x + component.width, localPosition.y, localPosition.z);
				}
			}
		}
	}

	public void RefreshMoneyInfo()
	{
		RefreshMoneyInfo(Singleton<UserBase>.Inst);
	}

	public void RefreshMoneyInfo(UserBase userBase)
	{
		// The Gold label shows the eGM_POINT balance; Cash and Mileage map to their matching
		// currency types.
		UIUtil.SetLabel(label_Gold, Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_POINT)));
		UIUtil.SetLabel(label_Cash, Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_CASH)));
		UIUtil.SetLabel(label_Mileage, Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE)));
	}

	public void RefreshNotice()
	{
		uiNotice.ApplyNotice();
	}

	/// <summary>
	/// The war icon is shown only when the club war is both opened and entered.
	/// </summary>
	public void RefreshClubWar()
	{
		bool active = false;
		if (Singleton<ClubManager>.Inst.clubWarInfo.isOpenedClubWar && Singleton<ClubManager>.Inst.clubWarInfo.isEnteredClubWar)
		{
			active = true;
		}
		UIUtil.SetActive(go_ClubWarIcon, active);
	}

	/// <summary>
	/// Sends the buff info request and opens the box right away on the Buff tab with the All
	/// filter, without waiting for the reply.
	/// </summary>
	public void OnClickClubBuff()
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_CLUB_BUFF_INFO();
		ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Show);
	}
}
