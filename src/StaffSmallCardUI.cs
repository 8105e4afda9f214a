/*
 * Drives a small staff card with the same Apply and Adjust flow as the front card. It adds a
 * bottom strip sprite and uses the small-card variants of the background, lock icon and effect
 * background. A selection shows both a frame and a mark, whose color and sprite follow Src or
 * Dest. A blind overlay can be toggled, and isDisable reads its active state. Unlike the front
 * card, release always clears isPress. When a press callback exists, the long press runs release
 * at once, so the following click is not swallowed.
 */
using UnityEngine;

// 小カード
[RequireComponent(typeof(Unit.StaffBaseUI))]
public class StaffSmallCardUI : StaffCardUI
{
    #region variable

    // 選択状態
    public StaffCard.SelectType selectType { private set; get; }
    /// <summary>
    /// Derived from selectType, which only SetSelected changes.
    /// </summary>
    public bool isSelected { get { return (selectType != StaffCard.SelectType.None); } }

    // 暗転状態
    public bool isDisable { get { return (sprite_BlindBG.gameObject.activeSelf); } }

    // プレス
    public bool isPress { private set; get; }

    #endregion

    #region component

    // カード
    [SerializeField] UISprite sprite_CardBG;

    // 下部の1行
    [SerializeField] UISprite sprite_BottomBG;

    // 選択状態の丸
    [SerializeField] UISprite sprite_SelectMark;

    // 選択状態の枠
    [SerializeField] UISprite sprite_SelectBG;

    // ロック状態
    [SerializeField] UISprite sprite_Lock;

    // ブラインド表示
    [SerializeField] UISprite sprite_BlindBG;

    // ユニット
    public Unit.StaffBaseUI unit_StaffBase { get { return GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(transform); } }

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
        // Checks the staff argument itself, so a null staff (the default) logs an error after the
        // base setup and skips every card visual.
        base.Apply(staff);

        // 異常
        if (staff == null)
        {
            Debug.LogError(GlobalDefine.tempText);        //error
            return;
        }

        // カードUI
        SetCardUI(staff);

        // 選択確認
        SetSelected(false, StaffCard.SelectType.Dest);

        // カード演出セット
        SetCardEffectBG(staff);

    }

    /// <summary>再適用</summary>
    public override bool Adjust(StaffBase staff)
    {
        // When the base reports a change, redraws the character, background, bottom strip and
        // lock. Selection and the effect background are not touched.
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

        // カードBG
        SetCardBG(staff);

        // 下部BG
        SetBottomBG(staff);

        // ロック状態
        SetLockActive(staff.isLock);
    }


    #endregion

    #region original

    /// <summary>キャラクター画像セット</summary>
    void SetStaffBaseUI(StaffBase staff)
    {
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
            // Same background lookup as the front card, with an added true argument.
            StaffCard.Utility.SetCardBG(sprite_CardBG, StaffCard.Utility.GetFrontBGName(staff, true), true);
        }
    }
    /// <summary>下部BGセット</summary>
    void SetBottomBG(StaffBase staff)
    {
        if (sprite_BottomBG != null && staff != null)
        {
            // The bottom strip name comes from the staff and is set with SetSprite rather than
            // SetCardBG.
            UIUtil.SetSprite(sprite_BottomBG, StaffCard.Utility.GetSmallCardBottomBGName(staff), true);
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
    void SetCardEffectBG(GameObject root, StaffBase staff)
    {
        if (root != null && staff != null)
        {
            // Passes true where the front card passes false.
            var unit_BG = UIUtil.GetPrefab<Unit.EffectStaffCardBGUI>(root, StaffCard.Utility.GetEffectCardBG(true), false);
            if (unit_BG != null)
            {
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
            var data = StaffDefineKindTBL.GetKindData((int)staff.staffPosition);
            if (data != null)
            {
                // Uses smallLabel from the same kind entry the front card reads frontLabel from.
                unit_StaffBase.SetNameOption(data.smallLabel);
            }

        }
    }

    /// <summary>選択UI</summary>
    public override void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        // アクティブ
        UIUtil.SetActive(sprite_SelectBG, isActive);

        // マーク
        UIUtil.SetActive(sprite_SelectMark, isActive);

        // 種類
        selectType = (isActive ? type : StaffCard.SelectType.None);

        // 色
        if (type == StaffCard.SelectType.Src)
        {
            // As on the front card, the color and mark follow type even when isActive is false, so
            // hidden parts keep the last variant.
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
            // Src and Dest each pick their own mark sprite, alongside the frame color.
            UIUtil.SetSprite(sprite_SelectMark, "card_base_02_marking_r_01", true);
        }
        else if (type == StaffCard.SelectType.Dest)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
            UIUtil.SetSprite(sprite_SelectMark, "card_base_02_marking_b_01", true);
        }
    }

    /// <summary>ロックアイコン適用</summary>
    public override void SetLockActive(bool isActive)
    {
        if (sprite_Lock != null)
        {
            // Adds a true argument to the lock icon lookup, where the front card passes only the
            // flag.
            StaffCard.Utility.SetCardIcon(sprite_Lock, StaffCard.Utility.GetLockIconName(isActive, true), true);
        }
    }

    /// <summary>ブラインドセット</summary>
    public void SetBlindActive(bool isActive)
    {
        if (sprite_BlindBG != null)
        {
            // isDisable reads this sprite's activeSelf, so it reflects the last value set here.
            UIUtil.SetActive(sprite_BlindBG, isActive);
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
            // Consumes a click only when isPress is still set, that is after a long press with no
            // release yet.
            isPress = false;
            return;
        }

        // 選択音
        if (onClick != null || onClickUID != null)
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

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
            // Releases straight away: onReleaseEvent fires and isPress is cleared. Without a press
            // callback, isPress stays true until a release or a click.
            OnLongPressRelease();
        }

        // Redraws the current selection, which the release above may already have done.
        SetSelected(isSelected, selectType);
    }

    /// <summary>長押し解除イベント</summary>
    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null)
        {
            onReleaseEvent(uniqueID);
            // Redraws only when a release callback ran.
            SetSelected(isSelected, selectType);
        }
        // Cleared on every release, so a click after the release goes through to the callbacks.
        isPress = false;
    }


    #endregion

}
