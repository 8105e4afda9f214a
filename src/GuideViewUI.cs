/// <summary>
/// The guide popup: opened over the main menu on a user's first visit of a scene, and told by the
/// season screens which season guide page is current (-1: none, the season was reset).
/// </summary>
public class GuideViewUI : UIBase
{
	public static int seasonKey = -1;

	public static GuideViewUI Open()
	{
		return MainUI.ActiveUI<GuideViewUI>(UI.GuideView, new UIResc("GuideViewUI"), true, false);
	}

	public static void SetSeasonKey(int key)
	{
		seasonKey = key;
	}
}
