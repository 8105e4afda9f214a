/*
 * Loads a table of versus user records into a list and answers two static lookups through the
 * singleton instance. LoadData reads each row into a record holding a type, a warning point, a
 * walkout point and ten point values. GetData finds a record by type, and GetPenaltyByPoint tests
 * a point value against every record's walkout point. Initialize must run first or both lookups
 * see an empty list; Destroy empties it again.
 */
using System;
using System.Collections.Generic;

//----------------------------------------------------------------
// VersusChara XVμ›M[
//
//----------------------------------------------------------------
public class VersusUserManageTBL : Singleton<VersusUserManageTBL>, ITable
{
	//=========================================================================
	// oΟ
	//=========================================================================

	private List<VersusUserManageData>		lstData;				// eXg


	//=========================================================================
	// Άξ
	//=========================================================================
	//-------------------------------------------------------
	public VersusUserManageTBL()
	{
		// The list is created empty here, so the lookups can test Count before any table is
		// loaded.
		lstData = new List<VersusUserManageData>();
	}

	//-------------------------------------------------------
	/// <summary>
	/// eXgΈλ
	/// </summary>
	public string ToString()
	{
		return string.Format("VersusUserManageTBL {0}", lstData.Count);
	}

	//-------------------------------------------------------
	/// <summary>
	/// ϊ»
	/// </summary>
	public bool Initialize()
	{
		return LoadData(@"Table", "eVersusUserManage.tbl");
	}

	//-------------------------------------------------------
	/// <summary>
	/// j
	/// </summary>
	public void Destroy()
	{
		lstData.Clear();
	}

	//-------------------------------------------------------
	/// <summary>
	/// fB[^Ώέ
	/// </summary>
	private bool LoadData(string path,string file)
	{
		TableReader reader = new TableReader();
		// If the file cannot be opened, the method returns false and the list is left as it was.
		if(!reader.Open(path,file)){
			return false;
		}

		string[] items;
		VersusUserManageData data;
		int i,idx;
		while(reader.ReadLine(out items)){
			// cnt walks the columns in a fixed order: type, warning point, walkout point, then ten
			// point values. A row with fewer than thirteen columns throws when indexed, and a
			// non-numeric cell makes int.Parse throw.
			int cnt = 0;

			data = new VersusUserManageData();
			data.type				= int.Parse(items[cnt++]);
			data.warning_point		= int.Parse(items[cnt++]);
			data.walkout_point		= int.Parse(items[cnt++]);
			idx = 0;
			for(i = 0; i < 10; i++){
				// Writes indexes 0 to 9 of point, one per remaining column.
				data.point[idx++]	= int.Parse(items[cnt++]);
			}
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}


	//=========================================================================
	// Agp\bh
	//=========================================================================
	//-------------------------------------------------------
	/// <summary>
	/// fB[^Μζ
	/// </summary>
	public static VersusUserManageData GetData(int type)
	{
		// Both empty cases return null, the same as when no type matches.
		if(Singleton<VersusUserManageTBL>.Inst.lstData == null){
			return null;
		}
		else if(0 >= Singleton<VersusUserManageTBL>.Inst.lstData.Count){
			return null;
		}
		// Returns the first record with a matching type, so a later row with the same type is
		// never reached.
		foreach(VersusUserManageData data in Singleton<VersusUserManageTBL>.Inst.lstData){
			if(data.type == type){
				return data;
			}
		}
		return null;
	}

	//-------------------------------------------------------
	/// <summary>
	/// |CgΘOΉσΈζΎ
	/// </summary>
	/// <param name="point"></param>
	/// <returns></returns>
	public static bool GetPenaltyByPoint(int point)
	{
		if (Singleton<VersusUserManageTBL>.Inst.lstData == null)
		{
			return false;
		}
		else if (0 >= Singleton<VersusUserManageTBL>.Inst.lstData.Count)
		{
			return false;
		}
		bool result = false;
		// Does not stop at the first hit, so the result is the same as an early return. With
		// walkout points 5 and 10, a point of 7 gives true and a point of 4 gives false.
		foreach (VersusUserManageData data in Singleton<VersusUserManageTBL>.Inst.lstData)
		{
			if (data.walkout_point <= point)
			{
				result = true;
			}
		}
		return result;
	}
}
