/*
 * Shows one player stat as it would be after a change, comparing a selected player with a cloned
 * player. Apply reads the stat from both players, writes the clone's value into the label, colours
 * the label by how the clone's value compares with the selected player's, and shows a fixed-colour
 * arrow. Reset hides the label and arrow together. The stat that is read comes from statType,
 * which is set through SetType or serialized on the component.
 */
using System;
using UnityEngine;

[Serializable]
public class StatAddUI
{
	/// <summary>
	/// Only the fourteen P_ and B_ values handled in GetValue produce a number; any other value
	/// reads as 0 for both players.
	/// </summary>
	public UnitEnum.PlayerStat statType;

	[SerializeField]
	private UILabel label_AddStat;

	[SerializeField]
	private UISprite sprite_ArrowIcon;

	public void SetType(UnitEnum.PlayerStat _statType)
	{
		this.statType = _statType;
	}

	/// <summary>
	/// The selected player's value only drives the colour; the label always shows the clone's
	/// value. Example: selected 50, clone 55 prints "55" in table colour 17.
	/// </summary>
	public void Apply(PlayerBase selPlayer, PlayerBase clonePlayer)
	{
		this.SetActive(true);
		int value = this.GetValue(selPlayer);
		int value2 = this.GetValue(clonePlayer);
		UIUtil.SetLabel(this.label_AddStat, value2.ToString(), null);
		UIUtil.SetColor(this.label_AddStat, this.GetLabelColor(value, value2));
		UIUtil.SetActive(this.sprite_ArrowIcon, true);
		// The arrow takes table colour 4 whatever direction the change goes.
		UIUtil.SetColor(this.sprite_ArrowIcon, ContentsColorTBL.GetColor(4));
	}

	public void Reset()
	{
		this.SetActive(false);
	}

	public void SetActive(bool bAcitve)
	{
		UIUtil.SetActive(this.label_AddStat, bAcitve);
		UIUtil.SetActive(this.sprite_ArrowIcon, bAcitve);
	}

	/// <summary>
	/// Maps each UnitEnum.PlayerStat to the same-named PlayerAddStat. A null player yields 0, so
	/// Apply still runs with a missing player and the comparison treats that side as 0.
	/// </summary>
	private int GetValue(PlayerBase player)
	{
		int result = 0;
		switch (this.statType)
		{
		case UnitEnum.PlayerStat.P_Power:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Power);
			}
			break;
		case UnitEnum.PlayerStat.P_Control:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Control);
			}
			break;
		case UnitEnum.PlayerStat.P_Movement:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Movement);
			}
			break;
		case UnitEnum.PlayerStat.P_Speed:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Speed);
			}
			break;
		case UnitEnum.PlayerStat.P_Stamina:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Stamina);
			}
			break;
		case UnitEnum.PlayerStat.P_Spirits:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Spirits);
			}
			break;
		case UnitEnum.PlayerStat.P_Recovery:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.P_Recovery);
			}
			break;
		case UnitEnum.PlayerStat.B_RContact:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_RContact);
			}
			break;
		case UnitEnum.PlayerStat.B_LContact:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_LContact);
			}
			break;
		case UnitEnum.PlayerStat.B_Power:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_Power);
			}
			break;
		case UnitEnum.PlayerStat.B_Eye:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_Eye);
			}
			break;
		case UnitEnum.PlayerStat.B_Speed:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_Speed);
			}
			break;
		case UnitEnum.PlayerStat.B_Defense:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_Defense);
			}
			break;
		case UnitEnum.PlayerStat.B_Throw:
			if (player == null)
			{
				result = 0;
			}
			else
			{
				result = player.GetStat(PlayerAddStat.B_Throw);
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Three-way choice: clone higher gives colour 17, clone lower gives 20, equal gives 7.
	/// Example: selected 60 and clone 52 take the cloneValue &lt; selValue branch and return 20.
	/// </summary>
	private Color GetLabelColor(int selValue, int cloneValue)
	{
		if (selValue < cloneValue)
		{
			return ContentsColorTBL.GetColor(17);
		}
		if (cloneValue < selValue)
		{
			return ContentsColorTBL.GetColor(20);
		}
		return ContentsColorTBL.GetColor(7);
	}
}
