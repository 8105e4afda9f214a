using UnityEngine;

/// <summary>
/// Box that registers one of the user's cards in a legend material slot: it lists the cards the
/// slot takes and gives back the slot with the chosen card.
/// </summary>
public class LegendPlayerRegisterBoxUI : UIBase
{
	[SerializeField]	LegendPlayerRegisterPossibleUI	uiPossible;

	PlayerMaterial						material;
	System.Action<PlayerMaterial>		onRegister;

	public static void Open(PlayerMaterial material, System.Action<PlayerMaterial> onRegister)
	{
		LegendPlayerRegisterBoxUI ui = MainUI.ActiveUI<LegendPlayerRegisterBoxUI>(UI.LegendPlayerRegisterBoxUI, new UIResc("LegendPlayerRegisterBoxUI"), true, false);
		if (ui != null)
		{
			ui.Init();
			ui.Apply(material, onRegister);
		}
	}

	public static void Close()
	{
		MainUI.InactiveUI<LegendPlayerRegisterBoxUI>(UI.LegendPlayerRegisterBoxUI);
	}

	public override void Init()
	{
		base.Init();
		uiPossible.Init();
	}

	void Apply(PlayerMaterial material, System.Action<PlayerMaterial> onRegister)
	{
		this.material = material;
		this.onRegister = onRegister;

		uiPossible.onClickCancel = Close;
		uiPossible.onClickRegister = OnClickRegister;
		uiPossible.Apply(material);
	}

	void OnClickRegister(int playerUID)
	{
		PlayerBase card = Manage.Utility.FindPlayerCard(playerUID);
		if (card == null)
			return;

		PlayerMaterial registered = new PlayerMaterial(material);
		registered.playerUID = card.uniqueID;
		registered.registerPlayerID = card.playerID;
		registered.enchant = card.playerEnchant;
		registered.rank = card.rank;

		Close();
		if (onRegister != null)
			onRegister(registered);
	}
}
