using UnityEngine;

/// <summary>
/// The bottom menu bar over the lobby scenes. It lives across scenes; each scene shows it with
/// Active and hides it with InActive. SetBtnLock locks its buttons (while a step must not be left).
/// </summary>
public class MainBottomUI : UIBase
{
	public enum Type
	{
		Default,
	}

	[SerializeField] UIButton[] buttons;
	[SerializeField] BannerSpacialUI uiSpacialBanner;

	public Type type { get; private set; }
	public System.Action<int> onSelect { get; private set; }
	public int select { get; private set; }
	public bool isLock { get; private set; }

	static MainBottomUI main
	{
		get { return MainUI.GetUI<MainBottomUI>(UI.MainBottomUI); }
	}

	/// <summary>
	/// Shows the bar of the given type; onSelect is kept for the menu picked (null: the menu's own
	/// move); select is the menu shown as current (-1: none).
	/// </summary>
	public static MainBottomUI Active(Type type, System.Action<int> onSelect = null, int select = -1)
	{
		MainBottomUI ui = MainUI.ActiveUI<MainBottomUI>(UI.MainBottomUI, new UIResc("MainBottomUI"), true, true);
		if (ui == null)
			return null;
		ui.type = type;
		ui.onSelect = onSelect;
		ui.select = select;
		return ui;
	}

	public static void InActive()
	{
		MainUI.InactiveUI<MainBottomUI>(UI.MainBottomUI);
	}

	public static void SetBtnLock(bool isLock)
	{
		MainBottomUI ui = main;
		if (ui == null)
			return;
		ui.isLock = isLock;
		if (ui.buttons == null)
			return;
		foreach (UIButton button in ui.buttons)
			UIUtil.SetButtonEnable(button, isLock == false);
	}

	/// <summary>
	/// Shows the special shop banner of data (hides it for null).
	/// </summary>
	public static void ApplySpacialShop(BannerSpacialData data)
	{
		MainBottomUI ui = main;
		if (ui == null || ui.uiSpacialBanner == null)
			return;
		UIUtil.SetActive(ui.uiSpacialBanner, data != null);
		if (data != null)
			ui.uiSpacialBanner.ApplySpacialShop(data);
	}
}
