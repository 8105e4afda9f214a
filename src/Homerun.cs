using System.Collections.Generic;

/// <summary>
/// Homerun mode data kept by HomerunManager: the weekly base info, the ranking, the special ball
/// event, the set-up of the next game, its result and its rewards.
/// </summary>
public class Homerun
{
	/// <summary>
	/// Which sub-scene HomerunScene opens when it is (re)entered.
	/// </summary>
	public enum HomerunState
	{
		Main = 0,
		Start,
		Playing,
		Result,
	}

	/// <summary>
	/// The four weekly records, in the order GetMyRecordInfo keeps them.
	/// </summary>
	public enum HomerunRecordType
	{
		PointRecord = 0,
		HomerunRecord,
		ComboRecord,
		DistanceRecord,
	}

	public class BaseInfo
	{
		public int weeklyIndex;
		public ExpireTimer rankRemainTime = new ExpireTimer();
		public int freeTicketCount;
	}

	/// <summary>
	/// One record: its value and the rank it holds.
	/// </summary>
	public class RankRecordInfo
	{
		public int value;
		public int rank;

		public RankRecordInfo(int value, int rank)
		{
			this.value = value;
			this.rank = rank;
		}
	}

	public class UserRankInfo
	{
		public RankRecordInfo recordInfo;
		public int teamUID;
		public byte rankState;
		public byte leagueCode;
		public string teamName = string.Empty;
		public int point;
		public byte uniqueIcon;
		public byte channel;
		public int playerID;
		public int playerEnchant;
		public int playerRankup;

		public void SetUserRankInfo(int teamUID, byte rankState, byte leagueCode, string teamName, int point, byte uniqueIcon, byte channel)
		{
			this.teamUID = teamUID;
			this.rankState = rankState;
			this.leagueCode = leagueCode;
			this.teamName = teamName;
			this.point = point;
			this.uniqueIcon = uniqueIcon;
			this.channel = channel;
		}
	}

	public class RankListInfo
	{
		public RankRecordInfo myRankInfo { get; private set; }
		public List<UserRankInfo> lstUserRank { get; private set; }

		public RankListInfo()
		{
			lstUserRank = new List<UserRankInfo>();
		}

		public void SetMyRankInfo(RankRecordInfo info)
		{
			myRankInfo = info;
		}

		public void AddUserRankInfo(UserRankInfo info)
		{
			lstUserRank.Add(info);
		}

		public void Clear()
		{
			myRankInfo = null;
			lstUserRank.Clear();
		}
	}

	public class SpecialBallEventInfo
	{
		public int specialBallGroupID;
		public string eventDesc { get; private set; }
		public ExpireTimer eventRemainTime { get; private set; }

		/// <summary>
		/// An event runs while its remaining time has not run out.
		/// </summary>
		public bool isActiveEvent { get { return !eventRemainTime.isExpire; } }

		public SpecialBallEventInfo()
		{
			eventDesc = string.Empty;
			eventRemainTime = new ExpireTimer();
		}

		public void SetEventDesc(string desc)
		{
			eventDesc = desc;
		}

		public void SetEventRemainTime(int seconds)
		{
			eventRemainTime.Active(seconds);
		}
	}

	/// <summary>
	/// The buffs picked for the next game, one flag per BuffItemEffectType.
	/// </summary>
	public class BuffItemInfo
	{
		bool[] states = new bool[4];

		public bool GetBuffItemState(BuffItemEffectType type)
		{
			return states[(int)type];
		}

		public void SetBuffItemState(BuffItemEffectType type, bool active)
		{
			states[(int)type] = active;
		}
	}

	public class GameSetInfo
	{
		public int selectBatterUniqueID;
		public BuffItemInfo selectBuffItemInfo = new BuffItemInfo();

		public void ActiveBuffItem(BuffItemEffectType type, bool active)
		{
			selectBuffItemInfo.SetBuffItemState(type, active);
		}
	}

	/// <summary>
	/// The last game: what was hit, and the weekly record, rank and point the server answered.
	/// </summary>
	public class ResultInfo
	{
		public int point;
		public int hrCount;
		public int combo;
		public float distance;
		public int[] lstSpecialBallUID = new int[0];

		public int weeklyRecord;
		public int weeklyRank;
		public int homerunPoint;
		public int matchCount;

		public void Refresh(int record, int rank, int point, int matchCount)
		{
			this.weeklyRecord = record;
			this.weeklyRank = rank;
			this.homerunPoint = point;
			this.matchCount = matchCount;
		}
	}

	public class RewardInfo
	{
		public List<ItemUnitEx> lstRewardItem = new List<ItemUnitEx>();

		public void AddRewardItem(ItemUnitEx item)
		{
			lstRewardItem.Add(item);
		}

		public int GetRewardItemCount()
		{
			return lstRewardItem.Count;
		}

		public void Clear()
		{
			lstRewardItem.Clear();
		}
	}

	public class WeeklyRewardInfo
	{
		public int weeklyIndex { get; private set; }
		public RankRecordInfo resultRecordInfo { get; private set; }
		public int rewardMoney { get; private set; }
		public RewardInfo rewardItemInfo { get; private set; }

		public WeeklyRewardInfo()
		{
			resultRecordInfo = new RankRecordInfo(0, 0);
			rewardItemInfo = new RewardInfo();
		}

		public void Clear()
		{
			weeklyIndex = 0;
			resultRecordInfo = new RankRecordInfo(0, 0);
			rewardMoney = 0;
			rewardItemInfo.Clear();
		}

		public void SetRewardWeeklyIndex(int index)
		{
			weeklyIndex = index;
		}

		public void AddMyRecord(RankRecordInfo record)
		{
			resultRecordInfo = record;
		}

		public void SetRewardMoney(int money)
		{
			rewardMoney = money;
		}

		public void AddRewardItemInfo(ItemUnitEx item)
		{
			rewardItemInfo.AddRewardItem(item);
		}
	}
	/// <summary> Name of a rank list item: its rank, then its place in the list. </summary>
	public const string RankListItemNameFormat = "RankItem_{0}_{1}";

	/// <summary>
	/// Texts and prefab names the homerun screens share.
	/// </summary>
	public static class UnitySource
	{
		/// <summary> Shown where a rank or record has no value. </summary>
		public const string _Nothing = "-";
		public const string prefabMatchTopTitleUI = "BattleUI_Title";
	}

	/// <summary>
	/// Number formats of the homerun lists: ranks padded so list items sort in rank order.
	/// </summary>
	public static class Defines
	{
		public const string IntegerFormat = "D4";
	}
}
