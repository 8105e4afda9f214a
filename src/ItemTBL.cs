/*
 * Loads the item table into memory and serves lookups by item id or by effect category. LoadData
 * turns each row, in fixed column order, into an ItemTBLData, including two option triples, and
 * keys it by uID in dicData. Category lookups scan dicData for the first match and cache it in
 * dicUnit, which is why Destroy clears both dictionaries. The static accessors all read through
 * Singleton<ItemTBL>.Inst, so they only find rows after Initialize has run.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one display option as three raw strings taken straight from table columns, with no parsing
/// or validation.
/// </summary>
public class ItemOptionData
{
    public string image = string.Empty;
    public string type = string.Empty;
    public string value = string.Empty;

    public ItemOptionData(string image, string type, string value)
    {
        this.image = image;
        this.type = type;
        this.value = value;
    }
}

public class ItemTBLData
{
    public int uID;
    public int itemName;
    public int itemFilter;
    public int itemUseMethod;
    public int itemEffectCategory;
    public int itemEffectValue;
    public int itemProperty;

    public int itemDesc;
    public string itemIcon = string.Empty;
    public string equipGradeIamage = string.Empty;

    public ItemOptionData optionTop { get; private set; }
    public ItemOptionData optionBottom { get; private set; }

    /// <summary>
    /// Casts the raw integer column with no range check, so a number outside ITEM_FILTER gives an
    /// unnamed enum value rather than an error.
    /// </summary>
    public ITEM_FILTER filter { get { return (ITEM_FILTER)itemFilter; } }
    public ITEM_EFFECT_CATEGORY effectCategory { get { return (ITEM_EFFECT_CATEGORY)itemEffectCategory; } }

    /// <summary>
    /// itemName is a numeric key resolved through Manage.Utility.GetString, not the name text
    /// itself.
    /// </summary>
    public string GetItemName() { return Manage.Utility.GetString(itemName); }

    /// <summary>
    /// Replaces any earlier option on each call; LoadData calls it once per row, as it does
    /// SetOptionBottom.
    /// </summary>
    public void SetOptionTop(string image, string type, string value)
    {
        optionTop = new ItemOptionData(image, type, value);
    }

    public void SetOptionBottom(string image, string type, string value)
    {
        optionBottom = new ItemOptionData(image, type, value);
    }

    public bool IsSelectTeamCardPack()
    {
        if (effectCategory == ITEM_EFFECT_CATEGORY.CardPack_TeamSelect)
            return true;

        return false;
    }
}

public class ItemTBL : Singleton<ItemTBL>, ITable
{
    /// <summary>
    /// dicData holds every row keyed by uID; dicUnit is a lazy cache that TryGetData fills with the
    /// first row found for each effect category.
    /// </summary>
    Dictionary<int, ItemTBLData> dicData;
    Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData> dicUnit;

    public ItemTBL()
    {
        dicData = new Dictionary<int, ItemTBLData>();
        dicUnit = new Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData>();
    }

    /// <summary>
    /// The new modifier hides object.ToString instead of overriding it, so this text only appears
    /// when called through an ItemTBL reference, as the error logs here do.
    /// </summary>
    public new string ToString()
    {
        return string.Format("ItemTBL={0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TBL_ItemTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        dicUnit.Clear();
    }

    /// <summary>
    /// Each row is read as sixteen tokens in order: eight integers, the icon, two option triples,
    /// then the grade image. A non-numeric integer column, a short row or a duplicate uID throws,
    /// which ends the load before Close is reached.
    /// </summary>
    bool LoadData(string path, string file)
    {
        string[] tokens;
        ItemTBLData data = null;
        int token_index = 0;
        string strImage = string.Empty;
        string strType = string.Empty;
        string strValue = string.Empty;
        string strImage2 = string.Empty;
        string strType2 = string.Empty;
        string strValue2 = string.Empty;

        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file))
            return false;

        while (tableReader.ReadLine(out tokens))
        {
            // Reset for every row so each row is read from its own first token.
            token_index = 0;

            data = new ItemTBLData();

            data.uID = int.Parse(tokens[token_index++]);
            data.itemName = int.Parse(tokens[token_index++]);
            data.itemFilter = int.Parse(tokens[token_index++]);
            data.itemUseMethod = int.Parse(tokens[token_index++]);
            data.itemEffectCategory = int.Parse(tokens[token_index++]);
            data.itemEffectValue = int.Parse(tokens[token_index++]);
            data.itemProperty = int.Parse(tokens[token_index++]);
            data.itemDesc = int.Parse(tokens[token_index++]);
            data.itemIcon = tokens[token_index++];

            strImage = tokens[token_index++];
            strType = tokens[token_index++];
            strValue = tokens[token_index++];
            data.SetOptionTop(strImage, strType, strValue);

            strImage2 = tokens[token_index++];
            strType2 = tokens[token_index++];
            strValue2 = tokens[token_index++];
            data.SetOptionBottom(strImage2, strType2, strValue2);
            
            data.equipGradeIamage = tokens[token_index++];
            dicData.Add(data.uID, data);
        }

        tableReader.Close();

        return true;
    }

    /// <summary>
    /// A cache hit returns at once; otherwise it scans dicData and caches the first match.
    /// Dictionary enumeration order is not guaranteed to follow load order, so with several rows in
    /// one category the row chosen is not tied to file order. A miss is not cached, so repeated
    /// misses rescan the whole table.
    /// </summary>
    bool TryGetData(ITEM_EFFECT_CATEGORY category, out ItemTBLData data)
    {
        if (dicUnit.TryGetValue(category, out data))
            return true;

        Dictionary<int, ItemTBLData>.Enumerator enumerator = dicData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.effectCategory != category)
                continue;

            data = enumerator.Current.Value;
            // Cached so later calls for this category skip the scan.
            dicUnit.Add(category, data);
            return true;
        }

        data = null;
        return false;
    }

    /// <summary>
    /// Logs an error and returns null for an unknown uID, so callers must check for null.
    /// </summary>
    static public ItemTBLData GetData(int uID)
    {
        ItemTBLData data = null;

        if (Singleton<ItemTBL>.Inst.dicData.TryGetValue(uID, out data))
            return data;

        UnityEngine.Debug.LogErrorFormat("{0} not found uID: {1}", Singleton<ItemTBL>.Inst.ToString(), uID);
        return null;
    }

    /// <summary>
    /// Returns false without logging, both for an unknown uID and for a known item whose filter is
    /// not Package.
    /// </summary>
    static public bool IsPackageItem(int uID)
    {
        ItemTBLData data = null;
        return Singleton<ItemTBL>.Inst.dicData.TryGetValue(uID, out data) && data.filter == ITEM_FILTER.Package;
    }

    static public ItemTBLData GetDataByCategory(ITEM_EFFECT_CATEGORY category)
    {
        ItemTBLData data = null;
        if (Singleton<ItemTBL>.Inst.TryGetData(category, out data))
            return data;

        // The log reuses the uID wording but prints the category.
        UnityEngine.Debug.LogErrorFormat("{0} not found uID: {1}", Singleton<ItemTBL>.Inst.ToString(), category);
        return null;
    }

    /// <summary>
    /// Unlike GetDataByCategory, this returns every matching row, neither reads nor fills the
    /// cache, and returns an empty list rather than null when nothing matches.
    /// </summary>
    static public List<ItemTBLData> GetDataListByCategory(ITEM_EFFECT_CATEGORY category)
    {
        List<ItemTBLData> list = new List<ItemTBLData>();
        Dictionary<int, ItemTBLData>.Enumerator enumerator = Singleton<ItemTBL>.Inst.dicData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (category != enumerator.Current.Value.effectCategory)
                continue;

            list.Add(enumerator.Current.Value);
        }

        return list;
    }
}
