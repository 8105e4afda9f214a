namespace LineupView
{
	/// <summary>
	/// A pitcher's line in a lineup view: the pitching slot's name, the ERA, and the stamina left.
	/// </summary>
	public class PitcherInfo : IPlayerInfo
	{
		public PlayerBase playerBase { get; private set; }
		public string orderName { get; private set; }
		public string record { get; private set; }
		public float stamina { get { return (playerBase == null) ? 1f : playerBase.staminaRate; } }

		public PitcherInfo(PlayerBase player, int index, PitcherRecord rec, int starterNo)
		{
			playerBase = player;
			orderName = GetOrderName(player, index, starterNo);
			record = (rec == null) ? "-" : rec.ERA.ToString("0.00");
		}

		/// <summary>
		/// The rotation's five slots read SP1 to SP5, the one whose turn it is marked with *; the
		/// others show their position.
		/// </summary>
		private string GetOrderName(PlayerBase player, int index, int starterNo)
		{
			if (index < 5)
				return (index == starterNo) ? $"*SP{index + 1}" : $"SP{index + 1}";

			return player.pitcherPosition.ToString();
		}
	}
}
