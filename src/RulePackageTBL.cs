/*
 * Loads package rules, each a package id plus a list of item ids with counts, and looks them up by
 * id through a singleton. LoadData builds one RulePackageData per row and fills its item list from
 * column pairs until it meets a zero id or has read ITEM_MAX pairs. GetData scans the list
 * linearly and returns the first row with the id, or null.
 */
using System.Collections.Generic;

public class PackageDetailsItem
{
    public int uID = 0;
    public long itemCount = 0;
}

public class RulePackageData
{
    public int uID = 0;
    public int packageCount = 0;
    public List<PackageDetailsItem> lstDetailsItem = null;

    public RulePackageData(int max = 10)
    {
        lstDetailsItem = new List<PackageDetailsItem>(max);
    }
}

public class RulePackageTBL : Singleton<RulePackageTBL>, ITable
{
    private const string fileName = "RulePackage";
    private List<RulePackageData> lstData = null;

    private int ITEM_MAX = 10;

    public RulePackageTBL()
    {
        lstData = new List<RulePackageData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] RulePackage : {0}개", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Path.TPath, string.Concat(Path.TFILE, fileName));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader hReader = new TableReader();
        if (false == hReader.Open(path, file))
        {
            return false;
        }

        string[] strArray = null;
        RulePackageData data = null;
        int iColumn = 0;

        while (hReader.ReadLine(out strArray))
        {
            data = new RulePackageData(ITEM_MAX);
            iColumn = 0;

            data.uID = int.Parse(strArray[iColumn++]);
            // The second column is read past without being stored, so packageCount comes from the
            // third.
            iColumn++;
            data.packageCount = int.Parse(strArray[iColumn++]);

            // Item pairs start at column 3. Example row 7, _, 2, 101, 3, 0: uID 7, packageCount 2,
            // one item (101, count 3), then the id 0 ends the loop. A row with no zero must hold
            // all 10 pairs, 23 columns in all, or indexing past the array throws.
            for (int i = 0; i < ITEM_MAX; ++i)
            {
                int itemUID = int.Parse(strArray[iColumn++]);

                if (itemUID == 0)
                {
                    iColumn++; break;
                }

                PackageDetailsItem detailsItem = new PackageDetailsItem();
                detailsItem.uID = itemUID;
                detailsItem.itemCount = long.Parse(strArray[iColumn++]);

                data.lstDetailsItem.Add(detailsItem);
            }
            
            lstData.Add(data);
        }

        hReader.Close();
        return true;
    }

    private bool TryGetData(int uID, out RulePackageData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].uID != uID)
                continue;

            data = lstData[i];
            return true;
        }

        data = null;

        return false;
    }

    public static RulePackageData GetData(int uID)
    {
        RulePackageData data = null;
        Singleton<RulePackageTBL>.Inst.TryGetData(uID, out data);

        return data;
    }
}
