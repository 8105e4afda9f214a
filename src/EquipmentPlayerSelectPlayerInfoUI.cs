/*
 * Shows a selected player's base info, two stat panels, six equipment slots, a role silhouette and
 * an equipment detail panel, and passes slot clicks and button presses to whoever subscribes to
 * the public Action fields. Apply rebuilds every part from one SetInfo. SetSelected only refreshes
 * slot highlights and the detail panel, so it relies on Apply having already filled the slots.
 * Both stat panels list the same seven stats, chosen by isPitcher. The second panel shows a row
 * only where the stat value differs between the two Bit32Flag fields. GetItemUnitList puts the
 * first matching equipped item into each slot.
 */
using System;
using UnityEngine;
using Unit;

public class EquipmentPlayerSelectPlayerInfoUI : UIBase
{
	/// <summary>
	/// Receives the item ID from a clicked equipment slot; SetEquipInfos connects every slot to it
	/// through OnClickPlayerEquip.
	/// </summary>
	public Action<int> onPlayerEquip;
	public Action onEquipExpUp;
	public Action onEquipTranscend;
	public Action onEquipDetail;
	public Action onUnEquip;
	public Action onEquipCancel;

	[SerializeField] private Unit.PlayerBaseUI uiPlayerBase;
	[SerializeField] private Unit.PlayerStatUI  uiPlayerStat;
	[SerializeField] private Unit.PlayerStatUI  uiAddStat;
	/// <summary>
	/// Six slots, matching the six entries GetItemUnitList returns; SetEquipInfos reads that array
	/// by slot position, so the two sizes must agree.
	/// </summary>
	[SerializeField] private EquipmentEquipInfoItemUI[] uiEquipInfoItems = new EquipmentEquipInfoItemUI[6];
	[SerializeField] private EquipDetailViewItemUI uiDetailViewItem;

	[SerializeField] private UISprite sprite_Shihouette;

	/// <summary>
	/// These flags are passed to GetStat and to the stat panels to choose which value is read;
	/// SetAddStatActive compares the two readings per stat.
	/// </summary>
	private Bit32Flag noneEquipFlag;
	private Bit32Flag addEquipFlag;


	void OnClickPlayerEquip(int itemID)
	{
		onPlayerEquip?.Invoke(itemID);
	}

	public void Apply(PlayerEquipManage.SetInfo setInfo)
	{
		SetPlayerBase(setInfo.selPlayer);
		SetPlayerStat(setInfo.selPlayer);
		SetAddPlayerStat(setInfo.selPlayer);
		SetEquipInfos(setInfo);
		SetPlayerSilhouette(setInfo.selPlayer);
		SetDeatilView(setInfo);
	}
	
	/// <summary>
	/// Only moves the highlight to setInfo.playerModeEQBase; slot contents from the last Apply stay
	/// as they are.
	/// </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		for (var i = 0; i < uiEquipInfoItems.Length; i++)
		{
			var equipItemUi = uiEquipInfoItems[i];
			equipItemUi.SetSelected(setInfo.playerModeEQBase);
		}
		SetDeatilView(setInfo);
	}

	void SetPlayerBase(PlayerBase player)
	{
		if (player == null)
			return;
		
		if (uiPlayerBase != null)
			uiPlayerBase.Apply(player);
	}

	void SetPlayerStat(PlayerBase player)
	{
		if (player == null)
			return;

		//기본 스텟 표시하는 곳..
		int statIndex = 0;

		// Rows 0 to 6 get seven stats in this fixed order; SetAddPlayerStat uses the same order,
		// so row indices in the two panels refer to the same stat.
		if (player.isPitcher)
		{
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Power); 
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Control);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Movement);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Speed);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Stamina);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Spirits);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.P_Recovery);
		}
		else
		{
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_Power);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_Eye);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_Speed);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_Defense);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_Throw);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_LContact);
			uiPlayerStat.SetType(statIndex++, UnitEnum.PlayerStat.B_RContact);
		}

		if (uiPlayerStat != null)
			uiPlayerStat.Apply(player, noneEquipFlag);
	}

	void SetAddPlayerStat(PlayerBase player)
	{
		if (player == null)
			return;

		int statIndex = 0;
		if (player.isPitcher)
		{
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Power);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Control);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Movement);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Speed);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Stamina);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Spirits);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.P_Recovery);
		}
		else
		{
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_Power);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_Eye);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_Speed);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_Defense);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_Throw);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_LContact);
			SetAddStatActive(statIndex++, player, UnitEnum.PlayerStat.B_RContact);
		}

		if (uiAddStat != null)
			uiAddStat.Apply(player, addEquipFlag);
	}

	/// <summary>
	/// A row is shown only when the two readings differ: if P_Power is 50 under noneEquipFlag and
	/// 58 under addEquipFlag, row index stays active, while 50 against 50 hides it.
	/// </summary>
	bool SetAddStatActive(int index, PlayerBase player, UnitEnum.PlayerStat type)
	{
		var nonEquipValue = player.GetStat(ConvertTo(type), noneEquipFlag);
		var addStatValue = player.GetStat(ConvertTo(type), addEquipFlag);
		
		uiAddStat.SetType(index, type);
		uiAddStat.SetActive(index, nonEquipValue != addStatValue);
		return false;
	}

	/// <summary>
	/// Converts the display stat to the enum GetStat takes; a value not listed here becomes
	/// PlayerAddStat.Max.
	/// </summary>
	PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
	{
		switch (stat)
		{
			case UnitEnum.PlayerStat.P_Power: return PlayerAddStat.P_Power;
			case UnitEnum.PlayerStat.P_Control: return PlayerAddStat.P_Control;
			case UnitEnum.PlayerStat.P_Movement: return PlayerAddStat.P_Movement;
			case UnitEnum.PlayerStat.P_Speed: return PlayerAddStat.P_Speed;
			case UnitEnum.PlayerStat.P_Stamina: return PlayerAddStat.P_Stamina;
			case UnitEnum.PlayerStat.P_Spirits: return PlayerAddStat.P_Spirits;
			case UnitEnum.PlayerStat.P_Recovery: return PlayerAddStat.P_Recovery;
			
			case UnitEnum.PlayerStat.B_RContact: return PlayerAddStat.B_RContact;
			case UnitEnum.PlayerStat.B_LContact: return PlayerAddStat.B_LContact;
			case UnitEnum.PlayerStat.B_Power: return PlayerAddStat.B_Power;
			case UnitEnum.PlayerStat.B_Eye: return PlayerAddStat.B_Eye;
			case UnitEnum.PlayerStat.B_Speed: return PlayerAddStat.B_Speed;
			case UnitEnum.PlayerStat.B_Defense: return PlayerAddStat.B_Defense;
			case UnitEnum.PlayerStat.B_Throw: return PlayerAddStat.B_Throw;
		}
		
		return PlayerAddStat.Max;
	}

	void SetEquipInfos(PlayerEquipManage.SetInfo setInfo)
	{
		if (uiEquipInfoItems == null)
			return;

		var itemUnits = GetItemUnitList(setInfo.selPlayer);
		int i = 0;

		for (var j = 0; j < uiEquipInfoItems.Length; j++)
		{
			var equipItemUi = uiEquipInfoItems[j];
			// A null entry (an empty slot) is passed through as it is. Assigning onClick with =
			// replaces the earlier handler, so repeated Apply calls do not add duplicate
			// callbacks.
			equipItemUi.Apply(itemUnits[i], i, setInfo.selPlayer.isPitcher);
			equipItemUi.SetSelected(setInfo.playerModeEQBase);
			equipItemUi.onClick = OnClickPlayerEquip;
			i++;
		}
	}

	void SetPlayerSilhouette(PlayerBase player)
	{
		if (player == null)
			return;
		// The sprite depends only on the player's role.
		UIUtil.SetSprite(sprite_Shihouette, player.isPitcher ? "pitcher_nm" : "battter_nm", true);
	}

	void SetDeatilView(PlayerEquipManage.SetInfo setInfo)
	{
		if (uiDetailViewItem == null)
			return;

		// The panel is visible only in item mode, but it is filled from playerModeEQBase in both
		// modes.
		uiDetailViewItem.SetActive(setInfo.isPlayerModeItem);
		uiDetailViewItem.Apply(setInfo.playerModeEQBase);
	}


	ItemUnitEx[] GetItemUnitList(PlayerBase playerBase)
	{
		var equiplst = playerBase.GetEquipList();
		// Slots with no matching equipment stay null.
		var itemUnits = new ItemUnitEx[6] {null, null, null, null, null, null};
		
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < equiplst.Count; j++)
			{
				// The null check keeps the first match for each slot type, so later equipment of
				// the same type is ignored. The loops run six times the equipment count.
				if (EquipListTBL.IsMatchType(i, equiplst[j].equipData.uniqueID) && itemUnits[i] == null)
					itemUnits[i] = equiplst[j].itemUnit;
			}
		}

		return itemUnits;
	}


	/// <summary>
	/// The button handlers below each pass a press to their Action; if nothing is subscribed,
	/// nothing happens.
	/// </summary>
	void OnEquipExpUp()
	{
		onEquipExpUp?.Invoke();
	}

	void OnEquipTranscend()
	{
		onEquipTranscend?.Invoke();
	}

	void OnEquipDetail()
	{
		onEquipDetail?.Invoke();
	}

	void OnUnEquip()
	{
		onUnEquip?.Invoke();
	}

	void OnEquipCancel()
	{
		onEquipCancel?.Invoke();
	}
	
	
}
