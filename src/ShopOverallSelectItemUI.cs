/*
 * Shows one labelled option that reports its index through onSelectOption when chosen. Press and
 * release switch the sprite and label between highlighted and normal colors through
 * OnSelectOption. Apply sets only the index, text and label, so the colors stay as placed until
 * the first press.
 */
using UnityEngine;

public class ShopOverallSelectItemUI : UIBase
{
    public System.Action<int> onSelectOption;
    
    [SerializeField] UILabel label_Option;

    [SerializeField] UISprite sprite_Option;

    bool isSelected;
    
    int index;

    string text = string.Empty;

    public int INDEX
    {
        get { return index; }
    }

    public string TEXT
    {
        get { return text; }
    }

    public void Apply(int index, string text)
    {
        this.index = index;
        this.text = text;

        UIUtil.SetLabel(label_Option, text);
    }

    public void OnSelectOverall()
    {
        // With no handler set, a click only marks the option selected.
        if (onSelectOption != null)
            onSelectOption(index);

        isSelected = true;
    }

    public void OnPressAction()
    {
        OnSelectOption(true);
    }

    public void OnReleaseAction()
    {
        OnSelectOption(false);
    }

    public void OnSelectOption(bool isActive)
    {
        sprite_Option.color = isActive ? CustomColor.Color_07 : CustomColor.Color_05;
        label_Option.color = isActive ? CustomColor.Color_20 : new UIColor(0.50980395f, 0.5294118f, 0.6f);
    }
}
