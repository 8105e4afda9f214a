/*
 * Shows a player's seven stats as rows of UI items, each with a colored background sprite, a value
 * label and an added-value label, switching between batter and pitcher stat sets. Awake caches the
 * three child widgets of each row and records a home position plus one shifted left. ApplyPlayer
 * resets the rows to dashes and tells the sibling PlayerStatUI which stat each row holds.
 * SetAddStat then fills the rows from a StatUnit bonus, using the equipment or preview layout
 * according to UItype. Both fill paths add the bonus to the player's own stat, cap the sum at the
 * global maximum status limit, and color negative bonuses blue and others red.
 */
using UnityEngine;

using Unit;
using LitJson;

public class PlayerBuffStatUI : MonoBehaviour {
    public enum Type {
        previewpopup,   //서포트 미리보기 팝업
        equipment       //서포트 장착창
    };
    /// <summary>
    /// Used as an index into position: none (0) picks the home position and buff (1) picks the one
    /// shifted left.
    /// </summary>
    public enum transformtype
    {
        none,
        buff
    };
    [SerializeField]
    Type UItype; 
    [SerializeField]
    GameObject[] statItem;

    PlayerBase player;

    /// <summary>
    /// These three arrays are parallel to statItem, one slot per row, and hold seven rows, the
    /// count that every fill method writes.
    /// </summary>
    UISprite[] stateColor = new UISprite[7];    //스탯 배경 색
    UILabel[] itemValue = new UILabel[7];           //스탯 수치
     UILabel[] buffaddValue = new UILabel[7];        //스탯 버프,추가 수치
        
    /// <summary>
    /// Element 0 is the position captured in Awake; element 1 is the same point moved 6.07 units
    /// left on x.
    /// </summary>
    Vector3[] position = new Vector3[2];

    public void Awake() {
        for (int i = 0; i < statItem.Length; i++) {
            stateColor[i] = GameObjectUtil.FindChildComponentByName<UISprite>(statItem[i].transform, "ItemColor");
            itemValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "ItemValue");
            buffaddValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "AddValue");
        }
        position[0] = this.transform.localPosition;

        position[1] = position[0];
        position[1].x -= 6.07f;
    }

    public void ApplyPlayer(PlayerBase pBase) {
        // Resets first so rows left over from a previous player show dashes until SetAddStat fills
        // them. The row order set below is the same order the fill methods and ConvertTypeToIndex
        // use.
        SetDef();
        player = pBase;

        if (!player.isPitcher) {
            GetComponent<Unit.PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.B_LContact);
            GetComponent<Unit.PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.B_RContact);
            GetComponent<Unit.PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.B_Power);
            GetComponent<Unit.PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.B_Eye);
            GetComponent<Unit.PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.B_Speed);
            GetComponent<Unit.PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.B_Defense);
            GetComponent<Unit.PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.B_Throw);
        }
        else {
            GetComponent<Unit.PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.P_Control);
            GetComponent<Unit.PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.P_Movement);
            GetComponent<Unit.PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.P_Power);
            GetComponent<Unit.PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.P_Speed);
            GetComponent<Unit.PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.P_Stamina);
            GetComponent<Unit.PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.P_Spirits);
            GetComponent<Unit.PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.P_Recovery);
        }
    }

    /// <summary>
    /// Returns the object to the home position and leaves only each row's value label visible,
    /// showing a dash. The color sprite and added-value label stay hidden until a fill method turns
    /// them on.
    /// </summary>
    public void SetDef() {
        this.transform.localPosition = position[0];
        for (int i = 0; i < buffaddValue.Length; i++) {
            UIUtil.SetActive(itemValue[i], true);
            UIUtil.SetLabel(itemValue[i], "—", null);
            UIUtil.SetActive(stateColor[i], false);
            UIUtil.SetActive(buffaddValue[i], false);
        }
    }

    /// <summary>
    /// Stores the player for the per-row methods. With no player the default bPitcher of true
    /// applies, so the pitcher stat set is shown and each player stat counts as 0.
    /// </summary>
    public void SetAddStat(PlayerBase _player, StatUnit statUnit) {
        player = _player;
        if (_player == null) {
            SetAddStat(statUnit);
        }
        else {
            SetAddStat(statUnit, _player.isPitcher);
        }
    }

    private void SetAddStat(StatUnit statUnit, bool bPitcher = true) {
        // n and s are always equal: none when a StatUnit is given and buff when it is null, so a
        // missing StatUnit moves the object to the left-shifted position.
        transformtype n = (statUnit != null) ? transformtype.none : transformtype.buff;
        transformtype s = (statUnit != null) ? transformtype.none : transformtype.buff;
        int k = 0;
        int j = 0;
        

        // The equipment view goes through SetBuffStat, which also shows or hides the added-value
        // label. The preview goes through SetAddStat, which only sets that label's text.
        if (UItype == Type.equipment) {
            this.transform.localPosition = position[(int)s];
            k = 0;
            if (!bPitcher) {
                SetBuffStat(k++, statUnit, PlayerAddStat.B_LContact);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_RContact);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_Power);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_Eye);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_Speed);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_Defense);
                SetBuffStat(k++, statUnit, PlayerAddStat.B_Throw);
            }
            else {
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Control);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Movement);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Power);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Speed);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Stamina);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Spirits);
                SetBuffStat(k++, statUnit, PlayerAddStat.P_Recovery);
            }
        }
        else {
            this.transform.localPosition = position[(int)n];
            j = 0;
            if (!bPitcher) {
                SetAddStat(j++, statUnit, PlayerAddStat.B_LContact);
                SetAddStat(j++, statUnit, PlayerAddStat.B_RContact);
                SetAddStat(j++, statUnit, PlayerAddStat.B_Power);
                SetAddStat(j++, statUnit, PlayerAddStat.B_Eye);
                SetAddStat(j++, statUnit, PlayerAddStat.B_Speed);
                SetAddStat(j++, statUnit, PlayerAddStat.B_Defense);
                SetAddStat(j++, statUnit, PlayerAddStat.B_Throw);
            }
            else {
                SetAddStat(j++, statUnit, PlayerAddStat.P_Control);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Movement);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Power);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Speed);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Stamina);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Spirits);
                SetAddStat(j++, statUnit, PlayerAddStat.P_Recovery);
            }
        }
    }

    /// <summary>
    /// Fills one preview row: itemValue shows the signed bonus and buffaddValue the capped sum. For
    /// bonus 5 and player stat 60, the labels read 5 and 65 under a limit of 100; with a limit of
    /// 62 the second reads 62. The cap only bounds from above.
    /// </summary>
    private void SetAddStat(int index, StatUnit statUnit, PlayerAddStat statType) {
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);
        int bonus = 0; // 서포터
        if (statUnit != null) {
            bonus = statUnit.Get(statType);
        }
        int playerStat = (player!=null) ? player.GetStat(statType) : 0; //플레이어
        int total = Mathf.Min(bonus + playerStat, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        // A negative bonus returns here, leaving buffaddValue's text and visibility as earlier
        // calls set them.
        if (0 > bonus) {
            UIUtil.SetColor(stateColor[index], new UnityEngine.Color(0f, 0.44313725490196076f, 0.73333333333333328f, 1f));
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", bonus), null);
            return;
        }
        UIUtil.SetColor(stateColor[index], new UnityEngine.Color(0.58823529411764708f, 0f, 0f, 1f));
        // A zero bonus, including the case of a null StatUnit, shows dashes in both labels.
        if (bonus != 0) {
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", bonus), null);
            UIUtil.SetLabel(buffaddValue[index], total.ToString(), null);
        }
        else {
            UIUtil.SetLabel(itemValue[index], "—", null);
            UIUtil.SetLabel(buffaddValue[index], "—", null);
        }
    }

    /// <summary>
    /// Fills one equipment row with the same bonus and capped sum as the preview path, but also
    /// controls visibility. Bonus -3 with stat 50 shows blue, -3 and 47. Bonus 0 hides the sprite
    /// and added label and shows 0. Bonus 4 with stat 50 shows red, 4 and 54 when the limit is at
    /// least 54.
    /// </summary>
    private void SetBuffStat(int index, StatUnit statUnit, PlayerAddStat statType) {
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);
        int bonus = (statUnit != null) ? statUnit.Get(statType) : 0;
        int stat = (player != null) ? player.GetStat(statType) : 0;

        // stat is overwritten with the capped sum, so the labels below show the total rather than
        // the player's own value.
        stat = Mathf.Min(bonus + stat, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        if (0 > bonus) {
            UIUtil.SetActive(stateColor[index], true);
            UIUtil.SetActive(buffaddValue[index], true);
            UIUtil.SetColor(stateColor[index], new UnityEngine.Color(0f, 0.44313725490196076f, 0.73333333333333328f, 1f));
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", bonus), null);
            UIUtil.SetLabel(buffaddValue[index], stat.ToString(), null);
            return;
        }

        // The red color is set before the zero check, so a zero-bonus row keeps red on its hidden
        // sprite.
        UIUtil.SetColor(stateColor[index], new UnityEngine.Color(0.58823529411764708f, 0f, 0f, 1f));
        if (bonus == 0) {
            UIUtil.SetActive(stateColor[index], false);
            UIUtil.SetActive(buffaddValue[index], false);
            UIUtil.SetLabel(itemValue[index], "0", null);
            UIUtil.SetLabel(buffaddValue[index], "—", null);
            return;
        }
        else {
            UIUtil.SetActive(stateColor[index], true);
            UIUtil.SetActive(buffaddValue[index], true);
        }

        UIUtil.SetLabel(itemValue[index], string.Format("{0}", bonus), null);
        UIUtil.SetLabel(buffaddValue[index], stat.ToString(), null);
    }

    /// <summary>
    /// Shows the uncapped sum of data.statValue and the player's matching stat in buffaddValue, red
    /// for a non-negative statValue and blue for a negative one. It reads this.player without a
    /// null check, so a player must be set first. The caller chooses the row index.
    /// </summary>
    private void SetUI(int index, AddStatData data) {
        UIUtil.SetActive(stateColor[index], true);
        int total = data.statValue + this.player.GetStat(this.ConvertTypeToStat(data.statType));
        if (data.statValue >= 0) {
            UIUtil.SetColor(this.stateColor[index], new Color(0.58823529411764708f, 0f, 0f, 1f));
            UIUtil.SetActive(this.buffaddValue[index], true);
            UIUtil.SetLabel(this.buffaddValue[index], total, null);
        }
        else {
            UIUtil.SetActive(this.buffaddValue[index], true);
            UIUtil.SetLabel(this.buffaddValue[index], total, null);
            UIUtil.SetColor(this.stateColor[index], new Color(0f, 0.44313725490196076f, 0.73333333333333328f, 1f));
        }
    }
    
    /// <summary>
    /// Maps an AddStatType to its row in the order ApplyPlayer assigns, with batter and pitcher
    /// types sharing row numbers. Only P_Movement maps to row 1, and B_Contact maps to row 0, the
    /// left-contact row. Unknown types log an error and fall back to row 0.
    /// </summary>
    private int ConvertTypeToIndex(AddStatType type) {
        switch (type) {
            case AddStatType.B_Contact:
            case AddStatType.P_Control:
                return 0;

            case AddStatType.B_Power:
            case AddStatType.P_Power:
                return 2;

            case AddStatType.B_BattingEye:
            case AddStatType.P_Speed:
                return 3;

            case AddStatType.C_Speed:
            case AddStatType.P_Stamina:
                return 4;

            case AddStatType.C_Defense:
            case AddStatType.P_Spirits:
                return 5;

            case AddStatType.C_Throw:
            case AddStatType.P_Recovery:
                return 6;

            case AddStatType.P_Movement:
                return 1;
        }
        Debug.LogErrorFormat(ConstString.Log.PLAYER_ADD_STAT_TYPE, new object[] { type });
        return 0;
    }

    /// <summary>
    /// Maps an AddStatType to the PlayerAddStat used for stat lookups. B_Contact reads the
    /// left-contact stat, and the C_ types map to batter stats. Unknown types log an error and fall
    /// back to B_LContact.
    /// </summary>
    private PlayerAddStat ConvertTypeToStat(AddStatType type) {
        switch (type) {
            case AddStatType.B_Contact:
                return PlayerAddStat.B_LContact;

            case AddStatType.B_Power:
                return PlayerAddStat.B_Power;

            case AddStatType.B_BattingEye:
                return PlayerAddStat.B_Eye;

            case AddStatType.C_Speed:
                return PlayerAddStat.B_Speed;

            case AddStatType.C_Defense:
                return PlayerAddStat.B_Defense;

            case AddStatType.C_Throw:
                return PlayerAddStat.B_Throw;

            case AddStatType.P_Control:
                return PlayerAddStat.P_Control;

            case AddStatType.P_Movement:
                return PlayerAddStat.P_Movement;

            case AddStatType.P_Power:
                return PlayerAddStat.P_Power;

            case AddStatType.P_Speed:
                return PlayerAddStat.P_Speed;

            case AddStatType.P_Stamina:
                return PlayerAddStat.P_Stamina;

            case AddStatType.P_Spirits:
                return PlayerAddStat.P_Spirits;

            case AddStatType.P_Recovery:
                return PlayerAddStat.P_Recovery;
        }
        Debug.LogErrorFormat(ConstString.Log.PLAYER_ADD_STAT_TYPE, new object[] { type });
        return PlayerAddStat.B_LContact;
    }

}
