using UnityEngine;

/// <summary>
/// The lobby: the user's team, money and club, and a button for each scene and box of the game.
/// A tutorial started from the options runs from here.
/// </summary>
public class MainMenuScene : MonoBehaviour, IScene
{
	public MainMenuSceneUI sceneUI { get; private set; }
	public MainMenuSceneProtocol sceneProtocol { get; private set; }

	void Start()
	{
		AppScene.Push(this);

		sceneUI = MainUI.ActiveUI<MainMenuSceneUI>(UI.MainMenuScene, new UIResc("UI/Scene_MainMenu/prefab/MainMenuSceneUI"));
		sceneUI.onClickAction = OnClickAction;

		sceneProtocol = new MainMenuSceneProtocol();
		sceneProtocol.Initialize(this);

		MainTopUI.Active(false);
		MainBottomUI.Active(MainBottomUI.Type.Default);

		Adjust_UserProperty();
		sceneUI.SetMyClubInfo(Singleton<ClubManager>.Inst.isJoin ? Singleton<ClubManager>.Inst.myMemberInfo : null);

		// The in-game tutorial (its match set up by TutorialLoader) is played in GamePlayScene;
		// the others run their steps over the lobby.
		if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.InGame)
		{
			AppScene.Load(SceneType.GamePlayScene);
			return;
		}
		if (Singleton<TutorialManager>.Inst.IsTutorial())
			TutorialUI.Open(this, false);

		sceneProtocol.OnSend_R_HOTTIME_INFO();
		Net.GProtocol.OnSend_R_ATTENDANCE_INFO();
	}

	void Update()
	{
		// A new team's first daily check box is gone (its OnDestroy asks for it, as when the lobby
		// was left) or closed (a closed box is only hidden, so in the lobby it is gone once it is
		// no longer shown): the lobby offers the tutorial once.
		TutorialManager tutorial = Singleton<TutorialManager>.Inst;
		if (tutorial.bCreate && MainUI.GetUI<DailyCheckBoxUI>(UI.DailyCheckBox) != null && MainUI.IsActiveUI(UI.DailyCheckBox) == false)
			tutorial.bForceTutorialTry = true;
		if (tutorial.bForceTutorialTry)
		{
			tutorial.bForceTutorialTry = false;
			tutorial.OnTutorialTry();
		}
	}

	void OnDestroy()
	{
		if (sceneProtocol != null)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (sceneUI != null)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	public bool OnBack()
	{
		if (sceneUI == null)
			return false;
		return sceneUI.Shuts();
	}

	public bool OnMove(int subScene)
	{
		return true;
	}

	public void Adjust_UserProperty()
	{
		if (sceneUI != null)
			sceneUI.SetMyTeamInfo(Singleton<UserBase>.Inst);
	}

	public void Adjust_MoneyInfo()
	{
		if (sceneUI != null)
			sceneUI.RefreshMoneyInfo();
	}

	/// <summary> Each button opens the scene (and sub-scene) or the box it names. </summary>
	void OnClickAction(MainMenuSceneUI.BTN btn, object param)
	{
		switch (btn)
		{
		case MainMenuSceneUI.BTN.Notice:			hive.Promotion.showPromotion(hive.PromotionType.NOTICE, true, HiveManager.onPromotionViewCB); break;
		case MainMenuSceneUI.BTN.EventPopup:		hive.Promotion.showPromotion(hive.PromotionType.NEWS, true, HiveManager.onPromotionViewCB); break;
		case MainMenuSceneUI.BTN.AttendanceCheck:	DailyCheckBox.Open(DailyCheckBoxTapType.DailyCheck); break;
		case MainMenuSceneUI.BTN.NewUser:			DailyCheckBox.Open(DailyCheckBoxTapType.NewDailyCheck); break;
		case MainMenuSceneUI.BTN.SpecialShop:		SpecialItemBoxUI.Open(); break;
		case MainMenuSceneUI.BTN.Mail:				AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Mail); break;
		case MainMenuSceneUI.BTN.Inventory:			AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Inventory); break;
		case MainMenuSceneUI.BTN.Exchange:			AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Exchange); break;
		case MainMenuSceneUI.BTN.PlayMode:			AppScene.Load(SceneType.GameModeScene); break;
		case MainMenuSceneUI.BTN.Legend:			AppScene.Load(SceneType.LegendScene); break;
		case MainMenuSceneUI.BTN.Scout:				AppScene.Load(SceneType.PlayerRecruitScene); break;
		case MainMenuSceneUI.BTN.TeamManagement:	AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Lobby); break;
		case MainMenuSceneUI.BTN.Mission:			AppScene.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Mission); break;
		case MainMenuSceneUI.BTN.Achievement:		AppScene.Load(SceneType.MissionScene, (int)MissionSubScene.Type.Achievement); break;
		case MainMenuSceneUI.BTN.Club:				AppScene.Load(SceneType.ClubScene); break;
		case MainMenuSceneUI.BTN.Friend:			AppScene.Load(SceneType.FriendScene); break;
		case MainMenuSceneUI.BTN.Capsule:			AppScene.Load(SceneType.CapsuleScene); break;
		case MainMenuSceneUI.BTN.Roulette:			AppScene.Load(SceneType.RouletteScene); break;
		case MainMenuSceneUI.BTN.Google:			Singleton<Garlania.Social.Social>.Inst.Authenticate(isSuccess => Debug.Log("Google Play sign-in: " + isSuccess)); break;
		case MainMenuSceneUI.BTN.Shop:				ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.RECRUIT); break;
		case MainMenuSceneUI.BTN.Montyly:			ShopPopUp.Open((int)GoodsCategory.Monthly); break;
		case MainMenuSceneUI.BTN.PremiumService:	ShopPopUp.Open((int)GoodsCategory.Special, 1); break;
		case MainMenuSceneUI.BTN.ChainShop:			ShopPopUp.Open((int)GoodsCategory.Chain); break;
		case MainMenuSceneUI.BTN.MissionPackage:	ShopPopUp.Open((int)GoodsCategory.Special); break;
		case MainMenuSceneUI.BTN.StarShop:			ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.GOLD); break;
		case MainMenuSceneUI.BTN.MileageShop:		ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.ETC); break;
		case MainMenuSceneUI.BTN.Banner:
			{
				CommonMainBannerData data = param as CommonMainBannerData;
				if (data == null)
					break;
				if (data.linkCode != 0)
					AppMove.Action(data.linkCode, data.linkSubCode);
				else if (!string.IsNullOrEmpty(data.linkURL))
					Application.OpenURL(data.linkURL);
			}
			break;
		}
	}
}
