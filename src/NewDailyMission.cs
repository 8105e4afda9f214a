/*
 * Loads new-player daily missions from SystemData and groups them into lists keyed by
 * NewDailyData.GetKey(term, type), held by a singleton. Rows keep file order within each group,
 * and that order is what GetData treats as the stage number, starting at 1. GetCount reports a
 * group's size and GetListData returns the group itself; both signal an unknown term/type pair
 * with false or null. dataCnt totals rows over all groups for ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NewDailyMissionTBLData
{
	public int nTerm;							// 기간
	public int nUID;							// 로컬 UID
	public int nType;
	public int nMission_Stage;
	public int szMission_Name;
	public int szMission_Text;
	public int nMission_Type;
	public int nMission_Condition;
	public int nReward_Item;
    public int nReward_Count;
	public int link_Type;
	public int link_SubType;
}

public class NewDailyMissionTBL : Singleton<NewDailyMissionTBL>, ITable
{
	private Dictionary<int, List<NewDailyMissionTBLData>>	dicData;
	private int dataCnt;
	public NewDailyMissionTBL()
	{
		dicData		= new Dictionary<int, List<NewDailyMissionTBLData>> ();
	}

	public override string ToString ()
	{
		return string.Format ("[NewDailyMissTBL] count = {0}", dataCnt);
	}

	public bool Initialize ()
	{
		return LoadData ("SystemData", "NewDailyMission");
	}

	public void Destroy ()
	{
		dicData.Clear ();
	}

	/// <summary>
	/// On false, cnt is not written, so callers should initialize it before calling.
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
	/// Stage is 1-based: for a group of five rows, stage 1 gives index 0 and stage 5 gives index 4,
	/// while stage 0 or 6 returns null.
	/// </summary>
	public NewDailyMissionTBLData GetData(int term, int userType, int stage)
	{
		int key = NewDailyData.GetKey (term, userType);

		// key에 해당하는 리스트가 없으면
		if (!dicData.ContainsKey(key))
			return null;

		if (dicData [key].Count < stage)
			return null;

		if (stage < 1)
			return null;

		return dicData [key][stage - 1];
	}

	/// <summary>
	/// Hands out the stored list itself, so changes made by the caller show up in later lookups.
	/// </summary>
	public List<NewDailyMissionTBLData> GetListData(int term, int userType)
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
		NewDailyMissionTBLData newData;
		int idx;

		while (reader.ReadLine (out tokens))
		{
			idx = 0;

			newData									= new NewDailyMissionTBLData ();

			// File column order differs from the field order: nUID comes first and nTerm second,
			// followed by type, stage and the mission columns.
			newData.nUID							= int.Parse (tokens[idx++]);
			newData.nTerm							= int.Parse (tokens[idx++]);
			newData.nType							= int.Parse (tokens[idx++]);
			// The stage column is stored but not used for lookup; GetData relies on position
			// within the group instead.
			newData.nMission_Stage					= int.Parse (tokens[idx++]);
			newData.szMission_Name					= int.Parse (tokens[idx++]);
			newData.szMission_Text					= int.Parse (tokens[idx++]);
			newData.nMission_Type					= int.Parse (tokens[idx++]);
			newData.nMission_Condition				= int.Parse (tokens[idx++]);
			newData.nReward_Item					= int.Parse (tokens[idx++]);
			newData.nReward_Count					= int.Parse (tokens[idx++]);

			// The two link columns close the row, so each row needs twelve tokens.
			newData.link_Type						= int.Parse(tokens[idx++]);
			newData.link_SubType					= int.Parse(tokens[idx++]);

			AddData (newData);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Groups by the same key GetData uses, creating the list when a key is first seen and
	/// appending so file order is kept.
	/// </summary>
	private void AddData(NewDailyMissionTBLData data)
	{
		if (data == null)
			return;

		int key = NewDailyData.GetKey (data.nTerm, data.nType);
		if (!dicData.ContainsKey(key))
		{
			dicData.Add (key, new List<NewDailyMissionTBLData> ());
		}

		dicData [key].Add (data);

		// 몇개 데이터가 들어가는지 체크용
		dataCnt++;
	}
}
