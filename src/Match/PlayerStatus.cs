using UnityEngine;

namespace Match
{
	/// <summary>
	/// A player's abilities in the match: the card's stats (with the bonuses its status flag
	/// switches on) turned into the match's status types, and a pitcher's pitches.
	/// </summary>
	public class PlayerStatus
	{
		/// <summary> Pitches a pitcher throws: the first slots of PitchType. </summary>
		public const int PITCH_COUNT = 4;

		private Player player;
		// Max follows the aliases at the enum's end (it is B_ContactL + 1), so the array is sized by the last type.
		private readonly float[] status = new float[(int)PlayerStatusType.R_NextBaserunningDistance + 1];
		private readonly PlayerPitchStat[] pitches = new PlayerPitchStat[(int)PitchType.Max];
		/// <summary> In the home run derby a simulated batter's power counts for more. </summary>
		private float derbyRate = 1f;

		public void Init(Player player)
		{
			this.player = player;
			RefreshStatus();
		}

		private int Stat(PlayerAddStat type)
		{
			return player.playerBase.GetStat(type);
		}

		/// <summary> Reads the card's stats again (after a buff, a skill or a substitution). </summary>
		public void RefreshStatus()
		{
			status[(int)PlayerStatusType.P_Stamina] = Stat(PlayerAddStat.P_Stamina);
			status[(int)PlayerStatusType.P_Spirit] = Stat(PlayerAddStat.P_Spirits);
			status[(int)PlayerStatusType.P_Recovery] = Stat(PlayerAddStat.P_Recovery);
			status[(int)PlayerStatusType.B_ContactR] = Stat(PlayerAddStat.B_RContact);
			status[(int)PlayerStatusType.B_ContactL] = Stat(PlayerAddStat.B_LContact);
			status[(int)PlayerStatusType.B_Power] = Stat(PlayerAddStat.B_Power) * derbyRate;
			status[(int)PlayerStatusType.B_BattingEye] = Stat(PlayerAddStat.B_Eye);
			status[(int)PlayerStatusType.C_Speed] = Stat(PlayerAddStat.B_Speed);
			status[(int)PlayerStatusType.C_Defense] = Stat(PlayerAddStat.B_Defense);
			status[(int)PlayerStatusType.C_Throw] = Stat(PlayerAddStat.B_Throw);
			status[(int)PlayerStatusType.D_Position] = player.playerBase.GetPositionStat(player.position);
			status[(int)PlayerStatusType.D_ThrowPower] = Stat(PlayerAddStat.B_Throw);
			status[(int)PlayerStatusType.R_SpeedTime] = Stat(PlayerAddStat.B_Speed);

			bool isPitcher = player.playerBase.isPitcher;
			for (int i = 0; i < pitches.Length; ++i)
			{
				PlayerPitchStat pitch = new PlayerPitchStat();
				if (isPitcher && i < PITCH_COUNT)
				{
					pitch.pitchID = i + 1;
					pitch.control = Stat(PlayerAddStat.P_Control);
					pitch.move = Stat(PlayerAddStat.P_Movement);
					pitch.power = Stat(PlayerAddStat.P_Power);
					pitch.speed = Stat(PlayerAddStat.P_Speed);
				}
				pitches[i] = pitch;
			}
		}

		public float GetStatus(PlayerStatusType type)
		{
			return status[(int)type];
		}

		/// <summary> A stat scaled by a rate and raised by a bonus, kept within the status limit. </summary>
		public float CalcBaseStatus(float value, float bonus, float rate)
		{
			return Mathf.Clamp(value * rate + bonus, 0f, Singleton<GameGlobal>.Inst.maxStatusLimit);
		}

		public PlayerPitchStat GetPitch(PitchType type)
		{
			return GetPitch((int)type);
		}

		/// <summary> The pitch of a slot, or the one of that pitch ID; an empty pitch when none. </summary>
		public PlayerPitchStat GetPitch(int id)
		{
			foreach (PlayerPitchStat pitch in pitches)
			{
				if (pitch.isValid && pitch.pitchID == id)
					return pitch;
			}
			if (0 <= id && id < pitches.Length)
				return pitches[id];
			return new PlayerPitchStat();
		}

		public int GetFirstPitchID()
		{
			foreach (PlayerPitchStat pitch in pitches)
			{
				if (pitch.isValid)
					return pitch.pitchID;
			}
			return 0;
		}

		public int GetRandomPitchID()
		{
			int count = 0;
			foreach (PlayerPitchStat pitch in pitches)
			{
				if (pitch.isValid)
					++count;
			}
			if (count == 0)
				return 0;
			int pick = Random.Range(0, count);
			foreach (PlayerPitchStat pitch in pitches)
			{
				if (pitch.isValid && pick-- == 0)
					return pitch.pitchID;
			}
			return 0;
		}

		/// <summary> The mean control of the pitches he throws. </summary>
		public float GetPitchControlAVG()
		{
			int count = 0, sum = 0;
			foreach (PlayerPitchStat pitch in pitches)
			{
				if (pitch.isValid)
				{
					sum += pitch.control;
					++count;
				}
			}
			return count == 0 ? 0f : (float)sum / count;
		}

		public int GetRealOverall()
		{
			return player.gameOverall;
		}

		/// <summary> A simulated derby batter's power is multiplied by the rate. </summary>
		public void SetHomerunDerbyStatProbability(float rate)
		{
			derbyRate = rate;
			RefreshStatus();
		}
	}
}
