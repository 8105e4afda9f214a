/*
 * Drives one year option in the synergy filter list. Apply stores the year, marks the item
 * selected when it equals the current filter, and sets the label text and color from that state. A
 * click plays the menu sound, runs the base click handling, then passes the stored year to
 * onFilter.
 */
using UnityEngine;

public class SynergyFilterItemUI : FrameFilterSortItem {
    public dgOnUIEventArg1 onFilter = null;
    public int yearNo = 0;
    
    public SynergyFilterItemUI() {
    }
    
    public override void Init() {
        base.Init();
    }

    public override void OnPressItem() {
        base.OnPressItem();
    }

    public override void OnReleaseItem() {
        base.OnReleaseItem();
    }

    public override void OnClickItem() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
        base.OnClickItem();
        
        if(onFilter != null) {
            onFilter(yearNo);
        }
    }

    protected override void SetColors() {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType) {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType) {
        return base.GetColorBySpriteBG(selType);
    }

    public void Apply(int _yearNo, int _curFilter) {
        yearNo = _yearNo;
        // Only an exact match with the current filter counts as selected; every other year gets
        // the default color.
        if (yearNo == _curFilter) {
            currSelType = SelectType.Select;
        } else {
            currSelType = SelectType.Default;
        }

        UIUtil.SetLabel(label_Name, GetFilterName());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    private string GetFilterName() {
        // Year 0 shows a localized string rather than the digit 0.
        if(yearNo == 0) {
            return Manage.Utility.GetString(925426);
        }
        return yearNo.ToString();
    }
}
