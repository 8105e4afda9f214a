/*
 * Reads the rows of a table file into a dictionary held by a singleton and keyed by skill ID,
 * turning each row into a read-only BallSkillData. Initialize loads the file, callers then look
 * rows up through the static TryGetData, and Destroy empties the dictionary.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class BallSkillData
{
    public readonly int		skillTID;
    public readonly int		ratioValue;
	public readonly byte	strikeCount;
	public readonly byte	ballCount;

    public BallSkillData(int tid, int ratioValue, byte strikeCount, byte ballCount)
	{
        this.skillTID = tid;
        this.ratioValue = ratioValue;
		this.strikeCount = strikeCount;
		this.ballCount = ballCount;
	}

    public override string ToString()
	{
		StringBuilder str = new StringBuilder();
        str.AppendFormat("skillTID : {0},ratioValue {1},strikeCount {2},ballCount {3}", 
			skillTID.ToString(), 
			ratioValue.ToString(), 
			strikeCount.ToString(), 
			ballCount.ToString());
		return str.ToString();
	}
}


public class BallSkillRatioTBL : Singleton<BallSkillRatioTBL>, ITable
{
    private Dictionary<int, BallSkillData> dicData;

    public BallSkillRatioTBL()
	{
        dicData = new Dictionary<int, BallSkillData>();
	}

    public string ToString()
	{
		return string.Format("OverallBallSkillRatio Count : {0}", dicData.Count);
	}


	public bool Initialize()
	{
        return LoadData("table/bin/", "overall_ball_skill_ratio.tbl");
	}


	public void Destroy()
	{
        dicData.Clear();
	}

    private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		// If the file cannot be opened, this returns false before any row is read.
		if (false == reader.Open(path, file, false))
			return false;

		string[] words;
		bool ret = false;
		try
		{
			while (reader.ReadLine(out words))
			{
                int c = 0;
                // Each row needs four columns in this order: skill ID, ratio, strike count, ball
                // count. Any field that is not a number, or a count outside 0–255, throws.
                int tid = int.Parse(words[c++]);
                int ratioValue = int.Parse(words[c++]);
				byte strikeCount = byte.Parse(words[c++]);
				byte ballCount = byte.Parse(words[c++]);
               
                // Add throws on a repeated skill ID, so one duplicate row ends the whole load.
                dicData.Add(tid, new BallSkillData(tid, ratioValue, strikeCount, ballCount));
			}

			reader.Close();
			ret = true;
		}
		catch (Exception e)
		{
			// The error is logged and then thrown again, so the caller gets the exception and
			// never a false return.
			Debug.LogError(e.ToString());
			throw e;
		}
		return ret;
	}

    public static bool TryGetData(int skillTID, out BallSkillData data)
	{
		try
		{
            // On a miss, data is left as null.
            if (Inst.dicData.TryGetValue(skillTID, out data))
                return true;
			else
				return false;
		}
		catch (Exception e)
		{
			throw e;
		}
	}

}
