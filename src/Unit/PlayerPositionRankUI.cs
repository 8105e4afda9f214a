using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// The player's grade at each fielding position, one slot a position.
	/// </summary>
	public class PlayerPositionRankUI : UIBase
	{
		[Serializable]
		public class RankSlot
		{
			public PlayerPosition position;
			public UILabel label_Grade;
		}

		[SerializeField]
		protected RankSlot[] slots;

		/// <summary>
		/// Each slot shows the grade of the player's stat at its position; null empties them.
		/// </summary>
		public void Apply(PlayerBase player)
		{
			if (slots == null)
				return;
			foreach (RankSlot slot in slots)
			{
				if (slot == null)
					continue;
				UIUtil.SetLabel(slot.label_Grade, player == null ? string.Empty : Manage.Utility.GetPositionGrade(player.GetPositionStat(slot.position)));
			}
		}

		public void Apply(Match.Player player)
		{
			Apply(player != null ? player.playerBase : null);
		}
	}
}
