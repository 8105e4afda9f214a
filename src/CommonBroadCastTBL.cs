/*
 * Loads broadcast message rows from Broadcasttbl. GetMsgFormat maps an obtain type to a message
 * string by searching the singleton's list and resolving the matching row's message ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonBroadCastData
{
	public byte btObtainType;
	public byte btCondition;
	public long nValue;
	public int nMessage;
}

public class CommonBroadCastTBL : Singleton<CommonBroadCastTBL>, ITable
{
	private List<CommonBroadCastData> lstData;

	public CommonBroadCastTBL()
	{
		lstData = new List<CommonBroadCastData>();
	}

	public override string ToString()
	{
		return string.Format("{0} : {1}", StringTable.Get( eTextTable.Table, "Revision_Title2"), lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "Broadcasttbl");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file))
			return false;

		string[] cols;
		while (reader.ReadLine(out cols))
		{
			CommonBroadCastData temp = new CommonBroadCastData();

			int seek = 0;

			temp.btObtainType	= byte.Parse(cols[seek++]);
			temp.btCondition	= byte.Parse(cols[seek++]);
			// nValue is parsed as a long, so it can hold values beyond the int range.
			temp.nValue			= long.Parse(cols[seek++]);
			temp.nMessage		= int.Parse(cols[seek++]);

			lstData.Add(temp);
		}

		reader.Close();

		return true;
	}
	
	/// <summary>
	/// A linear scan returns the first row whose obtain type matches. Because btObtainType is a
	/// byte, an obtainType outside 0 to 255 never matches.
	/// </summary>
	bool TryGetData(int obtainType, out CommonBroadCastData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].btObtainType != obtainType)
				continue;

			data = lstData[i];
			return true;
		}

		data = null;
		return false;
	}

	/// <summary>
	/// On a miss it logs an error and returns string.Empty rather than null. Otherwise nMessage is
	/// passed to Manage.Utility.GetString.
	/// </summary>
	public static string GetMsgFormat(int obtaonType)
	{
		CommonBroadCastData temp = null;
		if (false == Singleton<CommonBroadCastTBL>.Inst.TryGetData(obtaonType, out temp))
		{
			Debug.LogErrorFormat("CCCommonBroadCastTBL::GetMsgFormat - fail... ID({0}, {1})", Singleton<CommonBroadCastTBL>.Inst, obtaonType);
			return string.Empty;
		}

		return Manage.Utility.GetString(temp.nMessage);
	}
}
