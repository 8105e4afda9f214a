using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Home run mode state of the match being played: the buffs bought for it, the burning gauge
	/// (filled by home run distance; when full, the batter burns for a while), and the special
	/// balls hit for home runs.
	/// </summary>
	public class HRModeInfo
	{
		// Buff IDs: 1 starts with a combo, 2 is a shield, 3 adds power.
		public const int BUFF_SHIELD = 2;
		public const int BUFF_POWER = 3;

		public List<HomerunBuffItemData> buffs = new List<HomerunBuffItemData>();
		public List<int> specialBalls = new List<int>();
		public int specialGroupID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_SpecialballDefaultGroup);

		public Action onBurningStart;

		/// <summary> The gauge, 0 to 1. </summary>
		public float currBurning { get; private set; }
		/// <summary> The gauge as shown: it follows currBurning a frame at a time. </summary>
		public float deltaBurning { get; private set; }
		public bool isBurning { get; private set; }
		private float burningRemain;

		public int shieldCount
		{
			get { return buffs.FindAll(b => b != null && b.buffID == BUFF_SHIELD).Count; }
		}

		public void AddBurning(float value)
		{
			if (isBurning)
				return;

			currBurning = Mathf.Clamp01(currBurning + value);
			if (currBurning < 1f)
				return;

			isBurning = true;
			burningRemain = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningTime);
			if (onBurningStart != null)
				onBurningStart();
		}

		/// <summary>
		/// Each frame: the shown gauge moves toward the gauge, and burning runs its time down.
		/// </summary>
		public void UpdateBurning()
		{
			if (isBurning)
			{
				float burningTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningTime);
				burningRemain -= Time.deltaTime;
				currBurning = (0f < burningTime) ? Mathf.Clamp01(burningRemain / burningTime) : 0f;
				if (burningRemain <= 0f)
				{
					isBurning = false;
					currBurning = 0f;
				}
			}
			deltaBurning = Mathf.MoveTowards(deltaBurning, currBurning, Time.deltaTime);
		}

		public void AddSpecialBall(int specialBallUID)
		{
			specialBalls.Add(specialBallUID);
		}

		/// <summary>
		/// Gives the batter the power of the power buffs bought.
		/// </summary>
		public void AdjustPowerBuff(Player batter)
		{
			if (batter == null)
				return;

			foreach (HomerunBuffItemData buff in buffs)
			{
				if (buff != null && buff.buffID == BUFF_POWER)
					batter.playerBase.buffStatus.Add(PlayerAddStat.B_Power, buff.buffEffect);
			}
		}
	}
}
