/*
 * Loads one row of integer settings from Season_Homerun_Define into a fixed array of 21 slots,
 * where each column's position is its slot. LoadData parses the first line through AddData.
 * GetData casts an enum value to a slot index on the singleton instance and returns 0, with a
 * logged error, when that index is past the end.
 */
using UnityEngine;

// 시즌홈런 정의
public enum SeasonHomerunDefineTBLType
{
	/// <summary>
	/// Members take the values 0 through 4 in declaration order.
	/// </summary>
	LimitSeconds,								// 파괴 제한 시간
	LeaveSeconds,								// 대기 시간
    FireballDamage,                             // 파이어볼 대미지
    FireballCountDown,                          // 파이어볼 카운트다운
	ScoreAddComboList,							// 추가 점수 리스트
};

//----------------------------------------------------------------------
// 시즌홈런 정의
//----------------------------------------------------------------------
public class SeasonHomerunDefineTBL : Singleton<SeasonHomerunDefineTBL>, ITable
{
	private int[] data;

//----------------------------------------------------------------------
	public SeasonHomerunDefineTBL() 
	{
		// Slots the file does not fill stay 0. For example, a row of 3 values sets slots 0 to 2
		// and leaves 3 to 20 at 0.
		this.data = new int[21];
	}

//----------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("Name:{0}, Size:{1}", "SeasonHomerun Define", data.Length);
	}

//----------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData(TBL.PATH, "Season_Homerun_Define");
	}

//----------------------------------------------------------------------
	public void Destroy()
	{
	}

//----------------------------------------------------------------------
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] textLine;
		int index;

		if (reader.Open(path, file, false) == false)
			return false;

		// Only the first line is read; any further lines are ignored.
		if (reader.ReadLine(out textLine) == true)
		{
			for(index = 0; index < textLine.Length; ++index)
			{
				// A non-numeric column makes int.Parse throw and ends the load. A rejected index
				// is only logged, and the loop goes on to the next column.
				if (AddData(index, int.Parse(textLine[index])) == false)
					Debug.LogErrorFormat("Table({0}) invalid : index({1})", ToString(), (SeasonHomerunDefine)index);
			}
		}

		reader.Close();
		return true;
	}

//----------------------------------------------------------------------
	private bool AddData(int index, int value)
	{
		if (0 <= index)
		{
			// Columns past slot 20 are rejected, so LoadData logs them instead of writing past the
			// array.
			if (index >= data.Length)
				return false;

			data[index] = value;
			return true;
		}

		return false;
	}

//----------------------------------------------------------------------
	public static int GetData(SeasonHomerunDefine type)
	{
		if (Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("Table({0}) nodata : type({1})", Inst.ToString(), type);
            return 0;
        }

        return Inst.data[(int)type];
    }
}
