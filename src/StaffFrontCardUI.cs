/*
 * Drives a front-row staff card. Apply runs the base setup, then fills in the character unit, card
 * background, lock icon and name label, hides the selection frame and attaches the effect
 * background. Adjust redraws only the character, background and lock, and only when the base
 * reports a change. selectType holds the selection state, and SetSelected keeps it in step with
 * the frame's visibility and color. A long press sets isPress, and the next OnCardClick clears it
 * and returns without firing the click callbacks.
 */
using UnityEngine;

// 前衛カード
[RequireComponent(typeof(Unit.StaffBaseUI))]
public class StaffFrontCardUI : StaffCardUI
{
    #region variable

    // 選択状態
    public StaffCard.SelectType selectType { private set; get; }
    /// <summary>
    /// True only after SetSelected(true, ...), because SetSelected(false, ...) resets selectType to
    /// None.
    /// </summary>
    public bool isSelected { get { return (selectType != StaffCard.SelectType.None); } }

    // プレス
    public bool isPress { private set; get; }

    #endregion

    #region component

    // カード
    [SerializeField] UISprite sprite_CardBG;

    // ロック
    [SerializeField] UISprite sprite_Lock;

    // 選択確認
    [SerializeField] UISprite sprite_SelectBG;

    // ユニット
    public Unit.StaffBaseUI unit_StaffBase { get { return GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(this); } }


    #endregion

    #region initialize

    /// <summary>初期化</summary>
    public override void Init()
    {
        base.Init();
    }
    /// <summary>解放</summary>
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>初期適用</summary>
    public override void Apply(StaffBase staff = null)
    {
        base.Apply(staff);

        // Checks the inherited staffBase after the base setup, not the staff argument. When it is
        // null, the card keeps its previous sprites.
        if (staffBase == null)
        {
            Debug.LogError(GlobalDefine.tempText);        //error
            return;
        }


        // カードUI
        SetCardUI(staff);

        // 名前オプションセット
        SetNameOption(staff);

        // 選択確認
        SetSelected(false, StaffCard.SelectType.Dest);

        // カード演出セット
        SetCardEffectBG(staff);

    }

    /// <summary>再適用</summary>
    public override bool Adjust(StaffBase staff)
    {
        // Visuals are redrawn only when base.Adjust returns true. The name option, selection and
        // effect background keep what Apply set.
        if (base.Adjust(staff))
        {
            // カードUI
            SetCardUI(staff);

            return true;
        }
        return false;
    }

    /// <summary>カードUIセット</summary>
    void SetCardUI(StaffBase staff)
    {
        // キャラクター適用
        SetStaffBaseUI(staff);

        // カード適用
        SetCardBG(staff);

        // ロック状態
        SetLockActive(staff.isLock);
    }

    #endregion

    #region original

    /// <summary>キャラクター画像セット</summary>
    void SetStaffBaseUI(StaffBase staff)
    {
        // A missing child unit or a null staff leaves the character image unchanged.
        if (unit_StaffBase != null && staff != null)
        {
            unit_StaffBase.Apply(staff);
        }
    }

    /// <summary>カードBGセット</summary>
    void SetCardBG(StaffBase staff)
    {
        if (sprite_CardBG != null && staff != null)
        {
            // Uses the front background name. The small card passes an extra true argument to the
            // same lookup.
            StaffCard.Utility.SetCardBG(sprite_CardBG, StaffCard.Utility.GetFrontBGName(staff), true);
        }
    }

    /// <summary>カード演出BGセット</summary>
    void SetCardEffectBG(StaffBase staff)
    {
        if (sprite_CardBG != null && staff != null)
        {
            SetCardEffectBG(sprite_CardBG.gameObject, staff);
        }
    }
    /// <summary>
    /// Takes a root object, so the effect prefab is fetched under the card background's GameObject.
    /// </summary>
    void SetCardEffectBG(GameObject root, StaffBase staff)
    {
        if (root != null && staff != null)
        {
            // Passes false to GetEffectCardBG, where the small card passes true.
            var unit_BG = UIUtil.GetPrefab<Unit.EffectStaffCardBGUI>(root, StaffCard.Utility.GetEffectCardBG(false), false);
            if (unit_BG != null)
            {
                // The staff position, cast to int, is the same index that SetNameOption uses for
                // the kind table.
                unit_BG.Apply((int)staff.staffPosition);
            }
        }
    }

    /// <summary>名前オプションセット</summary>
    void SetNameOption(StaffBase staff)
    {
        // キャラクターUI
        if (unit_StaffBase != null && staff != null)
        {
            // The kind table is keyed by the position as an int. If it has no entry, the name
            // option stays as it was.
            var data = StaffDefineKindTBL.GetKindData((int)staff.staffPosition);
            if (data != null)
            {
                // Uses frontLabel. The small card reads smallLabel instead.
                unit_StaffBase.SetNameOption(data.frontLabel);
            }
        }
    }

    /// <summary>選択UI</summary>
    public override void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        // アクティブ
        UIUtil.SetActive(sprite_SelectBG, isActive);

        // 種類
        selectType = (isActive ? type : StaffCard.SelectType.None);

        // 色
        if (type == StaffCard.SelectType.Src)
        {
            // The color follows type even when isActive is false. Apply's SetSelected(false, Dest)
            // hides the frame, sets selectType to None and still tints it Color_21.
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
        }
        else if (type == StaffCard.SelectType.Dest)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
        }
    }

    /// <summary>ロックアイコン適用</summary>
    public override void SetLockActive(bool isLock)
    {
        if (sprite_Lock != null)
        {
            // The lock flag only chooses the icon name. The sprite is updated for both states
            // rather than hidden.
            StaffCard.Utility.SetCardIcon(sprite_Lock, StaffCard.Utility.GetLockIconName(isLock), true);
        }
    }

    #endregion

    #region event

    /// <summary>クリックイベント</summary>
    public void OnCardClick()
    {
        // 長押し解除
        if (isPress)
        {
            // Swallows the click that arrives after a long press. Release does not clear the flag
            // here, so this click is what resets it.
            isPress = false;
            return;
        }

        // 好き嫌い(カードID)
        if (onClick != null)
            onClick(staffID);

        // 割り当て用(ユニークID)
        if (onClickUID != null)
            onClickUID(uniqueID);
    }
    /// <summary>長押しイベント</summary>
    public void OnLongPress()
    {
        isPress = true;

        if (onPressEvent != null)
        {
            onPressEvent(uniqueID);
        }

        // Redraws the current state. With selectType None, this calls SetSelected(false, None):
        // None matches neither color branch, so the tint is untouched.
        SetSelected(isSelected, selectType);
    }
    /// <summary>長押し解除イベント</summary>
    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null)
        {
            onReleaseEvent(uniqueID);
        }
        // Redraws the selection after the release callback has run.
        SetSelected(isSelected, selectType);
    }


    #endregion


}
