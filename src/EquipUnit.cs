/*
 * Tracks one equipped item: the equip master record, an ItemUnitEx built for the item and, for set
 * pieces, the set record. Set resolves the master data from an ID through EquipListTBL, then the
 * set through EquipSetTBL. A missing record or a non-positive ID falls back to Reset, which clears
 * every field to 0 or null.
 */
using UnityEngine;

/// <summary>
/// 装備ユニット
/// </summary>
public class EquipUnit
{
    /// <summary>
    ///  コンストラクタ
    /// </summary>
    public EquipUnit()
    {
        // Starts from the cleared state, so every property is 0 or null until Set is called.
        this.Reset();
    }

    /// <summary>
    /// 生成固有ID
    /// </summary>
    public int uniqueID { get; private set; }

    /// <summary>
    /// 装備ID
    /// </summary>
    public int equipID { get; private set; }

    /// <summary>
    /// 装備データ
    /// </summary>
    public PlayerEquipData equipData { get; private set; }

    /// <summary>
    /// アイテムユニット
    /// </summary>
    public ItemUnitEx itemUnit { get; private set; }

    /// <summary>
    /// セット情報
    /// </summary>
    public EquipSetData setData { get; private set; }

    /// <summary>
    /// セットID
    /// </summary>
    public int setID
    {
        get
        {
            return (this.setData == null) ? 0 : this.setData.uID;
        }
    }

    /// <summary>
    /// アイテムID
    /// </summary>
    public int itemID
    {
        get
        {
            return (this.itemUnit == null) ? 0 : this.itemUnit.itemID;
        }
    }

    /// <summary>
    /// 装備されているか
    /// </summary>
    public bool isEquip
    {
        get
        {
            // Needs the master data and a valid item. If itemUnit.isValid is false, the unit reads
            // as not equipped even though equipData is still set.
            return (this.equipData != null && this.itemUnit != null && this.itemUnit.isValid);
        }
    }

    /// <summary>
    /// セットか
    /// </summary>
    public bool isSetEquip
    {
        get
        {
            return (this.setData != null);
        }
    }

    /// <summary>
    /// 蒸発
    /// </summary>
    public void OnDestroy()
    {
        this.Reset();
    }

    /// <summary>
    /// コピー
    /// </summary>
    public EquipUnit Clone()
    {
        EquipUnit result = new EquipUnit();

        result.uniqueID = this.uniqueID;
        result.equipID = this.equipID;
        result.equipData = this.equipData;

        // Only the item is cloned; equipData and setData are shared references with the source.
        result.itemUnit = (this.itemUnit != null) ? this.itemUnit.Clone() : null;
        result.setData = this.setData;

        return result;
    }

    /// <summary>
    /// 設定
    /// </summary>
    public void Set(int itemID, int equipID)
    {
        PlayerEquipData equipData;

        // Zero or negative equip IDs mean an empty slot and reset the unit.
        if (0 < equipID)
        {
            // 装備マスター取得
            equipData = EquipListTBL.GetData(equipID);

            // 設定
            this.Set(itemID, equipData);
            return;
        }

        // リセット
        this.Reset();
    }

    /// <summary>
    /// 設定
    /// </summary>
    public void Set(int itemID, PlayerEquipData equipData)
    {
        if (equipData != null)
        {
            this.equipID = equipData.uniqueID;
            this.equipData = equipData;

            // A new item unit built from itemID and 1 replaces any earlier one. uniqueID is not
            // touched by Set and keeps its previous value.
            this.itemUnit = new ItemUnitEx(itemID, 1);

            // The set record is looked up only when the equip data flags itself as a set piece, so
            // isSetEquip follows that flag.
            this.setData = ((equipData.isSetEquip == false)) ? null : EquipSetTBL.GetData(equipData.setID);
            return;
        }

        // リセット
        this.Reset();
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        this.uniqueID = 0;
        this.equipID = 0;
        this.equipData = null;

        this.itemUnit = null;
        this.setData = null;
    }
}
