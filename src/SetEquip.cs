/*
 * Pairs a set ID with its EquipSetUnit and exposes the unit's effect state and accumulated stat
 * bonuses. A null unit counts as invalid, with no effect and no bonus list.
 */
using System.Collections.Generic;
public class SetEquip
{
    public SetEquip(int _setID ,EquipSetUnit setUnitData) {
        this.setID = _setID;
        this.setUnitData = setUnitData;
    }

    /// <summary>
    /// セットユニット
    /// </summary>
    public EquipSetUnit setUnitData { get; private set; }
    /// <summary>
    /// セットID
    /// </summary>
    public int setID { get; private set; }
    /// <summary>
    /// 効果発動中
    /// </summary>
    public bool isEffect {
        get {
            return (this.setUnitData != null) && (this.setUnitData.isEffect);
        }
    }

    /// <summary>
    /// セットユニットがあるか
    /// </summary>
    public bool isValid
    {
        get
        {
            return (this.setUnitData != null);
        }
    }

    public List<AddStatData> addStats {
        get {
            // Returns null rather than an empty list when no unit is held, so callers must check
            // before iterating.
            return (!this.isValid) ? null : this.setUnitData.accAddStats;
        }
    }
}
