/*
 * Reads a single row of float penalties into an array with one slot per PositionPenaltyType, and
 * returns values by type. Column n of the first row fills slot n; later rows are never read. The
 * array is sized from PositionPenaltyType.Max at construction and is never cleared.
 */
using System.Globalization;
using UnityEngine;


public class PlayerDefinePositionPenaltyTBL : Singleton<PlayerDefinePositionPenaltyTBL>, ITable
{
    private float[] data;

    public PlayerDefinePositionPenaltyTBL()
    {
        data = new float[(int)PositionPenaltyType.Max];
    }

    public new string ToString()
    {
        return string.Format("<PlayerDefinePositionPenaltyTBL>\ndata.Length : {0}\n", data.Length);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerdefinepositionpenalty.tbl");
    }

    /// <summary>
    /// Destroy leaves the array alone, so the loaded values stay in place.
    /// </summary>
    public void Destroy()
    {
        ;
    }

    private bool LoadData(string path, string file)
    {
        string[] szWord;
        int pos = 0;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        // Only the first line is read. If the file yields no line, every slot keeps its default of
        // 0.
        if (reader.ReadLine(out szWord))
        {
            pos = 0;
            while (pos < szWord.Length)
            {
                // A row with more columns than slots fails the load: with Max = 3, the fourth
                // column has index 3, AddData rejects it, and the method returns false. Slots
                // before it keep the values already written.
                if (!AddData(pos, float.Parse(szWord[pos], CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("{0} Invalid param ({1})", ToString(), (PositionPenaltyType)pos);
                    return false;
                }

                ++pos;
            }
        }

        reader.Close();

        return true;
    }

    private bool AddData(int index, float value)
    {
        if (0 <= index && index < data.Length)
        {
            data[index] = value;

            return true;
        }

        return false;
    }

    public static float GetData(PositionPenaltyType type)
    {
        // Only indexes at or past the array's end are caught. In that case the error is logged and
        // 0.0f is returned.
        if (Singleton<PlayerDefinePositionPenaltyTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("{0} Invalid param uID({1})", Singleton<PlayerDefinePositionPenaltyTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<PlayerDefinePositionPenaltyTBL>.Inst.data[(int)type];
    }
}
