/*
 * Stores float rule values per difficulty level, loaded from "Table/GameRuleTable". Each row is
 * one GameRuleData entry with three difficulty columns. GetData indexes by the static level and
 * then the rule. level is a public static field, so other code can assign it directly as well as
 * through SetLevel. Either way the change applies to the next GetData call.
 */
using UnityEngine;
using System.Globalization;

public class GameRuleTBL : Singleton<GameRuleTBL>, ITable
{
    /// <summary>
    /// 기본 룰
    /// </summary>
    public static GameRuleLevel level = GameRuleLevel.Normal;

    // Table의 파일 저장
    private float[][] data;
    /// <summary>
    /// Data is a jagged array indexed as data[GameRuleLevel][GameRuleData], and every cell starts
    /// at 0.
    /// </summary>
    public GameRuleTBL()
    {
        data = new float[(int)GameRuleLevel.Max][];
        for (int i = 0; i < (int)GameRuleLevel.Max; i++)
        {
            data[i] = new float[(int)GameRuleData.Max];
        }
    }
    public override string ToString()
    {
        return string.Format("GameRule {0}", data.Length);
    }
    public bool Initialize()
    {
        // Initialize forces the level back to Normal, so any earlier choice is discarded.
        SetLevel(GameRuleLevel.Normal);
        return LoadData("Table/", "GameRuleTable");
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
            // Each row must have at least three numeric cells in invariant-culture format,
            // otherwise float.Parse throws.
            float veValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            float eValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            float nValue = float.Parse(tableItem[t++], CultureInfo.InvariantCulture);
            // The row's position determines its rule index. If the file has more rows than
            // GameRuleData.Max, the extras are logged without being stored.
            if (AddData(index, veValue, eValue, nValue) == false)
            {
                Debug.LogErrorFormat("GameRule {0} {1}", ToString(), (GameRuleData)index);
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
            if (type < (int)GameRuleData.Max)
            {
                data[(int)GameRuleLevel.VeryEasy][type] = veValue;
                data[(int)GameRuleLevel.Easy][type] = eValue;
                data[(int)GameRuleLevel.Normal][type] = nValue;
                // Only three values exist per rule, so Hard and VeryHard share the Normal value.
                data[(int)GameRuleLevel.Hard][type] = nValue;
                data[(int)GameRuleLevel.VeryHard][type] = nValue;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 레벨 설정
    /// </summary>
    public static void SetLevel(GameRuleLevel ruleLevel)
    {
        level = ruleLevel;
    }
    /// <summary>
    /// DataType Rule 데이터 획득(정적)
    /// </summary>
    public static float GetData(GameRuleData ruleValue)
    {
        // Rule values at or past Max log an error and yield 0f.
        if ((int)GameRuleData.Max <= (int)ruleValue)
        {
            Debug.LogErrorFormat("DataType GameRule 데이터 존재하지 않음: {0}, {1}, {2}", Inst.ToString(), level, ruleValue.ToString());
            return default(float);
        }

        return Inst.data[(int)level][(int)ruleValue];
    }
}
