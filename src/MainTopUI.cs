using UnityEngine;
using Unit.UnitSub;

/// <summary>
/// The top bar over the scenes: the way back (with the name of where it leads), the scene's
/// title, the player's money and recruit tickets, and the guide button. It lives across scenes;
/// each scene shows or hides it with Active.
/// </summary>
public class MainTopUI : UIBase
{
	[SerializeField] UILabel label_BackTitle;
	[SerializeField] UILabel label_Title;
	[SerializeField] UILabel label_Cash;
	[SerializeField] UILabel label_Point;
	[SerializeField] UILabel label_Mileage;
	[SerializeField] UILabel label_RecruitTicket;
	[SerializeField] GameObject go_TopRightGroup;
	[SerializeField] GameObject go_GuideButton;

	System.Action onBack;

	public int guideID { get; private set; }

	static MainTopUI main
	{
		get { return MainUI.GetUI<MainTopUI>(UI.MainTopUI); }
	}

	/// <summary>
	/// Shows the bar with its titles; onBack runs on its back button (the app's back when null);
	/// guideID is the guide its guide button opens (-1: none).
	/// </summary>
	public static MainTopUI Active(bool active, string backTitle = "", string title = "", System.Action onBack = null, int guideID = -1)
	{
		if (active == false)
		{
			MainUI.InactiveUI<MainTopUI>(UI.MainTopUI);
			return main;
		}

		MainTopUI ui = MainUI.ActiveUI<MainTopUI>(UI.MainTopUI, new UIResc("MainTopUI"), true, true);
		if (ui == null)
			return null;
		ui.onBack = onBack;
		ui.guideID = guideID;
		ui.SetTitle(backTitle, title);
		ui.ApplyMoney();
		return ui;
	}

	public static void RefreshTitle(string backTitle, string title)
	{
		if (main != null)
			main.SetTitle(backTitle, title);
	}

	/// <summary>
	/// The money changed: the bar shows it, and so does the lobby, which hides the bar for its own labels.
	/// </summary>
	public static void RefreshMyMoney()
	{
		if (main != null)
			main.ApplyMoney();
		MainMenuScene lobby = AppScene.scene as MainMenuScene;
		if (lobby != null)
			lobby.Adjust_MoneyInfo();
	}

	public static void RefreshRecruitTicket()
	{
		if (main != null)
			main.ApplyMoney();
	}

	public static void SetTopRightGroup(bool active)
	{
		if (main != null)
			UIUtil.SetActive(main.go_TopRightGroup, active);
	}

	public static void SetGuideButton(bool active)
	{
		if (main != null)
			UIUtil.SetActive(main.go_GuideButton, active);
	}

	public void OnClickBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		if (onBack != null)
			onBack();
		else
			AppMaster.OnBack();
	}

	void SetTitle(string backTitle, string title)
	{
		UIUtil.SetLabel(label_BackTitle, backTitle);
		UIUtil.SetLabel(label_Title, title);
	}

	void ApplyMoney()
	{
		UserBase user = Singleton<UserBase>.Inst;
		UIUtil.SetLabel(label_Cash, user.GetMoney(E_GAME_MONEY.eGM_CASH).ToString("N0"));
		UIUtil.SetLabel(label_Point, user.GetMoney(E_GAME_MONEY.eGM_POINT).ToString("N0"));
		UIUtil.SetLabel(label_Mileage, user.GetMoney(E_GAME_MONEY.eGM_MILEAGE).ToString("N0"));
	}
}
