using UnityEngine;

/// <summary>
/// One name of the auction's name search suggestions; a tap hands the full name back.
/// </summary>
public class AuctionPlayerSearchItemUI : UIBase
{
	[SerializeField] UILabel label_Name;

	public System.Action<string> onClickPlayer;

	string fullName = string.Empty;

	public void Apply(string fullName)
	{
		this.fullName = fullName;
		UIUtil.SetLabel(label_Name, fullName);
	}

	public void OnClickPlayer()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickPlayer != null)
			onClickPlayer(fullName);
	}
}
