/*
 * List entry for one season difficulty. Apply looks up the difficulty's table row, sets the emblem
 * icon, and works out whether the entry is locked. RefreshBackgroundEffect then tints and scales
 * the icon by selection and that lock state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonLevelSelectListItem : UIBase {
    [SerializeField] UISprite sprite_SeasonIcon;
    [SerializeField] GameObject go_LockGroup;

    public dgOnUIEventArg1 onSelectLevel;

    private Season.CreateBaseInfo currCreateInfo;
    private SeasonSettingDifficult currTBLInfo;

    private bool isLocked;

    public int SEASON_LEVEL { get { return currCreateInfo.difficult; } }

    public Season.CreateBaseInfo SEASON_INFO { get { return currCreateInfo; } }

    public void Apply(Season.CreateBaseInfo info) {
        // An entry with no info, or with no table row for its difficulty, is hidden instead of
        // shown.
        if (info == null) {
            SetActive(active: false);
            return;
        }

        // The new info is stored before the table lookup. SEASON_LEVEL therefore reflects it even
        // when the entry is then hidden.
        currCreateInfo = info;

        currTBLInfo = SeasonSettingDifficultTBL.GetData(info.difficult);

        if (currTBLInfo == null) {
            SetActive(active: false);
            return;
        }

        SetSeasonIcon();
        SetLockGroup();
    }

    public void RefreshBackgroundEffect(bool bSelected) {
        if (sprite_SeasonIcon != null) {
            UIColor color = new UIColor();

            if (bSelected) {
                // isLocked comes from the last SetLockGroup call, so a selected locked entry gets
                // a different tint from a selected open one.
                if (isLocked) {
                    color = CustomColor.Color_09;
                }
                else {
                    color = CustomColor.Color_07;
                }
                sprite_SeasonIcon.GetComponent<TweenScale>().PlayForward();
            }
            else {
                color = CustomColor.Color_10;
                sprite_SeasonIcon.GetComponent<TweenScale>().PlayReverse();
            }

            UIUtil.SetColor(sprite_SeasonIcon, color);
        }
    }

    private void SetSeasonIcon() {
        // When the emblem cannot be set from the atlas, the icon is hidden.
        if (AppAtlas.Utility.SetGradeEmblemAtlas(sprite_SeasonIcon, 
            currTBLInfo.difficultIconName, UnitEnum.IconSize.IconSize_64) == false) {
            UIUtil.SetActive(sprite_SeasonIcon, active: false);
        }
    }

    private void SetLockGroup() {
        // An entry unlocks once its victory count reaches the table's open term. For example, 3
        // victories against a term of 5 stays locked, while 5 unlocks it.
        if (currCreateInfo.victoryCount >= currTBLInfo.openTermsValue) {
            isLocked = false;
        }
        else {
            isLocked = true;
        }

        go_LockGroup.SetActive(isLocked);
    }
}
