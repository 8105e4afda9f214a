/*
 * Loads equipment grade rows from a table file and groups them by equipGrade into lists held in a
 * dictionary. LoadData parses each row and passes it to AddData, which keeps the current grade's
 * list between calls, so runs of the same grade skip the lookup. GetDataList finds a grade's list,
 * and GetData then scans it for the first row with the given equipType. Both log an error and
 * return null when nothing matches, and Initialize must run before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EquipPartsGradeTBL : Singleton<EquipPartsGradeTBL>, ITable
{
	Dictionary<int, EquipPartsGradeListData> dicData;
	
	public EquipPartsGradeTBL()
	{
		dicData = new Dictionary<int, EquipPartsGradeListData>();
	}
	public override string ToString()
	{
		return string.Format(Module1.kg<string>(2975980503u), dicData.Count);
	}
	public bool Initialize()
	{
		return LoadData(Module1.kg<string>(2944297942u), Module1.kf<string>(2574999067u));
	}
	public void Destroy()
	{
		dicData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(reader.Open(path, file, false)==false)
			return false;
		
		int lstKey = 0;
		EquipPartsGradeListData lstData = null;
		string[] list;
		while(reader.ReadLine(out list))
		{
			EquipPartsGradeData data = new EquipPartsGradeData();
			int i=0;
			data.equipGrade = int.Parse(list[i++]);
			data.equipType = int.Parse(list[i++]);
			data.addExpPoint = int.Parse(list[i++]);
			data.maxExpPoint = int.Parse(list[i++]);
			// Each row carries exactly three itemID and itemCount pairs. Pairs with an itemID of 0
			// or below are read but not stored, so lstTranscends holds zero to three entries.
			for(int n=0;n<3;n++)
			{
				int itemID = int.Parse(list[i++]);
				int itemCount = int.Parse(list[i++]);
				if(0<itemID)
				{
					EquipPartsTranscendData partsTranscend = new EquipPartsTranscendData();
					partsTranscend.equipGrade = data.equipGrade;
					partsTranscend.equipType = data.equipType;
					partsTranscend.itemID = itemID;
					partsTranscend.itemCount = itemCount;
					data.lstTranscends.Add(partsTranscend);
				}
			}
			data.needCostGold = int.Parse(list[i++]);
			data.needCostCash = int.Parse(list[i++]);
			// The file fixes this column order: restoreCostType and restoreCost come before
			// restoreExpPoint, which differs from the field order.
			data.probability = int.Parse(list[i++]);
			data.failExpPoint = int.Parse(list[i++]);
			data.restoreCostType = int.Parse(list[i++]);
			data.restoreCost = int.Parse(list[i++]);
			data.restoreExpPoint = int.Parse(list[i++]);
			
			AddData(data, ref lstKey, ref lstData);
		}
		reader.Close();
		return true;
	}
	void AddData(EquipPartsGradeData data, ref int lstKey, ref EquipPartsGradeListData lstData)
	{
		if(lstData==null)
		{
			lstKey = data.equipGrade;
			// A grade seen earlier in the file gets its existing list back, so its rows need not
			// sit together in the file.
			if(dicData.TryGetValue(lstKey, out lstData)==false)
			{
				lstData = new EquipPartsGradeListData(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}
		else if(lstKey!=data.equipGrade)
		{
			lstKey = data.equipGrade;
			if(dicData.TryGetValue(lstKey, out lstData)==false)
			{
				lstData = new EquipPartsGradeListData(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}
		
		lstData.Add(data);
	}
	public static EquipPartsGradeListData GetDataList(int equipGrade)
	{
		EquipPartsGradeListData value = null;
		if(Singleton<EquipPartsGradeTBL>.Inst.dicData.TryGetValue(equipGrade, out value)==false)
		{
			Debug.LogErrorFormat(Module1.kg<string>(2548386709u),
			                     Singleton<EquipPartsGradeTBL>.Inst.ToString(), equipGrade);
			return null;
		}
		
		return value;
	}
	
	public static EquipPartsGradeData GetData(int equipGrade, int equipType)
	{
		EquipPartsGradeListData list = GetDataList(equipGrade);
		
		if(list!=null)
		{
			foreach(var iter in list.lstData)
			{	
				
				if(iter.equipType != equipType)
					continue;
				
				return iter;
			}
		}
		
		// Reached both when the grade is missing and when no row of that grade has the type. A
		// missing grade therefore logs twice, once here and once in GetDataList.
		Debug.LogErrorFormat(Module1.kg<string>(4115970252u),
		                     Singleton<EquipPartsGradeTBL>.Inst.ToString(), equipGrade, equipType);
		
		return null;
	}
}
