/*
 * Builds versus-mode reward item lists from a table file, grouped under an integer key packed from
 * mode, inning and result codes, and returns them either whole or as a random subset. LoadData
 * parses each row and passes it to AddRewardItem, which keeps the last key and list in ref locals
 * so consecutive rows with the same key reuse one list. At lookup, game enums are mapped to the
 * file's numeric codes and packed by the same MakeKey so they match the stored keys.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class VersusGameResultItemTBL : Singleton<VersusGameResultItemTBL>, ITable
{
    private Dictionary<int, List<ItemUnit>> dicData;

    public VersusGameResultItemTBL()
    {
        dicData = new Dictionary<int, List<ItemUnit>>();
    }

    public new string ToString()
    {
        return string.Format("VersusGameResultItemTBL dicData:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("GameTable/Versus/dbo.VERSUS_GAME_RESULT_ITEM", "dbo.VERSUS_GAME_RESULT_ITEM");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// The null check forces a dictionary lookup on the first row, because lstKey starts at 0 and
    /// could equal a real key. Rows for one key that are not consecutive still land in the same
    /// list through TryGetValue.
    /// </summary>
    private void AddRewardItem(int key, ItemUnit reward, ref int lstKey, ref List<ItemUnit> lstItem)
    {
        if (lstItem == null || key != lstKey)
        {
            lstKey = key;

            if (dicData.TryGetValue(lstKey, out lstItem) == false)
            {
                lstItem = new List<ItemUnit>();
                dicData.Add(lstKey, lstItem);
            }
        }

        lstItem.Add(reward);
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        int lstKey = 0;
        List<ItemUnit> lstItem = null;
        string[] cols;
        while (reader.ReadLine(out cols))
        {
            int index = 0;
            int modeType = int.Parse(cols[index++]);
            int inningType = int.Parse(cols[index++]);
            int resultType = int.Parse(cols[index++]);
            int result = int.Parse(cols[index++]);

            int itemUID = int.Parse(cols[index++]);
            // Skips the two columns between the item UID and the count.
            index += 2;
            int itemCount =  int.Parse(cols[index++]);
            AddRewardItem(MakeKey(modeType, inningType, result), new ItemUnit(itemUID, itemCount), ref lstKey, ref lstItem);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Puts mode in bits 16 and up, inning in bits 8 to 15 and result in the low byte. Mode 2,
    /// inning 3 and result 1 give 131072 + 768 + 1 = 131841. Inning and result keep apart only
    /// while each is below 256.
    /// </summary>
    private static int MakeKey(int mode, int inning, int result)
    {
        return (mode << 16) + (inning << 8) + result;
    }

    private static int MakeKey(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame)
    {
        // Action maps to 1 and Simulation to 2. Friendly maps to 3 for Play or 4 for Simul. Any
        // other combination leaves mode at 0. A win is result code 1 and a loss is 2.
        int mode = 0;
        if (modeType == Versus.eModeType.Action)
        {
            mode = 1;
        }
        else if (modeType == Versus.eModeType.Simulation)
        {
            mode = 2;
        }
        else if (modeType == Versus.eModeType.Friendly)
        {
            if (playType == Match.PlayType.Play)
            {
                mode = 3;
            }
            else if (playType == Match.PlayType.Simul)
            {
                mode = 4;
            }
        }

        return MakeKey(mode, (int)inningType, isWinGame ? 1 : 2);
    }

    public static List<ItemUnit> GetRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame)
    {
        int key = MakeKey(modeType, inningType, playType, isWinGame);

        List<ItemUnit> ret = null;
        // A missing key is logged, and null is still returned to the caller.
        if (Singleton<VersusGameResultItemTBL>.Inst.dicData.TryGetValue(key, out ret) == false)
        {
            Debug.LogErrorFormat("[{0}] TryGetValue failed. modeType: {1}, inningType: {2}, playType: {3}, isWinGame: {4}", Singleton<VersusGameResultItemTBL>.Inst.ToString(), modeType, inningType, playType, (isWinGame == true) ? "Winner" : "Loser");
        }

        return ret;
    }

    public static List<ItemUnit> GetRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
    {
        List<ItemUnit> ret = null;

        List<ItemUnit> lstReward = VersusGameResultItemTBL.GetRewardItems(modeType, inningType, playType, isWinGame);
        if (lstReward != null)
        {
            ret = new List<ItemUnit>(count);
            // Shuffles by ordering on fresh GUIDs and keeps count + 1 items, one spare in case
            // skipItem is drawn. With count 2 and four rewards, three are drawn and the first two
            // that differ from skipItem are returned.
            List<ItemUnit> lstRandom = lstReward.OrderBy((arg) => { return System.Guid.NewGuid(); }).Take(count + 1).ToList();  //Random.

            foreach (ItemUnit item in lstRandom)
            {
                if (skipItem.IsEqual(item) == true)  //불필요한 데이터 제거.
                {
                    continue;
                }

                ret.Add(item);
                // Stops once count items are kept. A reward list shorter than count + 1 can yield
                // fewer, and null comes back when no list exists for the key.
                if (count <= ret.Count)  //요청한 데이터 건수만큼 데이터 준비됨.
                {
                    break;
                }
            }
        }

        return ret;
    }
}
