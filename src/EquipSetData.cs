using System.Collections.Generic;
using UnityEngine;

// 장비 셋트 정보
public class EquipSetData
{
	public int uID; // 셋트 번호
	public int equipType;
	public int equupGrade;
	public int nameNO;
	public int descNO; // 데스크 NO
	/// <summary>
	/// Each unit carries its own setCount, so one set can hold several thresholds.
	/// </summary>
	public List<EquipSetUnit> setDatas;
}

// 장비 셋트 정보
public class EquipSetUnit
{
	public int setCount; // 셋트 적용갯수
	public AddStatData addStats; // 셋트 능력치
	public List<AddStatData> accAddStats; // 셋트 누적 능력치
	public bool isEffect; // 효과가 적용여부
}
