/*
 * Loads per-part visual effect settings for equipment sets from a table and serves them through
 * static calls on the singleton. Each row is parsed into an EquipSetEffectData and stored by its
 * UID, and rows with a positive setUID are also appended to that set's list in row order. Lookups
 * go by UID, by set and part UID together, or by part UID alone, and GetDicData hands out the
 * grouped dictionary itself. Initialize must run first, and Destroy must come before any reload
 * because loading uses Dictionary.Add.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;


public class EquipSetEffectData
{
	// uID / 세트UID / 파츠UID / RimC / RimP / 이펙트텍스쳐파일 / 이펙트C / 이펙트 사이즈
	public int UID;
	public int setUID;
	public int partsUID;
	/// <summary>
	/// Color channels hold Unity's 0 to 1 range, converted from the table's values by dividing by
	/// 255.
	/// </summary>
	public Color partsEffectRimColor;
	public float partsEffectRimPower;
	public string itemEffectTexture;
	public Color itemEffectTintColor;
	public float itemEffectSize;

    public EquipSetEffectData()
    {

    }
}


public class EquipSetEffectTBL : Singleton<EquipSetEffectTBL>, ITable
{	
	// 리스트 테이블 변수----------------------------------
	Dictionary<int, EquipSetEffectData> dicData;
	/// <summary>
	/// Set UID to its effect rows in table order; no duplicate check is made before appending.
	/// </summary>
	Dictionary<int, List<EquipSetEffectData>> dicSetData;
	
	public EquipSetEffectTBL()
	{
        dicData = new Dictionary<int, EquipSetEffectData>();
		dicSetData = new Dictionary<int, List<EquipSetEffectData>>();
    }
	
	public override string ToString()
	{
		return $"EquipSetEffectTBL: {(dicData.Count)}";
	}
	
	public bool Initialize()
	{
		return LoadData("TeamTable", "Table_EquipSetEffectList");
	}
	
	public void Destroy()
	{
		dicData.Clear();
		dicSetData.Clear();
	}
	
	#region Main
	bool LoadData(string path, string file)
	{
		string[] column_dat;
		int column;
		
		EquipSetEffectData data;
		List<EquipSetEffectData> setList;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }
        while (reader.ReadLine(out column_dat))
		{
            column = 0;

			data = new EquipSetEffectData();
			data.UID = int.Parse(column_dat[column++]);
			// Column 1 is skipped without being stored.
			++column;
			data.setUID = int.Parse(column_dat[column++]);
			data.partsUID = int.Parse(column_dat[column++]);
			data.partsEffectRimColor = new Color();
			// InvariantCulture keeps the dot as the decimal separator on any device locale;
			// dividing by 255 turns a cell of 128 into about 0.502.
			data.partsEffectRimColor.r = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.partsEffectRimColor.g = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.partsEffectRimColor.b = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.partsEffectRimColor.a = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			// Rim power and effect size are kept as read, without scaling.
			data.partsEffectRimPower = float.Parse(column_dat[column++], CultureInfo.InvariantCulture);
			data.itemEffectTexture = column_dat[column++];
			data.itemEffectTintColor = new Color();
			data.itemEffectTintColor.r = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.itemEffectTintColor.g = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.itemEffectTintColor.b = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.itemEffectTintColor.a = float.Parse(column_dat[column++], CultureInfo.InvariantCulture) / 255f;
			data.itemEffectSize = float.Parse(column_dat[column++], CultureInfo.InvariantCulture);

			// A repeated UID makes Dictionary.Add throw and ends the load.
			dicData.Add(data.UID, data);

#region 파츠 셋 리스트 넣기
			if(0 < data.setUID)
			{
				setList = null;
				if (dicSetData.TryGetValue(data.setUID, out setList) == false)
				{
					setList = new List<EquipSetEffectData>();
					dicSetData.Add(data.setUID, setList);
				}

				setList.Add(data);
			}
#endregion
		}

        reader.Close();

		return true;
	}
	#endregion
	
	#region Method
		
	public static EquipSetEffectData GetData(int uID)
	{
		EquipSetEffectData data = null;
		if (Singleton<EquipSetEffectTBL>.Inst.dicData.TryGetValue(uID, out data) == false)
		{
			// data가 없을 경우
			Debug.LogErrorFormat("!! Error Table {0}  uID : {1}", Singleton<EquipSetEffectTBL>.Inst.ToString(), uID);
		}
		return data;
	}

	// 파츠 아이템 UID로 세트 데이터 가져오기
	public static EquipSetEffectData GetData_ItemUID(int setUID, int partsUID)
	{
		// Walks every set instead of indexing by key, returning the first row in the matching set
		// whose partsUID equals the argument, or null without logging when nothing matches.
		Dictionary<int, List<EquipSetEffectData>>.Enumerator matchData = Singleton<EquipSetEffectTBL>.Inst.dicSetData.GetEnumerator();
		KeyValuePair<int, List<EquipSetEffectData>>	resultData;
		int iLoop;

		while (matchData.MoveNext())
		{
			resultData = matchData.Current;
			if(setUID != resultData.Key) continue;

			for(iLoop = 0; iLoop < resultData.Value.Count; iLoop++)
			{
				if(resultData.Value[iLoop].partsUID != partsUID) continue;

				return resultData.Value[iLoop];
			}
		}
		return null;
	}

    /// <summary>
    /// Ignores set membership and returns the first row with this partsUID in dictionary
    /// enumeration order, so a part under two sets yields whichever is met first; rows with setUID
    /// zero or below are never found here.
    /// </summary>
    public static EquipSetEffectData GetData_ItemUID(int partsUID)
    {
        Dictionary<int, List<EquipSetEffectData>>.Enumerator matchData = Singleton<EquipSetEffectTBL>.Inst.dicSetData.GetEnumerator();
        KeyValuePair<int, List<EquipSetEffectData>> resultData;
        int iLoop;

        while (matchData.MoveNext())
        {
            resultData = matchData.Current;

            for (iLoop = 0; iLoop < resultData.Value.Count; iLoop++)
            {
                if (resultData.Value[iLoop].partsUID != partsUID) continue;

                return resultData.Value[iLoop];
            }
        }
        return null;
    }

	// 세트정보 가져오기
	public static Dictionary<int, List<EquipSetEffectData>> GetDicData()
	{
		// Returns the live dictionary rather than a copy, so callers that modify it change the
		// table's data.
		return Singleton<EquipSetEffectTBL>.Inst.dicSetData;
	}

	#endregion
}
