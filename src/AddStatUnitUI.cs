/*
 * Fills an equipment-preview stat panel for the selected player. Apply first lays out the player's
 * stat rows, setting each row's type and its value color. It then clones the player, swaps the
 * previewed item onto the clone, and has each boost widget compare the original with the clone.
 * When the set info holds no equipment data, the boost widgets are only reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class AddStatUnitUI : UIBase
{
	public Unit.PlayerStatUI	uiPlayerStat;

	public StatAddUI[]	uiStatAdd; // 능력치 부스트 UI들.

	/// <summary>
	/// Both flags are built sized to PlayerAddStat.Max. SetStatColor reads each stat once under
	/// each flag to decide whether the row is highlighted.
	/// </summary>
	Bit32Flag	noneEquipFlag = new Bit32Flag(PlayerAddStat.Max);
	Bit32Flag	addEquipFlag = new Bit32Flag(PlayerAddStat.Max);

	/// <summary>
	/// This is false when the array is unassigned or empty, and every boost-widget loop checks it
	/// first.
	/// </summary>
	public bool isValidStatAdd
	{
		get
		{
			return uiStatAdd != null && 0 < uiStatAdd.Length;
		}
	}

	public void Apply(PlayerEquipManage.SetInfo	setInfo)
	{
		// player 스탯
		SetPlayerStat(setInfo.selPlayer);

		// 추가 스탯.
		SetStatAdd(setInfo);
	}
	void SetPlayerStat(PlayerBase	player)
	{
		if (player != null && uiPlayerStat != null)
		{
      // The index is the shared row position for both uiPlayerStat rows and uiStatAdd widgets.
      // Pitchers fill 14 rows (7 P_ plus 7 B_), and other players fill 9 (7 P_ plus B_Defense and
      // B_Throw).
      int index = 0;
      AllSetType(index++, player, UnitEnum.PlayerStat.P_Stamina);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Spirits);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Control);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Recovery);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Movement);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Power);
			AllSetType(index++, player, UnitEnum.PlayerStat.P_Speed);

			if (player.isPitcher)
			{
				AllSetType(index++, player, UnitEnum.PlayerStat.B_LContact);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_RContact);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Power);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Eye);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Speed);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Defense);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Throw);
			}
			else
			{
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Defense);
				AllSetType(index++, player, UnitEnum.PlayerStat.B_Throw);
			}

			// 현재 플레이어 스탯 적용.
			uiPlayerStat.Apply(player);
		}
	}

	void SetStatColor(int index, PlayerBase player, UnitEnum.PlayerStat type)
	{
		// The same stat is read under the two flags. If the values match, the row gets color 7,
		// and otherwise it gets color 12.
		int	nonEquip = player.GetStat(ConvertTo(type), noneEquipFlag);
    int	equip = player.GetStat(ConvertTo(type), addEquipFlag);

		uiPlayerStat.SetType(index, type);
    if (uiPlayerStat != null && uiPlayerStat.stats != null && index < uiPlayerStat.stats.Length)
    {
      UIUtil.SetColor(uiPlayerStat.stats[index].label_StatValue, nonEquip == equip ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(12));
    }
	}

	PlayerAddStat	ConvertTo(UnitEnum.PlayerStat	stat)
	{
		switch(stat)
		{
		case UnitEnum.PlayerStat.P_Speed:			return PlayerAddStat.P_Speed;
		case UnitEnum.PlayerStat.P_Stamina:			return PlayerAddStat.P_Stamina;
		case UnitEnum.PlayerStat.P_Power:			return PlayerAddStat.P_Power;
		case UnitEnum.PlayerStat.P_Control:			return PlayerAddStat.P_Control;
		case UnitEnum.PlayerStat.P_Movement:		return PlayerAddStat.P_Movement;
		case UnitEnum.PlayerStat.P_Spirits:			return PlayerAddStat.P_Spirits;
		case UnitEnum.PlayerStat.P_Recovery:		return PlayerAddStat.P_Recovery;
		case UnitEnum.PlayerStat.B_RContact:		return PlayerAddStat.B_RContact;
		case UnitEnum.PlayerStat.B_LContact:		return PlayerAddStat.B_LContact;
		case UnitEnum.PlayerStat.B_Power:			return PlayerAddStat.B_Power;
		case UnitEnum.PlayerStat.B_Eye:				return PlayerAddStat.B_Eye;
		case UnitEnum.PlayerStat.B_Speed:			return PlayerAddStat.B_Speed;
		case UnitEnum.PlayerStat.B_Defense:			return PlayerAddStat.B_Defense;
		case UnitEnum.PlayerStat.B_Throw:			return PlayerAddStat.B_Throw;
		}

		// Any type without a case falls back to PlayerAddStat.Max.
		return PlayerAddStat.Max;
	}

	///
	///  +@ 장비 창용 능력치 상승 영역..
	/// 
	void SetStatAdd(PlayerEquipManage.SetInfo	setInfo)
	{
		// 원래 데이터랑 장착된 데이터 비교를 위해 선수 데이터를 복사함.
		PlayerBase	clonePlayer = setInfo.selPlayer.Clone();
		// This branch only runs when the set info holds equipment data. If eqItemData is null, the
		// clone keeps its gear unchanged, so the widgets compare two identical stat sets.
		if (setInfo.isEQData)
		{
			if (setInfo.eqItemData != null)
			{
				// 1. 원래 장착했던거 떼고,
				clonePlayer.OnUnEquip(setInfo.eqItemData.enum_EquipType);
				// 2. 새로 낄 거 장착해서
				clonePlayer.OnEquip(setInfo.eqItemData.enum_EquipType, setInfo.eqItemID);
			}

			// 3. 선수 스탯 적용.
			ApplyAddStat(setInfo.selPlayer, clonePlayer);
		}
		else
		{
			ResetAddStat();
		}
	}

	/// <summary>
	/// The row type is set before the color and boost type, because all three steps address the
	/// same index.
	/// </summary>
	void AllSetType(int index, PlayerBase player, UnitEnum.PlayerStat _statType)
	{
		uiPlayerStat.SetType(index, _statType);
		{
			SetStatColor(index, player, _statType);
		}
		SetStatAddType(index, _statType);
	}

	void SetStatAddType(int index, UnitEnum.PlayerStat _statType)
	{
		// Rows past the end of uiStatAdd get no boost type. For example, with 9 widgets, a
		// pitcher's rows 9 to 13 are skipped.
		if (isValidStatAdd && index < uiStatAdd.Length)
			uiStatAdd[index].SetType(_statType);
	}

	void ApplyAddStat(PlayerBase selPlayer, PlayerBase clonePlayer)
	{
		if (isValidStatAdd && clonePlayer != null)
		{
			// Every widget is reset before any is applied, so no value from an earlier preview
			// carries over.
			for(int i = 0; i < uiStatAdd.Length; ++i)
			{
				uiStatAdd[i].Reset();
			}

			for(int i = 0; i < uiStatAdd.Length; ++i)
			{
				uiStatAdd[i].Apply(selPlayer, clonePlayer);
			}
		}
	}

	/// <summary>
	/// This clears the widgets without applying new values. It is used when the set info has no
	/// equipment data.
	/// </summary>
	void ResetAddStat()
	{
		if (isValidStatAdd)
		{
			for(int i = 0; i < uiStatAdd.Length; ++i)
			{
				uiStatAdd[i].Reset();
			}
		}
	}
}
