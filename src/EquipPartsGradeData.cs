/*
 * Plain data rows for equipment grades: for each grade and type, the experience, cost, probability
 * and restore values, plus a list of transcend item requirements.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPartsTranscendData
{
	public int equipGrade;
	public int equipType;
	public int itemID;
	public int itemCount;
}
public class EquipPartsGradeData
{
	public int equipGrade;
	public int equipType;
	public int addExpPoint;
	public int maxExpPoint;
	public List<EquipPartsTranscendData> lstTranscends;
	public int needCostGold;
	public int needCostCash;
	public int probability;
	public int failExpPoint;
	public int restoreExpPoint;
	public int restoreCostType;
	public int restoreCost;

	public int percent
	{
		get
		{
			// Integer division drops the fraction, so a probability of 2500000 gives 2 and
			// anything under 1000000 gives 0.
			return this.probability/1000000;
		}
	}
	public EquipPartsGradeData()
	{
		lstTranscends = new List<EquipPartsTranscendData>();
	}
}
