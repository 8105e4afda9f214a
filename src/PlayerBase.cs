using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player card: the table row plus what the card has gained (enchant, rank, training,
/// equipment, staff and skill bonuses) and where it stands in the lineup.
/// </summary>
public class PlayerBase
{
	///////////////////////////////////////////////////////////////////////////
	// types
	///////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Bonus sources that an overall may take in; the bit number is the value.
	/// </summary>
	public enum StatusCategory
	{
		Training,
		Equip,
		Staff,
		Skill,
		Badge,
		BadgeEx,
		Buff,
		Dynamic,
		Uniform,
		Max
	}

	public static class Condition
	{
		public const ConditionState Worst = ConditionState.Worst;
		public const ConditionState Bad = ConditionState.Bad;
		public const ConditionState Normal = ConditionState.Normal;
		public const ConditionState Good = ConditionState.Good;
		public const ConditionState Best = ConditionState.Best;
	}

	/// <summary>
	/// Which bonus sources are switched on, and the overalls that follow from them.
	/// </summary>
	public class Status
	{
		PlayerBase owner;

		public Bit32Flag statusFlag;

		public Status(PlayerBase owner)
		{
			this.owner = owner;
		}

		public void Add(StatusCategory category, bool active)
		{
			if (active)
				statusFlag.Active((int)category);
			else
				statusFlag.Remove((int)category);
		}

		public int GetBatterOverall(Bit32Flag flag)
		{
			return owner.GetOverall(false, flag);
		}

		public int GetPitcherOverall(Bit32Flag flag)
		{
			return owner.GetOverall(true, flag);
		}
	}

	/// <summary>
	/// Grade and stat gain of each training phase.
	/// </summary>
	public class Training
	{
		TrainingGrade[] grades = new TrainingGrade[(int)TrainingPhase.Max];
		int[][] stats = new int[(int)TrainingPhase.Max][];

		public void SetGrade(TrainingPhase phase, TrainingGrade grade, int[] addStats)
		{
			if (phase <= TrainingPhase.None || TrainingPhase.Max <= phase)
				return;

			grades[(int)phase] = grade;
			stats[(int)phase] = (addStats != null) ? (int[])addStats.Clone() : null;
		}

		public TrainingGrade GetGrade(TrainingPhase phase)
		{
			if (phase <= TrainingPhase.None || TrainingPhase.Max <= phase)
				return TrainingGrade.None;

			return grades[(int)phase];
		}

		public int GetStat(TrainingPhase phase, PlayerAddStat type)
		{
			if (phase <= TrainingPhase.None || TrainingPhase.Max <= phase)
				return 0;

			int[] phaseStats = stats[(int)phase];
			if (phaseStats == null || (int)type < 0 || phaseStats.Length <= (int)type)
				return 0;

			return phaseStats[(int)type];
		}

		public void Reset(TrainingPhase phase)
		{
			if (phase <= TrainingPhase.None || TrainingPhase.Max <= phase)
				return;

			grades[(int)phase] = TrainingGrade.None;
			stats[(int)phase] = null;
		}

		public Training Clone()
		{
			Training result = new Training();
			result.grades = (TrainingGrade[])grades.Clone();
			for (int i = 0; i < stats.Length; ++i)
				result.stats[i] = (stats[i] != null) ? (int[])stats[i].Clone() : null;
			return result;
		}
	}

	/// <summary>
	/// The worn equipment, one unit per equip type, and the set effects it completes.
	/// </summary>
	public class Equipment
	{
		Dictionary<EquipType, EquipUnit> units = new Dictionary<EquipType, EquipUnit>();

		public List<SetEquip> setEquips { get; private set; }

		public Equipment()
		{
			setEquips = new List<SetEquip>();
		}

		public void OnEquip(EquipType type, int itemID)
		{
			ItemTBLData itemData = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
			if (itemData == null)
			{
				OnUnEquip(type);
				return;
			}

			// The equip ID is the item's effect value.
			EquipUnit unit = new EquipUnit();
			unit.Set(itemID, itemData.itemEffectValue);
			units[type] = unit;

			RefreshSet();
		}

		public void OnUnEquip(EquipType type)
		{
			units.Remove(type);
			RefreshSet();
		}

		public List<EquipUnit> GetEquipList()
		{
			List<EquipUnit> result = new List<EquipUnit>();
			foreach (EquipUnit unit in units.Values)
			{
				if (unit.isEquip)
					result.Add(unit);
			}
			return result;
		}

		public SetEquip GetSetEquip(int setID)
		{
			return setEquips.Find(value => value.setID == setID);
		}

		/// <summary>
		/// How many worn pieces belong to the set.
		/// </summary>
		public int GetSetCount(int setID)
		{
			int count = 0;
			foreach (EquipUnit unit in units.Values)
			{
				if (unit.isEquip && unit.setID == setID)
					count += 1;
			}
			return count;
		}

		/// <summary>
		/// Adds every worn piece's stats and the stats of each set step that is complete.
		/// </summary>
		public void Apply(StatUnit stat)
		{
			foreach (EquipUnit unit in units.Values)
			{
				if (unit.isEquip == false || unit.equipData.addStat == null)
					continue;

				foreach (AddStatData addStat in unit.equipData.addStat)
				{
					if (addStat != null && addStat.isValid)
						addStat.Apply(stat);
				}
			}

			foreach (SetEquip setEquip in setEquips)
			{
				if (setEquip.isEffect == false)
					continue;

				foreach (AddStatData addStat in setEquip.addStats)
				{
					if (addStat != null && addStat.isValid)
						addStat.Apply(stat);
				}
			}
		}

		/// <summary>
		/// A set counts once its worn pieces reach a step's setCount; the highest step reached wins.
		/// </summary>
		void RefreshSet()
		{
			setEquips.Clear();

			HashSet<int> done = new HashSet<int>();
			foreach (EquipUnit unit in units.Values)
			{
				if (unit.isSetEquip == false || done.Add(unit.setID) == false)
					continue;

				int count = GetSetCount(unit.setID);
				EquipSetUnit reached = null;
				if (unit.setData.setDatas != null)
				{
					foreach (EquipSetUnit step in unit.setData.setDatas)
					{
						if (step.setCount <= count && (reached == null || reached.setCount < step.setCount))
							reached = step;
					}
				}

				if (reached != null)
					setEquips.Add(new SetEquip(unit.setID, reached));
			}
		}

		public Equipment Clone()
		{
			Equipment result = new Equipment();
			foreach (KeyValuePair<EquipType, EquipUnit> pair in units)
				result.units[pair.Key] = pair.Value.Clone();
			result.RefreshSet();
			return result;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// interface
	///////////////////////////////////////////////////////////////////////////

	public PlayerBase(int uniqueID, int playerID)
		: this(uniqueID, PlayerTBL.GetData(playerID))
	{
	}

	public PlayerBase(int uniqueID, PlayerData playerData)
	{
		this.uniqueID = uniqueID;
		this.playerData = playerData;

		playerStatus = new Status(this);
		playerStatus.Add(StatusCategory.Training, true);
		playerStatus.Add(StatusCategory.Equip, true);
	}

	public int uniqueID { get; set; }
	public PlayerData playerData { get; private set; }

	/// <summary>
	/// Every table accessor falls back to 0 or an empty string when no row was found.
	/// </summary>
	public int playerID { get { return (playerData != null) ? playerData.playerID : 0; } }
	public int playerNO { get { return (playerData != null) ? playerData.playerNO : 0; } }
	public int teamID { get { return (playerData != null) ? playerData.teamID : 0; } }
	public int teamNo { get { return (playerData != null) ? playerData.teamNo : 0; } }
	public int year { get { return (playerData != null) ? playerData.year : 0; } }
	public int cardKind { get { return (playerData != null) ? playerData.kind : 0; } }
	public string name { get { return (playerData != null) ? playerData.name : string.Empty; } }
	public PlayerPosition mainPosition { get { return (playerData != null) ? (PlayerPosition)playerData.mainPosition : PlayerPosition.None; } }
	public PlayerHand batterHand { get { return (playerData != null) ? playerData.hand : PlayerHand.RTRH; } }
	public PlayerPitcherHand pitcherHand { get { return IsLeftThrowHand(true) ? PlayerPitcherHand.L_Over : PlayerPitcherHand.R_Over; } }

	public byte playerEnchant { get; private set; }
	public byte rank { get; private set; }
	public PlayStyle playStyle { get; set; }
	public ConditionState condition { get; set; } = ConditionState.Normal;

	public int skillUID { get; set; }
	public long price { get; set; }
	public long ranking { get; set; }
	public bool isLock { get; set; }
	public bool isUserPlayer { get; set; }

	/// <summary>
	/// A rental card can play only while it has games left (remainRecharter).
	/// </summary>
	public byte rentalState { get; private set; }
	public bool isRentalCard { get { return 0 < rentalState; } }
	public bool isRetiredCard { get { return false; } }
	public int remainRecharter { get; set; }
	public bool isMaxRecharter { get { return (int)PlayerConst.RecharterMax <= remainRecharter; } }

	public int uniformID { get; private set; }

	// 라인업
	public PlayerPosition batterPosition { get; set; } = PlayerPosition.Max;
	public PlayerPosition pitcherPosition { get; set; } = PlayerPosition.Max;
	public int batterIndex { get; set; } = byte.MaxValue;
	public int pitcherIndex { get; set; } = byte.MaxValue;
	public Bit32Flag rosterFlag;

	// 경기
	public float staminaRate { get; set; } = 1.0f;
	public int staminaScaling { get; set; }
	public float staminaValue { get; set; }
	public int pitchCount { get; set; }

	public Status playerStatus { get; private set; }
	public Training training { get; private set; } = new Training();
	public Equipment equipment { get; private set; } = new Equipment();

	public StatUnit trainingStatus { get; private set; } = new StatUnit();
	public StatUnit staffStatus { get; private set; } = new StatUnit();
	public StatUnit skillStatus { get; private set; } = new StatUnit();
	/// <summary> Team ability (badge) bonus, set again at the start of each match. </summary>
	public StatUnit badgeStatus { get; private set; } = new StatUnit();
	/// <summary> Bonus for the length of a mode (home run mode), added as it goes. </summary>
	public StatUnit buffStatus { get; private set; } = new StatUnit();
	/// <summary> Bonus of the moment (a burning batter), set and reset during play. </summary>
	public StatUnit dyncStatus { get; private set; } = new StatUnit();

	// 홈런 더비 기록
	public int homerunCount { get; private set; }
	public float homerunMaxDistance { get; private set; }
	public int homerunMaxPoint { get; private set; }
	public int homerunMaxCombo { get; private set; }

	public bool isPitcher { get { return IsPitcher(); } }
	public int overall { get { return GetOverall(isPitcher, playerStatus.statusFlag); } }

	public bool isGoodCard
	{
		// Like staff cards: an overall at or above the configured draft value counts as good.
		get { return GameCommonTBL.GetData(GameCommonData.CARDDRAFT_PLAYER_OVERALL) <= overall; }
	}

	///////////////////////////////////////////////////////////////////////////
	// build function
	///////////////////////////////////////////////////////////////////////////

	public PlayerBase Clone()
	{
		PlayerBase result = new PlayerBase(uniqueID, playerData);

		result.playerEnchant = playerEnchant;
		result.rank = rank;
		result.playStyle = playStyle;
		result.condition = condition;
		result.skillUID = skillUID;
		result.price = price;
		result.ranking = ranking;
		result.isLock = isLock;
		result.isUserPlayer = isUserPlayer;
		result.rentalState = rentalState;
		result.remainRecharter = remainRecharter;
		result.uniformID = uniformID;
		result.batterPosition = batterPosition;
		result.pitcherPosition = pitcherPosition;
		result.batterIndex = batterIndex;
		result.pitcherIndex = pitcherIndex;
		result.rosterFlag = rosterFlag;
		result.staminaRate = staminaRate;
		result.staminaScaling = staminaScaling;
		result.staminaValue = staminaValue;
		result.pitchCount = pitchCount;
		result.playerStatus.statusFlag = playerStatus.statusFlag;
		result.training = training.Clone();
		result.equipment = equipment.Clone();
		result.trainingStatus = trainingStatus.Clone();
		result.staffStatus = staffStatus.Clone();
		result.skillStatus = skillStatus.Clone();

		return result;
	}

	/// <summary>
	/// Enchant is capped at PlayerConst.EnchantMax.
	/// </summary>
	public void SetEnchant(byte enchant)
	{
		playerEnchant = (byte)Mathf.Min(enchant, (int)PlayerConst.EnchantMax);
	}

	public void SetPlayerRank(byte rank)
	{
		this.rank = rank;
	}

	public void SetRentalState(byte state)
	{
		rentalState = state;
	}

	public void SetUniformState(int uniformID)
	{
		this.uniformID = uniformID;
	}

	public void OnEquip(EquipType type, int itemID)
	{
		equipment.OnEquip(type, itemID);
	}

	public void OnUnEquip(EquipType type)
	{
		equipment.OnUnEquip(type);
	}

	public List<EquipUnit> GetEquipList()
	{
		return equipment.GetEquipList();
	}

	public void OnActiveRoster(int rosterNo)
	{
		rosterFlag.Active(rosterNo);
	}

	public void OnRemoveRoster(int rosterNo)
	{
		rosterFlag.Remove(rosterNo);
	}

	public bool IsIncludeToRoster()
	{
		return rosterFlag.isActive;
	}

	public bool IsIncludeToRoster(int rosterNo)
	{
		return rosterFlag.IsActive(rosterNo);
	}

	public bool IsPitcher()
	{
		PlayerPosition position = mainPosition;
		return position == PlayerPosition.P || position == PlayerPosition.SP || position == PlayerPosition.RP || position == PlayerPosition.CP;
	}

	/// <summary>
	/// Adds a home run derby result: count home runs more, and the distance, point and combo kept
	/// when they beat the best so far.
	/// </summary>
	public void AddRecord(int count, float distance, int point, int combo)
	{
		homerunCount += count;
		homerunMaxDistance = Mathf.Max(homerunMaxDistance, distance);
		homerunMaxPoint = Mathf.Max(homerunMaxPoint, point);
		homerunMaxCombo = Mathf.Max(homerunMaxCombo, combo);
	}

	public bool IsLeftThrowHand(bool isPitcher)
	{
		PlayerHand hand = batterHand;
		return hand == PlayerHand.LTRH || hand == PlayerHand.LTLH || hand == PlayerHand.LTBH;
	}

	/// <summary>
	/// A phase is complete once it has a grade; it is possible when the enchant opens it.
	/// </summary>
	public bool IsTrainingComplete(TrainingPhase phase)
	{
		return training.GetGrade(phase) != TrainingGrade.None;
	}

	public bool IsTrainingPossible(TrainingPhase phase)
	{
		return TrainingPhase.None < phase && phase <= ManageTrainingStepTBL.GetEnableMaxPhaseByEnchant(playerEnchant);
	}

	/// <summary>
	/// Fitness for a lineup position; 0 when he cannot play there.
	/// </summary>
	public int GetPositionStat(PlayerPosition position)
	{
		if (playerData == null || position <= PlayerPosition.None || playerData.positionStat.Length <= (int)position)
			return 0;

		return playerData.positionStat[(int)position];
	}

	/// <summary>
	/// The stat with every bonus that is switched on in the status flag.
	/// </summary>
	public int GetStat(PlayerAddStat type)
	{
		return GetStat(type, playerStatus.statusFlag);
	}

	/// <summary>
	/// Base stat, plus enchant and rank, plus training, equipment, staff and skill when the flag
	/// has their category.
	/// </summary>
	public int GetStat(PlayerAddStat type, Bit32Flag flag)
	{
		if (playerData == null || (int)type < 0 || (int)PlayerAddStat.Max <= (int)type)
			return 0;

		int value = playerData.stat[(int)type];

		value += GetEnchantStat(type);
		value += GetRankStat(type);

		if (flag.IsActive((int)StatusCategory.Training))
			value += trainingStatus.Get(type);

		if (flag.IsActive((int)StatusCategory.Equip))
		{
			StatUnit equipStat = new StatUnit();
			equipment.Apply(equipStat);
			value += equipStat.Get(type);
		}

		if (flag.IsActive((int)StatusCategory.Staff))
			value += staffStatus.Get(type);

		if (flag.IsActive((int)StatusCategory.Skill))
			value += skillStatus.Get(type);

		if (flag.IsActive((int)StatusCategory.Badge))
			value += badgeStatus.Get(type);

		if (flag.IsActive((int)StatusCategory.Buff))
			value += buffStatus.Get(type);

		if (flag.IsActive((int)StatusCategory.Dynamic))
			value += dyncStatus.Get(type);

		return value;
	}

	/// <summary>
	/// Team power of the card: its overall as a pitcher or as a batter.
	/// </summary>
	public int GetPower(bool isPitcher)
	{
		return GetOverall(isPitcher, playerStatus.statusFlag);
	}

	/// <summary>
	/// The mean of the seven pitcher (P_) or batter (B_) stats, capped at PlayerConst.OverallMax.
	/// </summary>
	public int GetOverall(bool isPitcher, Bit32Flag flag)
	{
		int first = isPitcher ? (int)PlayerAddStat.P_Stamina : (int)PlayerAddStat.B_LContact;
		int last = isPitcher ? (int)PlayerAddStat.P_Power : (int)PlayerAddStat.B_Eye;

		int sum = 0;
		for (int i = first; i <= last; ++i)
			sum += GetStat((PlayerAddStat)i, flag);

		return Mathf.Min(sum / (last - first + 1), (int)PlayerConst.OverallMax);
	}

	/// <summary>
	/// Enchant table rows hold 7 batter stats in PlayerAddStat order from B_LContact and 3 pitcher
	/// stats from P_Stamina.
	/// </summary>
	int GetEnchantStat(PlayerAddStat type)
	{
		if (playerEnchant == 0)
			return 0;

		EnchantStatUpData data = ManageEnchantStatUpTBL.GetData(playerEnchant);
		if (data == null)
			return 0;

		return GetTableStat(type, data.statEnchantBatter, data.statEnchantPitcher);
	}

	int GetRankStat(PlayerAddStat type)
	{
		if (rank == 0)
			return 0;

		ManageRankUpStatUpData data = ManageRankUpStatUpTBL.GetData(rank);
		if (data == null)
			return 0;

		return GetTableStat(type, data.statRankupBatter, data.statRankupPitcher);
	}

	static int GetTableStat(PlayerAddStat type, int[] batter, int[] pitcher)
	{
		int index = (int)type - (int)PlayerAddStat.B_LContact;
		if (0 <= index)
			return (batter != null && index < batter.Length) ? batter[index] : 0;

		index = (int)type - (int)PlayerAddStat.P_Stamina;
		return (pitcher != null && index < pitcher.Length) ? pitcher[index] : 0;
	}
}
