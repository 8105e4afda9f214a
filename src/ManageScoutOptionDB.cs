/*
 * Loads scout option rows into a list in file order and answers queries that pick rows of one
 * option type, either by position among them, by option value, or by first match. Row order
 * matters, because the position-based lookups count rows as they sit in the table. Every static
 * helper scans the list that GetData hands out, so Initialize must have filled it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManageScoutOptionTBL : Singleton<ManageScoutOptionTBL> , ITable
{
    private List<ManageScoutOptionData> lstData;

    public ManageScoutOptionTBL()
    {
        lstData = new List<ManageScoutOptionData>();
    }

    public override string ToString()
    {
        return string.Format(EntityComment.Get<string>(3297938927u), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Entity.Get<string>(1449989360u), Entity.Get<string>(3402400943u));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader kTableReader = new TableReader();

        if (!kTableReader.Open(path, file, false))
        {
            return false;
        }

        string[] outDatas;
        // Each row must hold eight cells in the order read below. byte.Parse throws for values
        // above 255 in the type and use-check columns.
        while (kTableReader.ReadLine(out outDatas))
        {
            ManageScoutOptionData kData = new ManageScoutOptionData();
            int colIndex = 0;

            kData.scoutOptionID = int.Parse(outDatas[colIndex++]);
            kData.scoutOptionType = byte.Parse(outDatas[colIndex++]);
            kData.scoutOptionStringID = int.Parse(outDatas[colIndex++]);
            kData.scoutOptionValue = int.Parse(outDatas[colIndex++]);
            kData.scoutOptionUseCheck = byte.Parse(outDatas[colIndex++]);
            kData.scoutOptionCostGameMoney = int.Parse(outDatas[colIndex++]);
            kData.scoutOptionCostCash = int.Parse(outDatas[colIndex++]);
            kData.scoutOptionToolTipStringID = int.Parse(outDatas[colIndex++]);

            lstData.Add(kData);
        }

        kTableReader.Close();
        return true;
    }

    public static List<ManageScoutOptionData> GetData()
    {
        // Returns the table's own list rather than a copy, so a caller that changes it affects
        // every later lookup.
        return Singleton<ManageScoutOptionTBL>.Inst.lstData;
    }

    static public ManageScoutOptionData GetScoutOptionData(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if(ManageScoutOptionTBL.GetData() == null)
            return null;

        // Counting runs only within a stretch of consecutive rows of the requested type. Any other
        // row resets the count, and the next matching row counts as 1. The tracker starts at
        // eSOT_PLAYER, so for any other type a matching row at the very start of the list is taken
        // as a reset and not counted. Example with type T and rows [X, T, T], togIndex 2: the
        // third row is returned. With rows [T, T, T], the third row is returned as well.
        SCOUTER_OPTION_TYPE SCOUT_TYPE = SCOUTER_OPTION_TYPE.eSOT_PLAYER;
        int indexValue = 0;

        for (int i = 0; i < ManageScoutOptionTBL.GetData().Count; i++)
        {
            if (type != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
            {
                SCOUT_TYPE = type;
                indexValue = 0;
                continue;
            }

            if (SCOUT_TYPE != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
            {
                SCOUT_TYPE = (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType;
                indexValue = 0;
                continue;
            }

            // The count is raised before the comparison, which makes togIndex 1-based, so togIndex
            // 0 never matches and null is returned.
            ++indexValue;
            if (indexValue == togIndex)
            {
                return ManageScoutOptionTBL.GetData()[i];
            }
        }

        return null;
    }

    static public bool IsActiveOptionByType(SCOUTER_OPTION_TYPE type)
    {
        if (ManageScoutOptionTBL.GetData() == null)
            return false;

        // Returns true as soon as any row of the type has scoutOptionUseCheck equal to 1; any
        // other value counts as inactive.
        for (int i = 0; i < ManageScoutOptionTBL.GetData().Count; i++)
        {
            if (type != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
                continue;

            if (ManageScoutOptionTBL.GetData()[i].scoutOptionUseCheck == 1)
                return true;
        }

        return false;
    }

    static public bool IsActiveOptionItem(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if (ManageScoutOptionTBL.GetData() == null)
            return false;

        // Unlike GetScoutOptionData, positions here count every row of the type in list order,
        // with no reset when rows of other types sit between them.
        List<ManageScoutOptionData> List = new List<ManageScoutOptionData>();

        foreach (var data in ManageScoutOptionTBL.GetData())
        {
            if (type != (SCOUTER_OPTION_TYPE)data.scoutOptionType)
                continue;

            List.Add(data);
        }

        int count = List.Count;
        // togIndex is 1-based. A value above the number of matching rows returns false here, and 0
        // never equals indexCount, so the loop ends and false is returned.
        if(togIndex > count)
            return false;

        int indexCount = 1;
        bool bValue = false;
        foreach (var data in List)
        {
            if (indexCount == togIndex)
            {
                if(List[togIndex-1].scoutOptionUseCheck == 1)
                    bValue = true;
                else
                    bValue = false;

                return bValue;
            }
            indexCount++;
        }

        return false;
    }

    static public int GetOptionStringIDByType(SCOUTER_OPTION_TYPE type, byte togIndex)
    {
        if (ManageScoutOptionTBL.GetData() == null)
            return 0;

        // Uses the same run-based counting as GetScoutOptionData, and returns 0 where that method
        // returns null.
        SCOUTER_OPTION_TYPE SCOUT_TYPE = SCOUTER_OPTION_TYPE.eSOT_PLAYER;
        int indexValue = 0;

        for (int i = 0; i < ManageScoutOptionTBL.GetData().Count; i++)
        {
            if (type != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
            {
                SCOUT_TYPE = type;
                indexValue = 0;
                continue;
            }

            if (SCOUT_TYPE != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
            {
                SCOUT_TYPE = (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType;
                indexValue = 0;
                continue;
            }

            ++indexValue;
            if (indexValue == togIndex)
            {
                return ManageScoutOptionTBL.GetData()[i].scoutOptionStringID;
            }
        }

        return 0;
    }

    static public int GetOptionCostByType(SCOUTER_OPTION_TYPE type, out int costType)
    {

        if (ManageScoutOptionTBL.GetData() == null)
        {
            costType = 0;
            return 0;
        }

        // Only rows of the type are checked, in list order. Within a row, game money is taken
        // before cash, and a row with neither cost above 0 is passed over. Example: rows with
        // costs (0, 0) and then (0, 50) give costType 2 and a return of 50. With no priced row,
        // the result is costType 0 and 0.
        for (int i = 0; i < ManageScoutOptionTBL.GetData().Count; i++)
        {
            if (type != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
                continue;

            if(ManageScoutOptionTBL.GetData()[i].scoutOptionCostGameMoney > 0)
            {
                costType = 1;
                return ManageScoutOptionTBL.GetData()[i].scoutOptionCostGameMoney;
            }
            if (ManageScoutOptionTBL.GetData()[i].scoutOptionCostCash > 0)
            {
                costType = 2;
                return ManageScoutOptionTBL.GetData()[i].scoutOptionCostCash;
            }

        }

        costType = 0;
        return 0;
    }

    static public int GetOptionToolTipStringID(SCOUTER_OPTION_TYPE type, int optionValue)
    {

        if (ManageScoutOptionTBL.GetData() == null)
            return 0;

        // Returns the tooltip id of the first row that matches both the type and scoutOptionValue
        // exactly, or 0 when no row does.
        for (int i = 0; i < ManageScoutOptionTBL.GetData().Count; i++)
        {
            if (type != (SCOUTER_OPTION_TYPE)ManageScoutOptionTBL.GetData()[i].scoutOptionType)
                continue;

            if (optionValue != ManageScoutOptionTBL.GetData()[i].scoutOptionValue)
                continue;

            return ManageScoutOptionTBL.GetData()[i].scoutOptionToolTipStringID;

        }

        return 0;
    }

}

public class ManageScoutOptionData
{
    public int scoutOptionID;
    public byte scoutOptionType;
    public int scoutOptionStringID;
    public int scoutOptionValue;
    public byte scoutOptionUseCheck;
    public int scoutOptionCostGameMoney;
    public int scoutOptionCostCash;
    public int scoutOptionToolTipStringID;
}
