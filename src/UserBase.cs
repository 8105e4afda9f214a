using System.Collections.Generic;

/// <summary>
/// The signed-in user: his key, team, nation and money. Money is set from what the server says
/// is left (X_Change) or moved by an amount (X_Add); the previous balances are kept for the logs.
/// </summary>
public class UserBase : Singleton<UserBase>
{
	/// <summary>
	/// A count the server keeps, such as training points.
	/// </summary>
	public class Point
	{
		public int value { get; private set; }

		public void Set(int value)
		{
			this.value = value;
		}

		public void Add(int value)
		{
			this.value += value;
		}
	}

	/// <summary>
	/// The cash balance split into bought (real) and given (free) cash.
	/// </summary>
	public class CashInfo
	{
		long realCash;
		long freeCash;

		public long GetRealCash() { return realCash; }
		public long GetFreeCash() { return freeCash; }
		public void SetRealCash(long value) { realCash = value; }
		public void SetFreeCash(long value) { freeCash = value; }
	}

	public static UserBase Instance { get { return Inst; } }

	public int nUserKey;
	public string TeamName = string.Empty;
	public int TeamNo;
	public int nNation;

	public int TeamID { get { return Manage.Utility.GetTeamIDFromTeamNO(TeamNo); } }

	public Point trainingPoint = new Point();
	public CashInfo userCashInfo = new CashInfo();

	public DailyData dailyData = new DailyData();
	public NewDailyData newDailyData = new NewDailyData();
	public EventDailyData eventDailyData = new EventDailyData();

	/// <summary>
	/// The premium services (ChargePremiumServicesTypeTBL UIDs) that the user has bought and that
	/// are running.
	/// </summary>
	List<int> premiumServices = new List<int>();

	/// <summary>
	/// Scenes (scene type, sub scene) whose guide was already shown.
	/// </summary>
	HashSet<long> guideScenes = new HashSet<long>();

	long[] money = new long[(int)E_GAME_MONEY.eGM_MAX];
	long[] prevMoney = new long[(int)E_GAME_MONEY.eGM_MAX];

	public void Initialize()
	{
		nUserKey = 0;
		TeamName = string.Empty;
		TeamNo = 0;
		nNation = 0;
		trainingPoint = new Point();
		userCashInfo = new CashInfo();
		dailyData = new DailyData();
		newDailyData = new NewDailyData();
		eventDailyData = new EventDailyData();
		premiumServices = new List<int>();
		guideScenes = new HashSet<long>();
		money = new long[(int)E_GAME_MONEY.eGM_MAX];
		prevMoney = new long[(int)E_GAME_MONEY.eGM_MAX];
	}

	public long GetMoney(E_GAME_MONEY type)
	{
		return IsMoney(type) ? money[(int)type] : 0;
	}

	public long GetPrevMoney(E_GAME_MONEY type)
	{
		return IsMoney(type) ? prevMoney[(int)type] : 0;
	}

	/// <summary>
	/// Signed change since the last InitPrevExchange: negative when money was spent.
	/// </summary>
	public long GetChangeMoney(E_GAME_MONEY type)
	{
		return GetMoney(type) - GetPrevMoney(type);
	}

	/// <summary>
	/// Takes the current balances as the base for the next GetChangeMoney.
	/// </summary>
	public void InitPrevExchange()
	{
		money.CopyTo(prevMoney, 0);
	}

	public void Point_Change(long value) { ChangeMoney(E_GAME_MONEY.eGM_POINT, value); }
	public void Cash_Change(long value) { ChangeMoney(E_GAME_MONEY.eGM_CASH, value); }
	public void Mileage_Change(long value) { ChangeMoney(E_GAME_MONEY.eGM_MILEAGE, value); }

	public bool Point_Add(long value) { return AddMoney(E_GAME_MONEY.eGM_POINT, value); }
	public bool Cash_Add(long value) { return AddMoney(E_GAME_MONEY.eGM_CASH, value); }
	public bool Mileage_Add(long value) { return AddMoney(E_GAME_MONEY.eGM_MILEAGE, value); }

	public void TrainingPoint_Change(int value)
	{
		trainingPoint.Set(value);
	}

	/// <summary>
	/// The sum of the values of this service type over the running premium services; 0 without
	/// any.
	/// </summary>
	public int GetPremiumServiceValue(int type)
	{
		int value = 0;
		foreach (int uid in premiumServices)
		{
			ChargePremiumServicesTBLData data = ChargePremiumServicesTypeTBL.GetData(uid);
			if (data == null)
				continue;

			for (int i = 0; i < data.type.Length; ++i)
			{
				if (data.type[i] == type)
					value += data.value[i];
			}
		}
		return value;
	}

	/// <summary>
	/// True when the guide of this scene was already shown; the first check marks it shown.
	/// </summary>
	public bool CheckGuideScene(int sceneType, int subSceneType)
	{
		long key = ((long)sceneType << 32) | (uint)subSceneType;
		return guideScenes.Add(key) == false;
	}

	void ChangeMoney(E_GAME_MONEY type, long value)
	{
		if (IsMoney(type))
			money[(int)type] = value;
	}

	/// <summary>
	/// Adds a gain or takes a cost; a cost larger than the balance is refused and nothing
	/// changes.
	/// </summary>
	bool AddMoney(E_GAME_MONEY type, long value)
	{
		if (IsMoney(type) == false || money[(int)type] + value < 0)
			return false;

		money[(int)type] += value;
		return true;
	}

	static bool IsMoney(E_GAME_MONEY type)
	{
		return 0 <= type && type < E_GAME_MONEY.eGM_MAX;
	}
}
