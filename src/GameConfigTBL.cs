/*
 * Holds a float table of game settings per difficulty. Rows are GameConfigType entries and each
 * row gives three difficulty columns from "Table/GameConfigTable". A static level picks which
 * difficulty array GetData reads. Because level is static, it survives Destroy. Initialize resets
 * level to Normal, so SetLevel calls only take effect if made after Initialize.
 */
using UnityEngine;
using System.Globalization;

public class GameConfigTBL : Singleton<GameConfigTBL>, ITable
{
    /// <summary>
    /// 기본 난이도
    /// </summary>
    private static GameConfigLevel level = GameConfigLevel.Normal;

    // Table의 파일 저장
    private float[][] data;
    /// <summary>
    /// Data is laid out as data[level][type], with every array sized from its enum's Max.
    /// </summary>
    public GameConfigTBL()
    {
        data = new float[(int)GameConfigLevel.Max][];
        for (int i = 0; i < (int)GameConfigLevel.Max; i++)
        {
            data[i] = new float[(int)GameConfigType.Max];
        }
    }
    public override string ToString()
    {
        return string.Format("GameConfig {0}", data.Length);
    }
    public bool Initialize()
    {
        // Any level chosen before Initialize is overwritten here.
        SetLevel(GameConfigLevel.Normal);
        return LoadData("Table/", "GameConfigTable");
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

        int index = 0;
        while (tr.ReadLine(out tableItem))
        {
            int t = 0;
            // Invariant culture makes "1.5" parse the same way whatever the device locale is.
            float veValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            float eValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            float nValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            // Row order is the GameConfigType index. Rows past Max are logged and skipped, but the
            // loop keeps reading.
            if (AddData(index, veValue, eValue, nValue) == false)
            {
                Debug.LogErrorFormat("GameConfig {0} {1}", ToString(), (GameConfigType)index);
            }

            index += 1;
        }

        tr.Close();
        return true;
    }
    private bool AddData(int type, float veValue, float eValue, float nValue)
    {
        if (0 <= type)
        {
            if (type < (int)GameConfigType.Max)
            {
                data[(int)GameConfigLevel.VeryEasy][type] = veValue;
                data[(int)GameConfigLevel.Easy][type] = eValue;
                data[(int)GameConfigLevel.Normal][type] = nValue;
                // Hard and VeryHard receive the Normal value, because the file carries only three
                // columns.
                data[(int)GameConfigLevel.Hard][type] = nValue;
                data[(int)GameConfigLevel.VeryHard][type] = nValue;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 레벨 설정
    /// </summary>
    public static void SetLevel(GameConfigLevel configLevel)
    {
        level = configLevel;
    }
    /// <summary>
    /// DataType Config 데이터 획득(정적)
    /// </summary>
    public static float GetData(GameConfigType configType)
    {
        // An out-of-range type logs an error and returns 0f, whatever the level is.
        if ((int)GameConfigType.Max <= (int)configType)
        {
            Debug.LogErrorFormat("DataType GameConfig 데이터 존재하지 않음: {0}, {1}, {2}", Inst.ToString(), level, configType.ToString());
            return default(float);
        }

        // The result depends on the current static level, so the same type can return different
        // values after SetLevel.
        return Inst.data[(int)level][(int)configType];
    }
}
