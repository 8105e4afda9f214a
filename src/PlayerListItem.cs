/*
 * One player row: Apply stores the PlayerBase, lays out its equipment icons, passes the player to
 * the embedded PlayerBaseUI and calls Card.Utility.AllSetPlayerCardIconAtlas on its own game
 * object. SetSelect and OnClickSelect drive the selection sprite, and a click reports the player
 * through onEnchantPlayer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class PlayerListItem : UIBase
{
	[SerializeField]
	UISprite sprite_select;

	[SerializeField]
	UILabel label_noEquip;
	[SerializeField]
	GameObject[] equipmentGroup;
	[SerializeField]
	EnchantEquipItem[] equipmentItem;

	[SerializeField]
	Unit.PlayerBaseUI unit_PlayerBase;

	public bool isSelect { get; private set; }

	PlayerBase playerBase;

	public System.Action<PlayerBase, bool> onEnchantPlayer;

	Vector3[] GroupOneposition = new Vector3[2];

	public void Apply(PlayerBase data)
	{
		// A null player is ignored, leaving the previous player and layout on screen.
		if (null != data)
		{
			playerBase = data;
			SetUI();
			unit_PlayerBase.Apply(playerBase);
			Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
		}
	}

	void SetUI()
	{
		GroupOneposition[0].Set(216.28f, -0.9f, 0);
		GroupOneposition[1].Set(216.28f, 15.3f, 0);

		List<EquipUnit> equipList = playerBase.GetEquipList();

		UIUtil.SetLabel(label_noEquip, 929064);
		if(equipList.Count != 0)
		{
			UIUtil.SetActive(label_noEquip, false);
		}
		else
		{
			UIUtil.SetActive(label_noEquip, true);
		}

		int i = 0;

		for (i = 0; i < equipmentGroup.Length; ++i)
		{
			equipmentGroup[i].SetActive(false);
		}

		// Slot i shows equipment i; slots past the list's count are hidden, and entries past the
		// slot count are not shown.
		for (i = 0; i < equipmentItem.Length; ++i)
		{
			if (i < equipList.Count)
			{
				UIUtil.SetActive(equipmentItem[i], true);
				equipmentItem[i].SettingEquipIcon(GetIconSprite((EquipType)equipList[i].equipData.equipType), equipList[i].equipData.grade);
			}
			else
			{
				UIUtil.SetActive(equipmentItem[i], false);
			}
		}

		// Three or fewer pieces show only the first group at the first position. Four or more show
		// every group and move the first group to the second position. Either way at least two
		// groups are needed.
		if(equipList.Count <= 3)
		{
			equipmentGroup[0].SetActive(true);
			equipmentGroup[1].SetActive(false);
			equipmentGroup[0].transform.localPosition = GroupOneposition[0];
		}
		else
		{
			int c = 0;
			for(int p = 0; p < equipmentGroup.Length; ++p)
			{
				if(c >= equipmentGroup.Length)
				{
					break;
				}
	
				equipmentGroup[c].SetActive(true);
				c++;
			}
			
			equipmentGroup[0].transform.localPosition = GroupOneposition[1];
		}
	}

	/// <summary>
	/// Uses playerBase, so Apply must have given a player first; a null argument clears the
	/// selection.
	/// </summary>
	public void SetSelect(PlayerBase selectPlayerBase)
	{
		if (null != selectPlayerBase)
		{
			isSelect = selectPlayerBase.uniqueID == playerBase.uniqueID;
			UIUtil.SetActive(sprite_select, isSelect);
		}
		else
		{
			isSelect = false;
			UIUtil.SetActive(sprite_select, isSelect);
		}
	}

	public void OnClickSelect()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// Toggles locally without checking other rows; the callback always passes false as its
		// second argument.
		isSelect = !isSelect;
		UIUtil.SetActive(sprite_select, isSelect);

		if (null != onEnchantPlayer)
		{
			onEnchantPlayer(playerBase, false);
		}
	}

	/// <summary>
	/// Maps an equipment type to an icon sprite name, with paired batter and pitcher types sharing
	/// one; PitcherStart logs an error and, like unknown types, returns an empty name.
	/// </summary>
	string GetIconSprite(EquipType eType)
	{
		string result = string.Empty;

		switch(eType)
		{

		case EquipType.Bat:					result = "w784nt75r{3ne";	break;
		case EquipType.BatterGlove:			result = "+**-/+.*/*";	break;
			
		case EquipType.ElbowGuard:
		case EquipType.AnkleGuard:
		case EquipType.BatterGuard:	result = "yu/1.2u2uu";	break;
			
		case EquipType.BatterGoggles:
		case EquipType.PitcherGoggles:		result = "43934:;903";	break;
			
		case EquipType.BatterDefGlove:
		case EquipType.PitcherGlove:		result = ",<=,??<><<";	break;
			
		case EquipType.BatterSpikes:
		case EquipType.PitcherSpikes:		result = "555568685";	break;

		case EquipType.BatterNecklace:
		case EquipType.PitcherNecklace:		result = "w6<y9=<z"	;break;
			
		case EquipType.PitcherRosinbag:		result = "67635654"	;break;
		case EquipType.PitcherBubblegum:	result = "=4/<26;"	;break;

		case EquipType.PitcherStart:
			Debug.LogErrorFormat("{0}", eType);
			result = string.Empty;
			break;

		default:
			result = string.Empty;
			break;
		}

		return result;
	}

}
