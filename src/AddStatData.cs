/*
 * Holds one stat bonus as a type and an amount, and either merges it with another bonus or applies
 * it. Add folds another bonus of the same type into this one. ApplyToPlayer adds the amount into a
 * 14-slot integer array indexed by PlayerAddStat, while Apply sends the same mapping through a
 * StatUnit's Add method. Both apply paths first require isValid, then translate one AddStatType
 * into one or more PlayerAddStat slots, so the two switches must stay in step when a type is
 * added. Every failure path logs through Unity's Debug.LogError and returns false rather than
 * throwing.
 */
using UnityEngine;

public class AddStatData
{
    /// <summary>
    /// Which stat the bonus targets; only values ordered after AddStatType.None count as valid.
    /// </summary>
    public AddStatType statType;

    /// <summary>
    /// Amount added to each targeted slot; it must be above zero for the bonus to be valid.
    /// </summary>
    public int statValue;

    public AddStatData(AddStatType type, int value)
    {
        this.statType = type;
        this.statValue = value;
    }

    public bool isValid {
        get {
            // Compares the enum by its underlying order, so None and anything declared before it
            // are rejected. A value of 0 or below is also rejected: (B_Power, 0) is invalid, and
            // ToString prints INVALID DATA for it.
            return (AddStatType.None < this.statType) && (0 < this.statValue);
        }
    }

    /// <summary>
    /// Returns true only when this bonus is valid, addStat is non-null and both share a type. Only
    /// this instance's validity is checked, so the other's value is summed as it stands. Example:
    /// (P_Control, 3).Add((P_Control, 2)) leaves this at 5, while a mismatched type leaves this
    /// unchanged.
    /// </summary>
    public bool Add(AddStatData addStat)
    {
        if (this.isValid == false)
        {
            // Checked before the null test, so an invalid receiver is reported even when addStat
            // is null.
            Debug.LogErrorFormat("INVALID DATA. {0}: STATE = {1}", this.statType.ToString(), this.statValue);
            return false;
        }

        if (addStat == null)
        {
            Debug.LogError("DATA IS NULL");
            return false; 
        }

        // 同じタイプなら加算
        if (addStat.statType == this.statType)
        {
            this.statValue += addStat.statValue;
            return true;
        }

        // デバッグ
        Debug.LogErrorFormat("STAT TYPE ERROR. {0}: STATE = {1}", this.statType.ToString(), this.statValue);

        return false;
    }

    /// <summary>
    /// The array must be non-null with exactly 14 entries, the slot count the PlayerAddStat indices
    /// are used against. A wrong length returns false before any slot is touched, so no partial
    /// update happens.
    /// </summary>
    public bool ApplyToPlayer(ref int[] addStat)
    {
        if (this.isValid == false)
        {
            Debug.LogErrorFormat("INVALID DATA. {0}: STATE = {1}", this.statType.ToString(), this.statValue);
            return false;
        }

        // 適正確認
        if (addStat == null || addStat.Length != 14)
        {
            Debug.LogError("INDEX ERROR");
            return false;
        }

        AddStatType _type = this.statType;

        // 追加
        switch (_type)
        {
            // 野手
            case AddStatType.B_Contact:
                {
                    // Contact has no single slot, so the full amount goes into both left and right
                    // contact: (B_Contact, 4) raises each of them by 4.
                    addStat[(int)PlayerAddStat.B_LContact] += this.statValue;
                    addStat[(int)PlayerAddStat.B_RContact] += this.statValue;
                    return true;
                }
            case AddStatType.B_Power:
                {
                    addStat[(int)PlayerAddStat.B_Power] += this.statValue;
                    return true;
                }
            case AddStatType.B_BattingEye:
                {
                    addStat[(int)PlayerAddStat.B_Eye] += this.statValue;
                    return true;
                }
            // C_Speed, C_Defense and C_Throw feed the batter-side B_ slots despite their C_
            // prefix.
            case AddStatType.C_Speed:
                {
                    addStat[(int)PlayerAddStat.B_Speed] += this.statValue;
                    return true;
                }
            case AddStatType.C_Defense:
                {
                    addStat[(int)PlayerAddStat.B_Defense] += this.statValue;
                    return true;
                }
            case AddStatType.C_Throw:
                {
                    addStat[(int)PlayerAddStat.B_Throw] += this.statValue;
                    return true;
                }

            // ピッチャー
            case AddStatType.P_Movement:
                {
                    addStat[(int)PlayerAddStat.P_Movement] += this.statValue;
                    return true;
                }
            case AddStatType.P_Control:
                {
                    addStat[(int)PlayerAddStat.P_Control] += this.statValue;
                    return true;
                }
            case AddStatType.P_Power:
                {
                    addStat[(int)PlayerAddStat.P_Power] += this.statValue;
                    return true;
                }
            case AddStatType.P_Speed:
                {
                    addStat[(int)PlayerAddStat.P_Speed] += this.statValue;
                    return true;
                }
            case AddStatType.P_Stamina:
                {
                    addStat[(int)PlayerAddStat.P_Stamina] += this.statValue;
                    return true;
                }
            case AddStatType.P_Spirits:
                {
                    addStat[(int)PlayerAddStat.P_Spirits] += this.statValue;
                    return true;
                }
            case AddStatType.P_Recovery:
                {
                    addStat[(int)PlayerAddStat.P_Recovery] += this.statValue;
                    return true;
                }

            // その他
            case AddStatType.B_AllStat:
                {
                    // Raises all seven batter slots by the same amount, so (B_AllStat, 2) adds 2
                    // to each of them.
                    addStat[(int)PlayerAddStat.B_LContact] += this.statValue;
                    addStat[(int)PlayerAddStat.B_RContact] += this.statValue;
                    addStat[(int)PlayerAddStat.B_Power] += this.statValue;
                    addStat[(int)PlayerAddStat.B_Eye] += this.statValue;
                    addStat[(int)PlayerAddStat.B_Speed] += this.statValue;
                    addStat[(int)PlayerAddStat.B_Defense] += this.statValue;
                    addStat[(int)PlayerAddStat.B_Throw] += this.statValue;
                    return true;
                }
            case AddStatType.P_AllStat:
                {
                    // Raises six pitcher slots. P_Stamina is not among them, so stamina changes
                    // only through a P_Stamina bonus.
                    addStat[(int)PlayerAddStat.P_Movement] += this.statValue;
                    addStat[(int)PlayerAddStat.P_Control] += this.statValue;
                    addStat[(int)PlayerAddStat.P_Power] += this.statValue;
                    addStat[(int)PlayerAddStat.P_Speed] += this.statValue;
                    addStat[(int)PlayerAddStat.P_Spirits] += this.statValue;
                    addStat[(int)PlayerAddStat.P_Recovery] += this.statValue;
                    return true;
                }
        }

        // Reached for any type with no case above, and the array is left unchanged.
        Debug.LogErrorFormat("STAT TYPE ERROR. {0}: STATE = {1}", this.statType.ToString(), this.statValue);
        return false;
    }

    /// <summary>
    /// Uses the same type-to-slot mapping as ApplyToPlayer, but each increment goes through
    /// stat.Add, one call per slot, instead of writing array entries directly.
    /// </summary>
    public bool Apply(StatUnit stat)
    {
        if (this.isValid == false)
        {
            Debug.LogErrorFormat("INVALID DATA. {0}: STATE = {1}", this.statType.ToString(), this.statValue);
            return false;
        }

        if (stat == null)
        {
            Debug.LogError("UNIT IS NULL");
            return false;
        }

        AddStatType _type = this.statType;

        // 追加
        switch (_type)
        {
            // 野手
            case AddStatType.B_Contact:
                {
                    // As in ApplyToPlayer, contact is split across both sides, with the full
                    // amount going to each.
                    stat.Add(PlayerAddStat.B_LContact, this.statValue);
                    stat.Add(PlayerAddStat.B_RContact, this.statValue);
                    return true;
                }
            case AddStatType.B_Power:
                {
                    stat.Add(PlayerAddStat.B_Power, this.statValue);
                    return true;
                }
            case AddStatType.B_BattingEye:
                {
                    stat.Add(PlayerAddStat.B_Eye, this.statValue);
                    return true;
                }
            case AddStatType.C_Speed:
                {
                    stat.Add(PlayerAddStat.B_Speed, this.statValue);
                    return true;
                }
            case AddStatType.C_Defense:
                {
                    stat.Add(PlayerAddStat.B_Defense, this.statValue);
                    return true;
                }
            case AddStatType.C_Throw:
                {
                    stat.Add(PlayerAddStat.B_Throw, this.statValue);
                    return true;
                }

            // ピッチャー
            case AddStatType.P_Movement:
                {
                    stat.Add(PlayerAddStat.P_Movement, this.statValue);
                    return true;
                }
            case AddStatType.P_Control:
                {
                    stat.Add(PlayerAddStat.P_Control, this.statValue);
                    return true;
                }
            case AddStatType.P_Power:
                {
                    stat.Add(PlayerAddStat.P_Power, this.statValue);
                    return true;
                }
            case AddStatType.P_Speed:
                {
                    stat.Add(PlayerAddStat.P_Speed, this.statValue);
                    return true;
                }
            case AddStatType.P_Stamina:
                {
                    stat.Add(PlayerAddStat.P_Stamina, this.statValue);
                    return true;
                }
            case AddStatType.P_Spirits:
                {
                    stat.Add(PlayerAddStat.P_Spirits, this.statValue);
                    return true;
                }
            case AddStatType.P_Recovery:
                {
                    stat.Add(PlayerAddStat.P_Recovery, this.statValue);
                    return true;
                }

            // その他
            case AddStatType.B_AllStat:
                {
                    stat.Add(PlayerAddStat.B_LContact, this.statValue);
                    stat.Add(PlayerAddStat.B_RContact, this.statValue);
                    stat.Add(PlayerAddStat.B_Power, this.statValue);
                    stat.Add(PlayerAddStat.B_Eye, this.statValue);
                    stat.Add(PlayerAddStat.B_Speed, this.statValue);
                    stat.Add(PlayerAddStat.B_Defense, this.statValue);
                    stat.Add(PlayerAddStat.B_Throw, this.statValue);
                    return true;
                }
            case AddStatType.P_AllStat:
                {
                    // Stamina is left out here as well, matching ApplyToPlayer.
                    stat.Add(PlayerAddStat.P_Movement, this.statValue);
                    stat.Add(PlayerAddStat.P_Control, this.statValue);
                    stat.Add(PlayerAddStat.P_Power, this.statValue);
                    stat.Add(PlayerAddStat.P_Speed, this.statValue);
                    stat.Add(PlayerAddStat.P_Spirits, this.statValue);
                    stat.Add(PlayerAddStat.P_Recovery, this.statValue);
                    return true;
                }
        }

        // Unhandled types make no Add call and return false.
        Debug.LogErrorFormat("STAT TYPE ERROR. {0}: STATE = {1}", this.statType.ToString(), this.statValue);
        return false;
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    public override string ToString()
        => this.isValid ? string.Format("{0}:{1}", statType.ToString(), statValue) : "INVALID DATA";

    /// <summary>
    /// コピー
    /// </summary>
    public AddStatData Clone()
    {
        // Both fields are value types, so the copy can be changed or merged through Add without
        // affecting the source.
        return new AddStatData(this.statType, this.statValue);;
    } 
}
