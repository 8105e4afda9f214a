/*
 * Loads daily gift rows from SystemData and groups them into lists keyed by
 * NewDailyData.GetKey(term, user type), held by a singleton. Within a group, rows keep file order,
 * and that order defines the day: GetData maps day 1 to the first row. GetCount and GetListData
 * answer for a whole group, and an unknown term/type pair yields false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NewDailyGiftTBLData
{
	public int nTerm;			// 기간
	public int nType;			// 유저 상태 타입
	public int nDay;			// 몇일차
	public int nItemUID;		// 아이템 UID
	public int nItemValue;		// 아이템 값
	public bool isCheck;		// 우편검수 체크 여부
}

public class NewDailyGiftTBL : Singleton<NewDailyGiftTBL>, ITable
{
	private Dictionary<int, List<NewDailyGiftTBLData>>	dicData;
	/// <summary>
	/// Counts every row added across all groups; ToString reports it.
	/// </summary>
	private int dataCnt;
	public NewDailyGiftTBL()
	{
		dicData		= new Dictionary<int, List<NewDailyGiftTBLData>> ();
	}

	public override string ToString ()
	{
		return string.Format ("[NewDailyGiftTBL] count = {0}", dataCnt);
	}

	public bool Initialize ()
	{
		return LoadData ("SystemData", "NewDailyMail");
	}

	public void Destroy ()
	{
		dicData.Clear ();
	}

	/// <summary>
	/// Returns false and leaves cnt untouched when the pair has no group, so the caller's initial
	/// value survives.
	/// </summary>
	public bool GetCount(int term, int userType, ref int cnt)
	{
		int key = NewDailyData.GetKey (term, userType);

		// key에 해당하는 리스트가 없으면
		if (!dicData.ContainsKey(key))
			return false;

		cnt = dicData [key].Count;
		return true;
	}

	/// <summary>
	/// Day is 1-based and checked against the group size: with seven rows, day 7 returns index 6,
	/// while day 8 or day 0 returns null.
	/// </summary>
	public NewDailyGiftTBLData GetData(int term, int userType, int day)
	{
		int key = NewDailyData.GetKey (term, userType);

		// key에 해당하는 리스트가 없으면
		if (!dicData.ContainsKey(key))
			return null;

		if (dicData [key].Count < day)
			return null;

		if (day < 1)
			return null;

		return dicData [key][day - 1];
	}

	/// <summary>
	/// Returns the group's own list, not a copy.
	/// </summary>
	public List<NewDailyGiftTBLData> GetListData(int term, int userType)
	{
		int key = NewDailyData.GetKey (term, userType);

		// key에 해당하는 리스트가 없으면
		if (!dicData.ContainsKey (key))
			return null;

		return dicData [key];
	}

	private bool LoadData (string path, string file)
	{
		TableReader reader = new TableReader ();

		if (!reader.Open (path, file))
			return false;

		string[] tokens;
		NewDailyGiftTBLData newData;
		int idx;

		while (reader.ReadLine (out tokens))
		{
			idx = 0;

			newData								= new NewDailyGiftTBLData ();

			newData.nTerm						= int.Parse (tokens[idx++]);
			newData.nType						= int.Parse (tokens[idx++]);
			// nDay is stored but not used to place the row; the row's position in the file decides
			// which day it answers for.
			newData.nDay						= int.Parse (tokens[idx++]);
			newData.nItemUID					= int.Parse (tokens[idx++]);
			newData.nItemValue					= int.Parse (tokens[idx++]);

			AddData (newData);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Creates the group list on the first row for a key, then appends, which preserves file order
	/// inside each group.
	/// </summary>
	private void AddData(NewDailyGiftTBLData data)
	{
		if (data == null)
			return;

		int key = NewDailyData.GetKey (data.nTerm, data.nType);
		if (!dicData.ContainsKey(key))
		{
			dicData.Add (key, new List<NewDailyGiftTBLData> ());
		}

		dicData [key].Add (data);

		// 몇개 데이터가 들어가는지 체크용
		dataCnt++;
	}

}
