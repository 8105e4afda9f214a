/*
 * Loads collection series rows from Collectiontbl into a dictionary keyed by UniqueID for lookup.
 * It also fills a list that keeps the IDs in file order for iteration. Static accessors read the
 * singleton instance. GetCollectionIDList hands out the stored list itself, so changing it alters
 * the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionSeriesData
{
	//컬렉션 상태
	public enum State
	{
		//기본
		Normal,
		
		//보상획득
		NeedReward,
		
		//완료
		Complete
	}

	public int UniqueID;
	public int Group;
	public int Name;
	public int NameEx;

	//보상 목록
	public int DisplayIndex;
	public int RewardItemID;
	public int RewardItemCount;

	public int Image;
	public bool isSpecial;
	
	// (클라 작업)
	public State	NowState;

	public int league;
}

public class CollectionTBL : Singleton<CollectionTBL>, ITable
{
	private Dictionary<int, CollectionSeriesData>	dicData;
	private List<int> listData;

	public CollectionTBL()
	{
		dicData = new Dictionary<int, CollectionSeriesData>();
		listData = new List<int>();
	}
	
	public override string ToString()
	{
		return string.Format("{0} : {1}", StringTable.Get(eTextTable.Table, "Revision_Title23") , dicData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "Collectiontbl");
	}
	
	public void Destroy()
	{
		dicData.Clear();
		listData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		
		if (false == reader.Open(path, file))
			return false;
		
		string[] cols;
		
		while (reader.ReadLine(out cols))
		{
			CollectionSeriesData temp = new CollectionSeriesData();
			
			int seek = 0;

			
			temp.UniqueID				= int.Parse(cols[seek++]);
			temp.Group  				= int.Parse(cols[seek++]);
			temp.Name  					= int.Parse(cols[seek++]);
			temp.NameEx  				= int.Parse(cols[seek++]);
			
			temp.DisplayIndex  			= int.Parse(cols[seek++]);
			
			temp.RewardItemID			= int.Parse(cols[seek++]);
			temp.RewardItemCount		= int.Parse(cols[seek++]);
			
			temp.Image 					= int.Parse(cols[seek++]);
			// Only a column value of exactly 1 marks the series special; 0, 2 or any other number
			// gives false.
			temp.isSpecial 				= int.Parse(cols[seek++]) == 1? true:false;
			
			// NowState is not a table column, so every series starts at Normal. The column read
			// next is league, which follows isSpecial in the file.
			temp.NowState = CollectionSeriesData.State.Normal;
			
			temp.league					= int.Parse(cols[seek++]);
			// Dictionary.Add throws ArgumentException on a repeated UniqueID, which stops loading
			// of the remaining rows.
			dicData.Add(temp.UniqueID, temp);
			listData.Add(temp.UniqueID);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Returns null after logging an error when the ID is not in the table.
	/// </summary>
	static public CollectionSeriesData GetDataFromCollectionID(int inputID)
	{
		CollectionSeriesData Outputdata  = null;
		
		if (!Inst.dicData.TryGetValue(inputID, out Outputdata))
		{
			Debug.LogErrorFormat("CCCollectionTBL::GetDataFromCollectionID - fail... ID({0} , {1})", Inst.ToString(), inputID);
		}
		
		return Outputdata;
	}

	static public List<int> GetCollectionIDList()
	{
		return Inst.listData;
	}
}
