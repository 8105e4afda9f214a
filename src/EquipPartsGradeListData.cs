/*
 * Groups the grade rows that share one equipGrade, in the order they are added.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPartsGradeListData
{
	public int equipGrade;
	public List<EquipPartsGradeData> lstData;
	public EquipPartsGradeListData(int _equipGrade)
	{
		equipGrade = _equipGrade;
		lstData = new List<EquipPartsGradeData>();
	}
	public void Add(EquipPartsGradeData data)
	{
		lstData.Add(data);
	}
}
