/*
 * Loads colour rows into a dictionary keyed by uID and serves them through static getters on the
 * singleton instance. GetData is the single lookup. GetColor, GetUIColor, GetHaxColor and
 * GetString build on it and fall back to white, or to a fixed string for GetHaxColor, when the ID
 * is unknown; GetData has already logged an error by then. The enum-typed helpers cast their enum
 * to int, so each enum value must equal some row's uID. Initialize must run before any lookup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class ContentsColorTBL : Singleton<ContentsColorTBL>, ITable
{
	/// <summary>
	/// Table uIDs of the common colours, passed as ints to GetColor.
	/// </summary>
	public static class Type
	{
		public const int COMMON = 8;
		public const int COMMON_YELLOW = 22;
		public const int BROWN = 7;
	}

	/// <summary>
	/// Table uIDs of the club war's colours: open, and not open.
	/// </summary>
	public static class CONTENTS_COLOR_TBL
	{
		public const int ClubWar = 31;
		public const int NotActive = 32;
	}

	Dictionary<int, ContentsColorData> dicData;

	public ContentsColorTBL()
	{
		dicData = new Dictionary<int, ContentsColorData>(); 
	}

	public override string ToString()
	{
		return string.Format(Module1.kg<string>(1357954816u), dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData(Module1.ke<string>(885964087u), Module1.kf<string>(1368554444u));
	}

	public void Destroy()
	{
		dicData.Clear();
	}
    
	bool LoadData(string path, string file)
	{
        var reader = new TableReader();

		if(reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] list;
		while (reader.ReadLine(out list))
		{
			var data = new ContentsColorData();
			
			int i=0;

			data.uID = int.Parse(list[i++]);
			data.name = list[i++];

			// Components are parsed with the invariant culture so a decimal point reads the same
			// on every device locale. Alpha is not read, so new Color(r, g, b) sets it to 1.
			float r = float.Parse(list[i++], CultureInfo.InvariantCulture);
			float g = float.Parse(list[i++], CultureInfo.InvariantCulture);
			float b = float.Parse(list[i++], CultureInfo.InvariantCulture);

			data.color = new Color(r, g, b);
			// Dictionary.Add throws on a duplicate uID, which aborts the load.
			dicData.Add(data.uID, data);
		}
		
		reader.Close();
		return true;
	}

	public static Color GetColor(int uID)
	{
		var data = ContentsColorTBL.GetData(uID);
		if(data == null)
			return new Color(1f, 1f, 1f);

		return data.color;
	}

	public static UIColor GetUIColor(int uID)
	{
		var data = ContentsColorTBL.GetData(uID);
		if(data == null)
			return new UIColor(1f, 1f, 1f);

		return data.uiColor;
	}

	public static string GetHaxColor(int uID)
	{
		var data = ContentsColorTBL.GetData(uID);
		if(data == null)
			return Module1.kf<string>(1511296921u);

		return data.haxColor;
	}

	/// <summary>
	/// Formats text in the colour of uID through UIColor.ToString(string); an unknown ID gives
	/// white.
	/// </summary>
	public static string GetString(int uID, string text)
	{
		return ContentsColorTBL.GetUIColor(uID).ToString(text);
	}

	public static ContentsColorData GetData(int uID)
	{
		ContentsColorData data = null;
		if(Singleton<ContentsColorTBL>.Inst.dicData.TryGetValue(uID, out data) == false)
		{
			Debug.LogErrorFormat(Module1.kg<string>(58970047u),
					Singleton<ContentsColorTBL>.Inst.ToString(), uID);
			return null;
		}

		return data;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so changes made by callers alter the table itself.
	/// </summary>
	public static Dictionary<int, ContentsColorData> GetDicData()
	{
		return Singleton<ContentsColorTBL>.Inst.dicData;
	}

	public static Color GetColor_Grade(ContentsColorData.Color_Grade grade)
	{
		return ContentsColorTBL.GetColor((int)grade);
	}

	public static Color GetColor_PlayStyle(ContentsColorData.Color_PlayStyle style)
	{
		return ContentsColorTBL.GetColor((int)style);
	}

	public static Color GetColor_Signature(ContentsColorData.Color_Signature signature)
	{
		return ContentsColorTBL.GetColor((int)signature);
	}
}
