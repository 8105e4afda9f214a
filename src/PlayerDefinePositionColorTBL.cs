/*
 * Loads grade rows from a text table into a singleton list and maps a stat value to the row whose
 * inclusive min–max range contains it. Initialize must run before GetData, and Destroy empties the
 * list. Each line is parsed in a fixed column order: ID, grade text, color number, min, max,
 * alpha. When no range matches, GetData falls back to the first row, and it returns null when the
 * table is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

//============================================================
//
// PlayerDefinePositionColorTBL
//
//============================================================
public class PlayerDefinePositionColorTBL : Singleton<PlayerDefinePositionColorTBL>, ITable
{
	//------------------------------------------------------------
	//
	// メンバー変数
	//	
	//------------------------------------------------------------
	/// <summary>
	/// データー格納リスト
	/// </summary>
	private List<PlayerDefinePositionGradeData> lstData;



	//------------------------------------------------------------
	//
	// コンストラクタ
	//	
	//------------------------------------------------------------
	public PlayerDefinePositionColorTBL()
	{
		lstData = new List<PlayerDefinePositionGradeData>();
	}



	//------------------------------------------------------------
	//
	// ToString
	//
	//------------------------------------------------------------
	public new string ToString()
	{
		return string.Format("PlayerDefinePositionColorTBL リスト数 {0}", lstData.Count);
	}



	//------------------------------------------------------------
	//
	// Create〜Destroy
	//
	//------------------------------------------------------------
	/// <summary>
	/// 生成
	/// </summary>
	/// <returns></returns>
	public bool Initialize()
	{
		if (LoadData("TextData/", "PlayerDefinePositionColorTBL.tbl") == false)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	/// <returns></returns>
	public void Destroy()
	{
		lstData.Clear();
	}



	//------------------------------------------------------------
	//
	// データ読込
	//	
	//------------------------------------------------------------
	/// <summary>
	/// データ読込
	/// </summary>
	/// <param name="path">フォルダ名</param>
	/// <param name="file">ファイル名</param>
	/// <returns></returns>
	private bool LoadData(string path, string file)
	{
		//データ読込開始
		TableReader reader = new TableReader();
		// If the file cannot be opened, Initialize returns false and the list stays as it was.
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		//値取得文字列
		string[] data;

		while (true)
		{
			//1行読込
			if (reader.ReadLine(out data) == false)
			{
				break;
			}

			//読込用構造体生成
			PlayerDefinePositionGradeData pData = new PlayerDefinePositionGradeData();
			int nNo = 0;

			// Fields are read by a post-incremented index, so column order is fixed. A row with
			// fewer than six fields or a non-numeric field throws here instead of making LoadData
			// return false.
			pData.uID = int.Parse(data[nNo++]);
			pData.grade = data[nNo++];
			pData.colorNo = int.Parse(data[nNo++]);
			pData.min = int.Parse(data[nNo++]);
			pData.max = int.Parse(data[nNo++]);
			// InvariantCulture makes "0.5" parse the same way whatever the device locale is.
			pData.alpha = float.Parse(data[nNo++], CultureInfo.InvariantCulture);
			lstData.Add(pData);
		}

		//正常終了
		reader.Close();
		return true;
	}



	//------------------------------------------------------------
	//
	// 値の受け渡し
	//	
	//------------------------------------------------------------

	/// <summary>
	/// データ取得
	/// </summary>
	/// <param name="PitchStat"></param>
	/// <returns></returns>
	public static PlayerDefinePositionGradeData GetData(int PitchStat)
	{
		// The scan runs in file order and both bounds are inclusive, so overlapping ranges resolve
		// to the earliest row. For example, with rows 0–49 and 50–99, a PitchStat of 50 returns
		// the second row.
		foreach(PlayerDefinePositionGradeData lp in Singleton<PlayerDefinePositionColorTBL>.Inst.lstData)
		{
			if(lp.min <= PitchStat && PitchStat <= lp.max)
			{
				return lp;
			}
		}

		if(Singleton<PlayerDefinePositionColorTBL>.Inst.lstData != null) { 
			if(0 < Singleton<PlayerDefinePositionColorTBL>.Inst.lstData.Count)
			{
				// A value outside every range, such as 150 with the rows above, gets the first
				// loaded row instead of null.
				return Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[0];
			}
		}

		return null;
	}
}
