using UnityEngine;

namespace Match
{
	/// <summary>
	/// A tournament player: his number (1 upward, by home run rank), the player and his team.
	/// </summary>
	public class HRDerbyPlayer
	{
		public int number;
		public int rank;
		public int teamID;
		public bool isUser;
		public PlayerBase player;

		public HRDerbyPlayer(PlayerBase player, int rank, int teamID, bool isUser)
		{
			this.number = rank;
			this.rank = rank;
			this.teamID = teamID;
			this.isUser = isUser;
			this.player = player;
		}
	}

	/// <summary>
	/// A tournament player within one round: his home runs, distances, points and clock.
	/// </summary>
	public class HRDerbyPlayerEx
	{
		public HRDerbyPlayer derbyPlayer { get; private set; }
		public PlayerBase player { get { return derbyPlayer.player; } }
		public int number { get { return derbyPlayer.number; } }
		public bool isUser { get { return derbyPlayer.isUser; } }

		/// <summary> Home runs hit in the round. </summary>
		public int totalCount { get; private set; }
		/// <summary> Home runs the simulation gives this player for the round. </summary>
		public int simulCount { get; private set; }
		public float simulDistance { get; private set; }
		public float curDistance { get; private set; }
		public float maxDistance { get; private set; }
		public int curPoint { get; private set; }
		public int maxPoint { get; private set; }
		public int curCombo { get; private set; }
		public int maxCombo { get; private set; }
		/// <summary> Swings taken so far (server count). </summary>
		public int playCount { get; private set; }
		public float concentrate { get; private set; }
		public float remainTime { get; set; }

		public HRDerbyPlayerEx(HRDerbyPlayer derbyPlayer)
		{
			this.derbyPlayer = derbyPlayer;
			Reset();
		}

		public void Reset()
		{
			totalCount = 0;
			simulCount = 0;
			simulDistance = 0f;
			curDistance = 0f;
			maxDistance = 0f;
			curPoint = 0;
			maxPoint = 0;
			curCombo = 0;
			maxCombo = 0;
			playCount = 0;
			concentrate = 0f;
			remainTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
		}

		public void SetSimul(int count, float distance)
		{
			simulCount = count;
			simulDistance = distance;
		}

		public void SetPlaying(int count, float concentrate)
		{
			playCount = count;
			this.concentrate = concentrate;
		}

		/// <summary>
		/// Sets the round's home runs, the last distance, the points and the combo.
		/// </summary>
		public void SetHomerun(int count, float distance, int point = 0, int combo = 0)
		{
			totalCount = count;
			curDistance = distance;
			maxDistance = Mathf.Max(maxDistance, distance);
			curPoint = point;
			maxPoint = Mathf.Max(maxPoint, point);
			curCombo = combo;
			maxCombo = Mathf.Max(maxCombo, combo);
		}

		/// <summary>
		/// Adds home runs (0 for a hit that is no home run), the hit's distance and points; combo 0
		/// breaks the combo, otherwise it grows by one.
		/// </summary>
		public void AddHomerun(int count, float distance, int point, int combo)
		{
			SetHomerun(totalCount + count, distance, curPoint + point, (combo > 0) ? curCombo + 1 : 0);
		}
	}
}
