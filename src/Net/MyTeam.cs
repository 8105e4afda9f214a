/*
 * Groups plain data holders used by the Net code with GServer and AppMoveTBL. GServer is a static
 * tracker of login state and a byte load counter, and it logs each change through Unity's
 * Debug.LogFormat. AppMoveTBL reads the "appmovetbl" table into a list, in file order, when
 * Initialize runs, and Destroy clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public class TEAMCARD_PRICE_SYNC
    {
        public readonly int     uniqueId;
        public readonly long    price;
        /// <summary>
        /// Both fields are readonly, so a sync entry cannot change after it is constructed.
        /// </summary>
        public TEAMCARD_PRICE_SYNC(int uniqueId, long price)
        {
            this.uniqueId   = uniqueId;
            this.price      = price;
        }
    }

    public class BuffItemUseInfo
    {
        public int  nBuffItemID;
        public long lRemainGold;
        public long lRemainCash;
        public byte btPlayInning;
        public byte btPlayType;
        public byte btPlayRosterNum;
    }

    public class VersusMatchResult
    {
        public int              result;
        public VersusInfo       vsInfo;
        public TimeSpan         playTime;
        public Match.GameReward rewardInfo;

        /// <summary>
        /// Both arguments are OLE Automation dates counted in fractional days, so values 0.5 apart
        /// give 12 hours. An end before the start gives a negative TimeSpan.
        /// </summary>
        public void SetPlayTime(double startTime, double endTime)
        {
            DateTime start = DateTime.FromOADate(startTime);
            DateTime end = DateTime.FromOADate(endTime);
            playTime = end - start;
        }
    }

    public static class GServer
    {
        public static bool isLogin { get; private set; }
        public static byte loadDataCount { get; private set; }

        /// <summary>
        /// Resets both fields directly, without logging.
        /// </summary>
        public static void OnDefault()
        {
            isLogin = false;
            loadDataCount = 0;
        }

        public static void OnLogin(bool value)
        {
            LOG("OnLogin {0} -> {1}", isLogin, value);
            isLogin = value;
        }

        public static void OnLoadDataCount(int value)
        {
            LOG("OnLoadDataCount {0} -> {1}", loadDataCount, value);
            // The byte cast keeps only the low 8 bits in an unchecked context, so 256 stores 0 and
            // -1 stores 255.
            loadDataCount = (byte)value;
        }

        public static byte OnAddLoadDataCount(int value)
        {
            // The sum is taken as an int and then narrowed by OnLoadDataCount. From 250, adding 10
            // stores and returns 4.
            OnLoadDataCount(loadDataCount + value);
            return loadDataCount;
        }

        private static void LOG(string format, params object[] args)
        {
            // Prefixes the caller's format, so "OnLogin {0} -> {1}" is logged as "[GServer]
            // OnLogin {0} -> {1}" with the arguments filled in.
            format = string.Format("[GServer] {0}", format);
            Debug.LogFormat(format, args);
        }
    }
}


public class AppMoveData
{
	public int uid;
	public int linkType;
	public int linkSubType;
	public int sceneType;
	public int sceneSubType;
	public byte moveType;
}


public class AppMoveTBL : Singleton<AppMoveTBL>, ITable
{
	private List<AppMoveData> lstData = new List<AppMoveData>();

	public string ToString()
	{
		return string.Format("AppMoveTBL Count[{0}]", lstData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData(StringBoard.TABLE_PATH, "appmovetbl");
	}

	public void Destroy()
	{
		this.lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] columns;
		while (tableReader.ReadLine(out columns))
		{
			int column = 0;
			AppMoveData appMoveData = new AppMoveData();
			// Six cells are read in order. byte.Parse throws if the move type is outside 0 to 255.
			appMoveData.uid = int.Parse(columns[column++]);
			appMoveData.linkType = int.Parse(columns[column++]);
			appMoveData.linkSubType = int.Parse(columns[column++]);
			appMoveData.sceneType = int.Parse(columns[column++]);
			appMoveData.sceneSubType = int.Parse(columns[column++]);
			appMoveData.moveType = byte.Parse(columns[column++]);
			// Rows are appended without a uniqueness check, so repeated uids stay in the list.
			this.lstData.Add(appMoveData);
		}
		tableReader.Close();
		return true;
	}

	private AppMoveData TryGetData(int uid)
	{
		// A linear scan returns the first row with a matching uid, or null when none match.
		for (int i = 0; i < this.lstData.Count; i++)
		{
			if (uid == this.lstData[i].uid)
			{
				return this.lstData[i];
			}
		}
		return null;
	}

	public static List<AppMoveData> GetList()
	{
		if (Singleton<AppMoveTBL>.Inst.lstData == null)
		{
			return null;
		}
		// Returns the live list, not a copy.
		return Singleton<AppMoveTBL>.Inst.lstData;
	}
}
