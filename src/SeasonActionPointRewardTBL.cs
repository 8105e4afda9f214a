/*
 * Holds action point rewards per level. Each level has a fixed number of steps, and each step
 * pairs an action point threshold with a reward item. LoadData reads one level per row into a
 * dictionary keyed by level, and GetData fetches it. The step accessors return an empty default
 * Step when an index is out of range or the user's points fall short, instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

#region Data

public class SeasonActionPointRewardData
{
	public enum Value
	{
		/// <summary>
		/// Max is the number of steps per level. It sizes the step array and sets how many column
		/// triples LoadData reads.
		/// </summary>
		Max = 3,
	}

	public struct Step
	{
		public int actionPoint;
		public ItemUnit rewardItem;

		public Step(int actionPoint, ItemUnit rewardItem)
		{
			this.actionPoint = actionPoint;
			this.rewardItem = rewardItem;
		}
	}

	public int level;
	public Step[] step = new Step[(int)Value.Max];

	public int GetMaxActionPoint()
	{
		// Starting at 1 keeps the result at least 1 even when every threshold is 0 or negative.
		// For thresholds 10, 30 and 20, the result is 30.
		int max = 1;
		int maxCnt = step.Length;
		for (int i = 0; i < maxCnt; ++i)
		{
			max = Mathf.Max(max, step[i].actionPoint);
		}

		return max;
	}

	public Step GetRewardStep(int index)
	{
		if (0 <= index && index < step.Length)
		{
			return step[index];
		}

		// An out-of-range index returns a default Step, with actionPoint 0 and rewardItem at its
		// default value.
		return new Step();
	}

	public Step GetRewardStep(int index, int userActionPoint)
	{
		Step rewardStep = GetRewardStep(index);

		// The comparison is inclusive. With a threshold of 20, a user with 20 points gets the
		// step, and a user with 15 gets a default Step. An out-of-range index already yields
		// actionPoint 0, which passes for any non-negative point total but still returns an empty
		// step.
		if (rewardStep.actionPoint <= userActionPoint)
		{
			return rewardStep;
		}
		
		return new Step();
	}
}
#endregion

public class SeasonActionPointRewardTBL : Singleton<SeasonActionPointRewardTBL>, ITable
{
    #region Member Field

    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "SeasonActionPointReward";

    //member
    private Dictionary<int, SeasonActionPointRewardData> dicData = null;

    #endregion

    #region Constructor

    //The constructor
    public SeasonActionPointRewardTBL()
    {
        dicData = new Dictionary<int, SeasonActionPointRewardData>();
    }

    #endregion

    #region Access Method

    //Function of ToString
    public string ToString()
    {
        return string.Format("SeasonActionPointRewardTBL Size : ", dicData.Count);
    }

    #endregion

    #region Table I/O

    //Function of Initialize
    public bool Initialize()
    {
        return LoadData(TABLE_PATH, TABLE_NAME);
    }

    //Function of Destroy
    public void Destroy()
    {
        dicData.Clear();
    }

    //Function of LoadData
    private bool LoadData(string path, string file)
    {

        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }

        //Read
        while (true)
        {
            string[] Temp;
            if (!tr.ReadLine(out Temp))
            {
                break;
            }

            //이 아래부터 사용할 코드 작성하면됨.
            SeasonActionPointRewardData data = new SeasonActionPointRewardData();
            int idx = 0;

            data.level = int.Parse(Temp[idx++]);

            // A row is the level followed by three triples of point, item ID and count, so it has
            // 10 columns. A shorter row throws IndexOutOfRangeException.
            for (int i = 0; i < (int)SeasonActionPointRewardData.Value.Max; ++i)
            {
                int point = int.Parse(Temp[idx++]);
                int itemID = int.Parse(Temp[idx++]);
                int cnt = int.Parse(Temp[idx++]);
                data.step[i] = new SeasonActionPointRewardData.Step(point, new ItemUnit(itemID, cnt));
            }

            // A repeated level makes Dictionary.Add throw ArgumentException, which ends the load
            // partway.
            dicData.Add(data.level, data);
        }

        tr.Close();
        return true;
    }

    #endregion

    #region Get Data

    public static SeasonActionPointRewardData GetData(int level)
    {
        SeasonActionPointRewardData data = null;
        // A missing level logs an error and returns null.
        if (!Singleton<SeasonActionPointRewardTBL>.Inst.dicData.TryGetValue(level, out data))
        {
            Debug.LogErrorFormat("{0} Find Level {1}", Singleton<SeasonActionPointRewardTBL>.Inst.ToString(), level);
        }

        return data;
    }

    #endregion
}
