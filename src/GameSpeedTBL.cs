/*
 * Keeps one float per GameSpeedType, loaded from "Table/GameSpeedTable" into an array sized by
 * that enum. GetData returns the value for a type, and slots that were never loaded stay 0.
 */
using UnityEngine;
using System.Globalization;

public class GameSpeedTBL : Singleton<GameSpeedTBL>, ITable
{
    // Table의 파일 저장
    private float[] data;

    //-----------------------------------------------------
    // ITable
    //-----------------------------------------------------
    public GameSpeedTBL()
    {
        // The array length follows GameSpeedType.Max, so the enum defines the valid range.
        data = new float[(int)GameSpeedType.Max];
    }
    public override string ToString()
    {
        return string.Format("GameSpeed 테이블[{0}]", data.Length);
    }
    public bool Initialize()
    {
        return LoadData("Table/", "GameSpeedTable");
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

        // dataIndex is both the row count and the column taken from each row.
        int dataIndex = 0;
        while (tr.ReadLine(out tableItem))
        {
            // Loading stops at the first row that has no column at its own position. For example,
            // the second row (index 1) with one cell ends the loop.
            if (dataIndex >= tableItem.Length)
            {
                break;
            }

            // Only the diagonal cell of each row is read, so row n contributes column n, parsed
            // with invariant culture.
            if (AddData(dataIndex, float.Parse(tableItem[dataIndex], CultureInfo.InvariantCulture)) == false)
            {
                Debug.LogErrorFormat("GameConfig {0} {1}", ToString(), (GameSpeedType)dataIndex);
            }

            dataIndex += 1;
        }

        tr.Close();
        return true;
    }

    private bool AddData(int index, float value)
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
    public static float GetData(GameSpeedType type)
    {
        // Types at or beyond the array length log an error and return 0f.
        if (Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("GameSpeed 데이터 존재하지 않음: {0}, {1}", Inst.ToString(), type);
            return default(float);
        }

        return Inst.data[(int)type];
    }
}
