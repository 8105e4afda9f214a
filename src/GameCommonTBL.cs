/*
 * Keeps a fixed-size int array of shared game constants, one slot for each GameCommonData value,
 * filled from "Table/GameCommonTable". GetData reads a slot by its enum value, so Initialize must
 * run first. Slots the file never reaches keep their default of 0.
 */
using UnityEngine;

public class GameCommonTBL : Singleton<GameCommonTBL>, ITable
{
    // Table의 파일 저장
    private int[] data;

    //-----------------------------------------------------
    // ITable
    //-----------------------------------------------------
    public GameCommonTBL()
    {
        // The length comes from GameCommonData.Max, which makes the enum the only valid index
        // range.
        data = new int[(int)GameCommonData.Max];
    }
    public override string ToString()
    {
        return string.Format("Common 공통 테이블[{0}]", data.Length);
    }
    public bool Initialize()
    {
        return LoadData("Table/", "GameCommonTable");
    }
    public void Destroy()
    {
    }
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        string[] tableItem;

        if (tr.Open(path, file) == false)
        {
            return false;
        }

        // index serves both as the row counter and as the column read from that row.
        int index = 0;
        while (tr.ReadLine(out tableItem))
        {
            // A row with too few columns for its position ends the load. For example, the third
            // row (index 2) with only two columns stops reading there.
            if (index >= tableItem.Length)
            {
                break;
            }

            // Row n supplies its n-th column. Indexes past the array are rejected by AddData and
            // logged, and reading continues.
            if (AddData(index, int.Parse(tableItem[index])) == false)
            {
                Debug.LogErrorFormat("GameCommon {0}{1}", ToString(), (GameCommonData)index);
            }

            index += 1;
        }

        tr.Close();
        return true;
    }

    private bool AddData(int index, int value)
    {
        if (0 <= index)
        {
            if (index < data.Length)
            {
                data[index] = value;
                return true;
            }
        }

        return false;
    }

    //=======================================================
    // 정적 처리
    //=======================================================
    /// <summary>
    /// Common 데이터 획득(정적)
    /// </summary>
    /// <param name="ruleValue">타입 구분</param>
    public static int GetData(GameCommonData ruleValue)
    {
        // Any value at or beyond Max logs an error and returns 0.
        if (Inst.data.Length <= (int)ruleValue)
        {
            Debug.LogErrorFormat("Common 데이터 존재하지 않음: {0}, {1}", Inst.ToString(), ruleValue);
            return default(int);
        }

        return Inst.data[(int)ruleValue];
    }
}
