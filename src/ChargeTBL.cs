/*
 * Loads charge rows from a table file into a list and answers lookups over it by linear scan.
 * Initialize opens the file through TableReader and turns each line into a NewChargeData by fixed
 * column order, and Destroy empties the list. The static lookups read the list through Inst and
 * return the first row in file order that matches, or null, so they find nothing until Initialize
 * has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChargeTBL : Singleton<ChargeTBL>, ITable
{
    private List<NewChargeData> listData;

    public ChargeTBL()
    {
        listData = new List<NewChargeData>();
    }

    override public string ToString() => $"ChargeTBL num:{listData.Count}";

    public bool Initialize()
    {
        return LoadData(
           PathInfo.TABLE,
           FileName.CHARGE);
    }

    public void Destroy()
    {
        listData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        string[] words;
        NewChargeData dat;
        int count;

        // open
        if (false == tr.Open(path, file))
        {
            // If the file cannot be opened, the list is left as it was and Initialize reports
            // failure.
            return false;
        }

        // read data
        while (true)
        {
            if (!tr.ReadLine(out words))
            {
                break;
            }
            
            dat = new NewChargeData();
            count = 0;

            // Seven columns are read by position: UID, market, productID, itemID, chargeType,
            // useMoney, realPrice. A short row or a non-numeric number column throws out of
            // LoadData, and rows added before it remain in the list.
            dat.UID = int.Parse(words[count++]);
            dat.market = int.Parse(words[count++]);
            dat.productID = words[count++];
            dat.itemID = words[count++];
            dat.chargeType = byte.Parse(words[count++]);
            dat.useMoney = words[count++];
            dat.realPrice = words[count++];

            // Calling Initialize again without Destroy appends a second copy of every row, and the
            // lookups still return the first copy.
            listData.Add(dat);
        }

        // close
        tr.Close();
        return true;
    }

    public static NewChargeData GetData(int UID, int marketType)
    {
        NewChargeData data = null;
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (UID == Inst.listData[i].UID
                && marketType == Inst.listData[i].market)
            {
                data = Inst.listData[i];
                break;
            }
        }
        return data;
    }

    public static NewChargeData GetData(string itemID)
    {
        NewChargeData data = null;
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (itemID == Inst.listData[i].itemID)
            {
                data = Inst.listData[i];
                break;
            }
        }
        return data;
    }

    public static NewChargeData GetData(int chargeType)
    {
        NewChargeData data = null;
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            // chargeType is a byte widened to int here, so a request such as 300 never matches and
            // yields null.
            if (chargeType == Inst.listData[i].chargeType)
            {
                data = Inst.listData[i];
                break;
            }
        }
        return data;
    }

    public static NewChargeData GetProductData(string productID, int marketType)
    {
        NewChargeData data = null;
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (productID == Inst.listData[i].productID
                && marketType == Inst.listData[i].market)
            {
                data = Inst.listData[i];
                break;
            }
        }
        return data;
    }

    public static List<NewChargeData> GetList(int marketType)
    {
        List<NewChargeData> list = new List<NewChargeData>();
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (marketType == Inst.listData[i].market)
            {
                list.Add(Inst.listData[i]);
            }
        }

        return list;
    }
}
