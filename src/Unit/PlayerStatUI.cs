using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A list of stat slots: each shows one stat's name and the player's value of it.
	/// </summary>
	public class PlayerStatUI : UIBase
	{
		[Serializable]
		public class StatUI
		{
			public UnitEnum.PlayerStat type;
			public UILabel label_StatName;
			public UILabel label_StatValue;
		}

		[SerializeField]
		public StatUI[] stats;

		/// <summary>
		/// Sets the stat of slot index and shows its name.
		/// </summary>
		public void SetType(int index, UnitEnum.PlayerStat type)
		{
			if (stats == null || index < 0 || stats.Length <= index)
				return;
			stats[index].type = type;
			UIUtil.SetLabel(stats[index].label_StatName, Manage.Utility.GetStatName(type));
		}

		/// <summary>
		/// Shows or hides slot index (its name and value).
		/// </summary>
		public void SetActive(int index, bool active)
		{
			if (stats == null || index < 0 || stats.Length <= index)
				return;
			UIUtil.SetActive(stats[index].label_StatName, active);
			UIUtil.SetActive(stats[index].label_StatValue, active);
		}

		/// <summary>
		/// The player's stats with everything that applies to the player now.
		/// </summary>
		public void Apply(PlayerBase player)
		{
			Apply(player, player != null ? player.playerStatus.statusFlag : new Bit32Flag());
		}

		/// <summary>
		/// The player's stats with the layers in flag; null empties the values.
		/// </summary>
		public void Apply(PlayerBase player, Bit32Flag flag)
		{
			if (stats == null)
				return;
			for (int i = 0; i < stats.Length; ++i)
			{
				PlayerAddStat addStat = ConvertTo(stats[i].type);
				string text = (player == null || addStat == PlayerAddStat.Max) ? string.Empty : player.GetStat(addStat, flag).ToString();
				UIUtil.SetLabel(stats[i].label_StatValue, text);
			}
		}

		public void Apply(Match.Player player)
		{
			Apply(player != null ? player.playerBase : null);
		}

		/// <summary>
		/// The add-stat of the same name (Max for None).
		/// </summary>
		static PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
		{
			PlayerAddStat result;
			if (stat != UnitEnum.PlayerStat.None && Enum.TryParse(stat.ToString(), out result))
				return result;
			return PlayerAddStat.Max;
		}
	}
}
