/// <summary>
/// The purchase box of a mission package; it closes once the package is bought.
/// </summary>
public class MissionPackagePurchaseBoxUI : UIBase
{
	public static void Close()
	{
		MainUI.InactiveUI<MissionPackagePurchaseBoxUI>(UI.MissionPackagePurchaseBoxUI);
	}
}
