/*
 * Loads the Season_Homerun_AI table into a lookup from each difficulty to its rows of min, max and
 * value, with each difficulty's rows sorted by min. Initialize opens the file through TableReader,
 * LoadData parses every row, AddData puts each row under its difficulty, and SortData orders every
 * group once all rows are in. GetData reads the singleton instance's dictionary, so Initialize
 * must have run first, and Destroy empties it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonHomerunAIData
{
	/// <summary>
	/// Holds one table row's three integers; only min takes part in ordering.
	/// </summary>
	public class Random
	{
		public int min;
		public int max;
		public int value;

		/// <summary>
		/// Orders by min alone, ascending. Rows with equal min compare as 0, and List.Sort is not
		/// stable, so their order after Sort is not guaranteed.
		/// </summary>
		public static int Compare(Random left, Random right)
		{
			if (left.min > right.min)
				return 1;

			if (left.min < right.min)
				return -1;

			return 0;
		}
	}

	public int difficult { get; private set; }
	public List<Random> randoms { get; private set; }

	public SeasonHomerunAIData(int difficult) 
	{
		this.difficult = difficult;
		this.randoms = new List<Random>();
	}

	public void Sort() 
	{
		randoms.Sort(Random.Compare);
	}
}

//----------------------------------------------------------------------
// SeasonHomerunAI 데이터
//----------------------------------------------------------------------
public class SeasonHomerunAITBL : Singleton<SeasonHomerunAITBL>, ITable
{
	/// <summary>
	/// Keyed by difficult. Each value collects every row with that difficult, even when those rows
	/// are not next to each other in the file.
	/// </summary>
	private Dictionary<int, SeasonHomerunAIData> dicData;

//----------------------------------------------------------------------
	public SeasonHomerunAITBL() 
	{
		dicData = new Dictionary<int, SeasonHomerunAIData>();
    }

//----------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("Name:{0}, Size:{1}", "SeasonHomerun AI", dicData.Count);
	}

//----------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData(TBL.PATH, "Season_Homerun_AI");
	}

//----------------------------------------------------------------------
	public void Destroy()
	{
		dicData.Clear();
	}

//----------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] textLine;

		SeasonHomerunAIData.Random random;
		int index, difficult;

		// A failed open returns false before any row is read. Nothing clears dicData here, so
		// loading again without Destroy appends the rows a second time.
		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out textLine) == true)
		{
			index = 0;

			// Columns are read by position: difficult, min, max, value. A non-numeric field makes
			// int.Parse throw, and a short row throws on indexing.
			difficult = int.Parse(textLine[index++]);

			random      = new SeasonHomerunAIData.Random();
			random.min  = int.Parse(textLine[index++]);
			random.max  = int.Parse(textLine[index++]);
			random.value= int.Parse(textLine[index++]);

			// 테이블 정보 추가
			AddData(difficult, random);
		}

		// 정렬
		SortData();

		reader.Close();
		return true;
	}

//----------------------------------------------------------------------
	private void AddData(int difficult, SeasonHomerunAIData.Random random)
	{
		SeasonHomerunAIData data = null;

		// The first row of a difficulty creates its group, and later rows with the same difficult
		// are added to that same list.
		if(dicData.TryGetValue(difficult, out data) == false)
		{
			dicData.Add(difficult, data = new SeasonHomerunAIData(difficult));
		}

		data.randoms.Add(random);
	}

//----------------------------------------------------------------------
	private void SortData()
	{
		foreach(var value in dicData)
		{
			value.Value.Sort();
		}
	}

//----------------------------------------------------------------------
	public static SeasonHomerunAIData GetData(int difficult)
	{
		SeasonHomerunAIData data;

		// A missing difficulty logs an error and returns null, so callers must check the result.
		if (Inst.dicData.TryGetValue(difficult, out data) == false)
		{
			Debug.LogErrorFormat("Table({0}) nodata : difficult({1})", Inst.ToString(), difficult);
            return null;
		}

		return data;
    }
}
