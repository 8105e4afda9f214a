/*
 * Builds two indexes over the CollectionListtbl rows while loading. One maps a collection ID to
 * the rows listed under it, and the other maps a card ID to the collection IDs that use that card.
 * Both are sorted dictionaries, so keys enumerate in ascending order. The static getters hand back
 * the stored lists themselves, so changes a caller makes, such as setting IsActive, persist in the
 * table.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionListItemData
{
	public int UniqueID;
	public int CardUID;
	public byte CardEnchantValue;
	public byte CardRankValue;
	/// <summary>
	/// IsActive and InvenCardUID are not read from the table; loading sets them to false and 0.
	/// </summary>
	public bool IsActive;
	
	public int InvenCardUID;
}

public class CollectionListTBL : Singleton<CollectionListTBL>, ITable
{
	/// <summary>
	/// Several rows may share one collection UniqueID, and each key holds all of them in file
	/// order. ToString therefore counts collections, not rows.
	/// </summary>
	private SortedDictionary<int, List<CollectionListItemData>>	dicCollectionList;
	private SortedDictionary<int, List<int>>	dicSortCardID_CollectionList;
	
	public CollectionListTBL()
	{
		dicCollectionList = new SortedDictionary<int, List<CollectionListItemData>>();
		dicSortCardID_CollectionList = new SortedDictionary<int, List<int>>();
	}
	
	public override string ToString()
	{		
		return string.Format("{0} : {1}", StringTable.Get(eTextTable.Table, "Revision_Title23") , dicCollectionList.Count);
	}
	
	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "CollectionListtbl");
	}
	
	public void Destroy()
	{
		dicCollectionList.Clear();
		dicSortCardID_CollectionList.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		
		if (false == reader.Open(path, file))
			return false;
		
		string[] cols;
		
		while (reader.ReadLine(out cols))
		{
			CollectionListItemData temp = new CollectionListItemData();

			int seek = 0;
			
			temp.UniqueID				= int.Parse(cols[seek++]);
			temp.CardUID 				= int.Parse(cols[seek++]);
			temp.CardEnchantValue		= byte.Parse(cols[seek++]);
			temp.CardRankValue			= byte.Parse(cols[seek++]);
			
			temp.IsActive				= false;
			
			temp.InvenCardUID	= 0;
			
			// Every row is indexed under both keys. A card that appears in two rows of one
			// collection therefore lists that collection ID twice.
			pushCardID(temp.CardUID, temp.UniqueID);
			push(temp.UniqueID, temp);
		}
		
		reader.Close();
		
		return true;
	}

	/// <summary>
	/// Appends to the list for the key, creating and registering the list on first use. pushCardID
	/// follows the same pattern for the card index.
	/// </summary>
	void push(int InputKey,  CollectionListItemData InputValue)
	{
		List<CollectionListItemData> o_list	=	null	;
		
		if (dicCollectionList.TryGetValue(InputKey, out o_list))
		{
			o_list.Add(InputValue);
		}
		else
		{
			o_list = new List<CollectionListItemData>();
			o_list.Add(InputValue);
			dicCollectionList.Add(InputKey, o_list);
		}
	}
	
	void pushCardID(int InputCardIDKey, int InputCollectionIDValue)
	{
		List<int> Outputlist = null;
		
		if(dicSortCardID_CollectionList.TryGetValue(InputCardIDKey, out Outputlist))
		{
			Outputlist.Add(InputCollectionIDValue);
		}
		else
		{
			Outputlist = new List<int>();
			Outputlist.Add(InputCollectionIDValue);
			dicSortCardID_CollectionList.Add(InputCardIDKey, Outputlist);
		}
	}
	
	/// <summary>
	/// Returns null after logging an error when the collection ID has no rows.
	/// </summary>
	static public List<CollectionListItemData> GetDataFromCollectionID(int inputID)
	{
		List<CollectionListItemData> Outputlist = null;
			
		if (!Inst.dicCollectionList.TryGetValue(inputID, out Outputlist))
		{
			Debug.LogErrorFormat("CCCollectionListTBL::GetDataFromCollectionID - fail... ID({0} , {1})", Inst.ToString(), inputID);
		}
		
		return Outputlist;
	}
	
	static public List<int> GetCollectionID2CardID(int InputCardID)
	{
		List<int> Outputlist = null;
		
		if (Inst.dicSortCardID_CollectionList.TryGetValue(InputCardID, out Outputlist))
		{
			Debug.LogFormat("CCCollectionListTBL::GetCollectionID2CardID - fail... ID({0})", InputCardID);
		}
		
		return Outputlist;
	}
}
