/*
 * One entry of a combo list: Apply records its 1-based position, marks it selected when that
 * equals the selected index, and recolors and relabels its name. A click plays the menu sound and
 * reports the position.
 */
using UnityEngine;

public class ComboSelectListItem : UIBase {

    #region Public
    /// <summary>
    /// 選択時（タップ時）のコールバック.
    /// </summary>
    public dgOnSelectCombo onSelectCombo;
    #endregion

    #region SerializeField
    // アイテム名
    [SerializeField] private UILabel label_Name;
    // 文字列ID
    [SerializeField] private int NameStringID;
    #endregion

    #region Private
    // 一覧内におけるコンボアイテムのインデックス
    // 1 - N
    private byte currItemIndex = 1;
    private bool isSelected = false;
    #endregion

    #region PublicMethod
    public void Apply(byte index, byte selectedIndex)
    {
        currItemIndex = index;
        isSelected = false;

        // For example, Apply(3, 3) selects this item, while Apply(3, 1) does not.
        if(selectedIndex == currItemIndex)
        {
            isSelected = true;
        }
        
        SetNameColor(isSelected);
    }

    #endregion

    #region PrivateMethod
    private void SetNameColor(bool isSelected = false)
    {
        Color color = new Color();
        if(isSelected == false)
        {
            color = CustomColor.Color_10;
        }
        else
        {
            color = CustomColor.Color_12;
        }
        
        label_Name.color = color;
        // The label text is reloaded from NameStringID on every Apply, together with the color.
        UIUtil.SetLabel(label_Name, Manage.Utility.GetString(NameStringID));
    }
    #endregion

    public void OnClick_ComboItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Before any Apply, the reported position is the default of 1.
        if (onSelectCombo != null)
        {
            onSelectCombo(currItemIndex);
        }
    }
}
