/*
 * Shows the materials needed to make one legend card and passes the user's clicks on. Apply stores
 * the MaterialInfo and CardInfo, fills the contract item, shows one trophy slot and one player
 * slot per entry (hiding surplus slots), and then sets the buttons. The Refresh methods reuse the
 * stored infos, so until Apply has run they return without drawing. Card, manufacture and complete
 * clicks go to the public Action fields and are skipped when those are null.
 */
using System;
using UnityEngine;

/// <summary>
/// The legend manufacture screen's materials: the contract item, the trophies and the card slots,
/// with the manufacture button (enabled once every material is registered) and the complete button
/// of a finished card.
/// </summary>
public class ManufactureMaterialUI : UIBase
{
	[SerializeField]	MaterialTrophyItemUI		uiContractItem;
	[SerializeField]	MaterialTrophyItemUI[]		uiTrophies;
	[SerializeField]	MaterialPlayerItemUI[]		uiPlayers;
	[SerializeField]	UIButton					button_Manufacture;
	[SerializeField]	UIButton					button_Complete;

	public Action<PlayerMaterial>		onClickMaterialCard;
	public Action<Legend.MaterialInfo>	onClickManufacture;
	public Action						onClickComplete;

	Legend.MaterialInfo		materialInfo;
	Legend.CardInfo			cardInfo;

	public void Apply(Legend.MaterialInfo materialInfo, Legend.CardInfo cardInfo)
	{
		this.materialInfo = materialInfo;
		this.cardInfo = cardInfo;

		uiContractItem.Apply(materialInfo.itemID, materialInfo.itemValue, materialInfo.itemStackCount);

		// Slots beyond lstTrophy.Count are hidden: with 3 slots and 2 trophies, slot 2 is turned
		// off. Entries beyond the number of slots are not shown.
		for (int i = 0; i < uiTrophies.Length; ++i)
		{
			bool isTrophy = i < materialInfo.lstTrophy.Count;
			UIUtil.SetActive(uiTrophies[i], isTrophy);
			if (isTrophy)
				uiTrophies[i].Apply(materialInfo.lstTrophy[i]);
		}

		for (int i = 0; i < uiPlayers.Length; ++i)
		{
			bool isPlayer = i < materialInfo.lstPlayer.Count;
			UIUtil.SetActive(uiPlayers[i], isPlayer);
			if (!isPlayer)
				continue;
			// The handler is set before Apply, so the slot's clicks come back through
			// OnClickMaterialCard to onClickMaterialCard.
			uiPlayers[i].onClickMaterialCard = OnClickMaterialCard;
			uiPlayers[i].Apply(materialInfo.lstPlayer[i]);
		}

		RefreshManufactureButton();
	}

	/// <summary>
	/// Redraws the card slot of slotIndex from the material info.
	/// </summary>
	public void RefreshPlayer(int slotIndex)
	{
		if (materialInfo == null)
			return;
		PlayerMaterial material = materialInfo.GetPlayerInfo(slotIndex);
		if (material == null)
			return;
		// Looks for the slot whose current material has this slotIndex; if none matches, nothing
		// is redrawn.
		foreach (MaterialPlayerItemUI ui in uiPlayers)
		{
			if (ui != null && ui.playerMaterial != null && ui.playerMaterial.slotIndex == slotIndex)
			{
				ui.Apply(material);
				return;
			}
		}
	}

	public void RefreshManufactureButton()
	{
		if (materialInfo == null || cardInfo == null)
			return;
		// A complete card swaps the manufacture button for the complete button; the manufacture
		// button's enabled state still follows bCanRegister while it is hidden.
		bool isComplete = cardInfo.cardState == Legend.CardState.Complete;
		UIUtil.SetActive(button_Complete, isComplete);
		UIUtil.SetActive(button_Manufacture, !isComplete);
		UIUtil.SetButtonEnable(button_Manufacture, materialInfo.bCanRegister);
	}

	public void RefreshAll()
	{
		// Redraws everything from the infos kept by the last Apply; before the first Apply it does
		// nothing.
		if (materialInfo != null && cardInfo != null)
			Apply(materialInfo, cardInfo);
	}

	public void RefreshContractItem()
	{
		if (materialInfo == null)
			return;
		// Only the contract item's value and stack count are redrawn, and then the buttons are
		// evaluated again.
		uiContractItem.RefreshContractItem(materialInfo.itemValue, materialInfo.itemStackCount);
		RefreshManufactureButton();
	}

	void OnClickMaterialCard(PlayerMaterial material)
	{
		if (onClickMaterialCard != null)
			onClickMaterialCard(material);
	}

	public void OnClickManufacture()
	{
		if (materialInfo == null)
			return;
		if (onClickManufacture != null)
			onClickManufacture(materialInfo);
	}

	public void OnClickComplete()
	{
		if (onClickComplete != null)
			onClickComplete();
	}
}
