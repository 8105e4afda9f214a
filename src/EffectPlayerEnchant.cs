using UnityEngine;

/// <summary>
/// Result effect of a player enchant: the card before and after, success or failure. The upgrade
/// screen reads the cards from here to move on to training or to offer a restore after a failure
/// (restorePrice is the card's price before the attempt).
/// </summary>
public class EffectPlayerEnchant : UIBase
{
	public static PlayerBase prevPlayer { get; private set; }

	public static PlayerBase curPlayer { get; private set; }

	public static bool isSuccess { get; private set; }

	public static long restorePrice
	{
		get { return prevPlayer != null ? prevPlayer.price : 0; }
	}

	public static EffectPlayerEnchant Open(PlayerBase prev, PlayerBase cur, bool success)
	{
		prevPlayer = prev;
		curPlayer = cur;
		isSuccess = success;

		return MainUI.ActiveUI<EffectPlayerEnchant>(UI.PlayerEnchant, new UIResc("Prefab/UI/EffectPlayerEnchant"));
	}

	public static void Close()
	{
		MainUI.InactiveUI<EffectPlayerEnchant>(UI.PlayerEnchant);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}
}
