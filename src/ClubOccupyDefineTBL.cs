/*
 * Holds thirteen integer settings read from the first line of a text table, indexed by the
 * ClubOccupyDefine enum. LoadData stores token i in slot i through AddData, and GetData reads a
 * slot back by casting the enum to its index.
 */
using UnityEngine;

public class ClubOccupyDefineTBL : Singleton<ClubOccupyDefineTBL>, ITable
{
    private int[] data;

    public ClubOccupyDefineTBL()
    {
        data = new int[13];
    }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubOccupyDefineTBL", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("Data/txt", "club_occupy_define");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        string[] tokens;
        int index;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        // Only the first line is read; for example a line "30 5 2" sets slots 0, 1 and 2 and
        // leaves slots 3 to 12 at zero.
        if (reader.ReadLine(out tokens))
        {
            for (index = 0; index < tokens.Length; index++)
            {
                // Tokens past the thirteenth are logged and skipped rather than failing the load.
                if (!AddData(index, int.Parse(tokens[index])))
                    Debug.LogErrorFormat("{0} - Wrong Enum Index {1}", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), (ClubOccupyDefine)index);
            }
        }

        reader.Close();
        return true;
    }

    private bool AddData(int index, int value)
    {
        if (index >= 0)
        {
            if (index < data.Length)
            {
                data[index] = value;
                return true;
            }
        }
        return false;
    }

    public static int GetData(ClubOccupyDefine type)
    {
        if (Singleton<ClubOccupyDefineTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("{0} - Wrong Enum Index {1}", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), type);
            return 0;
        }

        return Singleton<ClubOccupyDefineTBL>.Inst.data[(int)type];
    }
}
