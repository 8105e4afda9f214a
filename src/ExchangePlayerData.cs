/*
 * Keeps the client-side catalogue of item exchanges and sorts each entry, as it arrives, into an
 * all list and one of two filtered lists. Update builds an ItemExchangeData and appends it, Get
 * returns one list by filter byte, and Clear empties all three lists before a fresh fill.
 */
using System;
using System.Collections.Generic;

public partial class ItemExchangeManager : Singleton<ItemExchangeManager>
{
    public class ItemExchangeFilterType
    {
        public const byte All = 1;
        public const byte Package = 2;
        public const byte Item = 3;
    }

    /// <summary>
    /// Get hands these list objects out as they are, so a caller holding one sees later Update and
    /// Clear calls on it.
    /// </summary>
    private List<ItemExchangeData> AllTypeDatalist = new List<ItemExchangeData>();
    private List<ItemExchangeData> PackageTypeDatalist = new List<ItemExchangeData>();
    private List<ItemExchangeData> ItemTypeDatalist = new List<ItemExchangeData>();

    public void Clear()
    {
        AllTypeDatalist.Clear();
        PackageTypeDatalist.Clear();
        ItemTypeDatalist.Clear();
    }

    public void Update(ItemExchangeData.Type type, int exchangeUID, int rewardItemUID, int[] materialUID, int[] materialCount, int invenID =-1)
    {
        // An entry with no material IDs or no counts is dropped without being stored.
        if(materialUID == null || materialUID.Length < 1)
            return;

        if(materialCount == null || materialCount.Length < 1)
            return;

        ItemExchangeData data = new ItemExchangeData(type, exchangeUID, rewardItemUID, materialUID, materialCount, invenID);
        AllTypeDatalist.Add(data);
        // No duplicate check is made, so each call adds the entry to the all list and to exactly
        // one of the package or item lists.
        if(ItemTBL.IsPackageItem(data.RewardItem))
        {
            PackageTypeDatalist.Add(data);
        }
        else
        {
            ItemTypeDatalist.Add(data);
        }
    }

    public List<ItemExchangeData> Get(byte type)
    {
        switch(type)
        {
            case ItemExchangeFilterType.All:
                return AllTypeDatalist;
            case ItemExchangeFilterType.Package:
                return PackageTypeDatalist;
            case ItemExchangeFilterType.Item:
                return ItemTypeDatalist;
        }

        // Any byte outside 1 to 3 yields null rather than an empty list.
        return null;
    }
}

public partial class ItemExchangeData
{
    public enum Type
    {
        Table = 0,
        Evnet = 1,
    }

    public Type type = Type.Table;
    public int ExchangeUID = 0;
    /// <summary>
    /// Each instance has three slots, and slots that are not filled stay 0.
    /// </summary>
    public int[] MaterialUID = new int[] { 0, 0, 0 };      
    public int[] MaterailCount = new int[] { 0, 0, 0 };
    public int RewardItem = 0;
    public int InvenID = 0;

    public ItemExchangeData(Type _type, int exchangeUID, int materialUID, int materialCount, int rewardItemUID, int invenID)
    {
        type = _type;
        ExchangeUID = exchangeUID;
        MaterialUID[0] = materialUID;
        MaterailCount[0] = materialCount;
        RewardItem = rewardItemUID;
        InvenID = invenID;
    }

    public ItemExchangeData(Type _type, int exchangeUID, int rewardItemUID, int[] materialUID, int[] materialCount, int invenID)
    {
        type = _type;
        ExchangeUID = exchangeUID;
        // Copies at most three entries, so materialUID {5, 7} gives {5, 7, 0} and a fourth entry
        // is ignored. Counts are copied the same way in a separate loop.
        for(int i=0; i<3 && i<materialUID.Length; i++)
        {
            MaterialUID[i] = materialUID[i];
        }
        for(int i = 0; i < 3 && i < materialCount.Length; i++)
        {
            MaterailCount[i] = materialCount[i];
        }
        RewardItem = rewardItemUID;
        InvenID = invenID;
    }
};
