/*
 * Loads enchant-level visual rows into a list in file order and maps an enchant value to the row
 * whose inclusive range holds it. Initialize reads the tab-separated file through TableReader,
 * GetData scans the list on the shared Singleton instance, and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDefineEnchantData
{
    public int uID = 0;
    public int enchant_min = 0;
    public int enchant_max = 0;
    public string enchantBorder_L = null;
    public string effectEnchantBorder_L = null;
    public string enchantBorder_S = null;
    public string effectEnchantBorder_S = null;
    public string enchantIcon_L = null;
    public string effectEnchantIcon_L = null;
    public string enchantIcon_S = null;
    public string effectEnchantIcon_S = null;
}

public class PlayerDefineEnchantTBL : Singleton<PlayerDefineEnchantTBL>, ITable
{
    private List<PlayerDefineEnchantData> lstData;

    public PlayerDefineEnchantTBL()
    {
        lstData = new List<PlayerDefineEnchantData>();
    }

    override public string ToString()
    { return string.Format("PlayerDefineEnchantTBL {0}", this.lstData.Count); }
    public bool Initialize() { return LoadData(Const.Path.periodic_tables_folder, "playerDefine_enchant.tsv"); }
    public void Destroy() { this.lstData.Clear(); }

    /// <summary>
    /// Reads eleven columns per row in a fixed order; a short row or a non-numeric number column
    /// throws, and only a failed Open returns false. Calling it twice without Destroy appends every
    /// row again.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
        { return false; }

        string[] strs;
        PlayerDefineEnchantData data;
        int n;
        while (reader.ReadLine(out strs) == true)
        {
            n = 0;
            data = new PlayerDefineEnchantData();
            data.uID = int.Parse(strs[n++]);
            data.enchant_min = int.Parse(strs[n++]);
            data.enchant_max = int.Parse(strs[n++]);
            data.enchantBorder_L = (strs[n++]);
            data.effectEnchantBorder_L = (strs[n++]);
            data.enchantBorder_S = (strs[n++]);
            data.effectEnchantBorder_S = (strs[n++]);
            data.enchantIcon_L = (strs[n++]);
            data.effectEnchantIcon_L = (strs[n++]);
            data.enchantIcon_S = (strs[n++]);
            data.effectEnchantIcon_S = (strs[n++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Both bounds are inclusive and the first matching row in file order wins, so with rows 0-3
    /// and 4-7 an enchant of 4 returns the second row, and where ranges overlap the earlier row
    /// shadows the later one. Returns null with no log when nothing matches.
    /// </summary>
    static public PlayerDefineEnchantData GetData(int enchant)
    {
        foreach (PlayerDefineEnchantData data in Singleton<PlayerDefineEnchantTBL>.Inst.lstData)
        {
            if ((enchant >= data.enchant_min) == true &&
                (data.enchant_max >= enchant) == true)
            { return data; }
        }

        return null;
    }
}
