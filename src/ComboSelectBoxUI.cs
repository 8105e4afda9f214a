/*
 * Drives a combo dropdown whose entries are the existing children of a UIGrid. Apply gives each
 * child item its 1-based position and the selected index, hooks its click to
 * OnClick_SelectComboItem, asks for a grid reposition and then hides the box. Item clicks are
 * forwarded through onSelectCombo.
 */
using UnityEngine;

public class ComboSelectBoxUI : UIBase {

    #region Private
    /// <summary>
    /// UIGrid
    /// </summary>
    [SerializeField] private UIGrid uiGrid;
    /// <summary>
    /// ラベルのプレハブ
    /// </summary>
    [SerializeField] private UIBase prefab_ListItem;

    private GameObjectPool pool_ListItem;
    #endregion

    public dgOnSelectCombo onSelectCombo;


    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void SetPanelDepth(int depth)
    {
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = depth;
        }
    }
    /// <summary>
    /// コンボボックスの各アイテムを選択状態に適用
    /// </summary>
    /// <param name="selectedIndex"></param>
    public void Apply(byte selectedIndex)
    {
        // Child n (counting from 0) gets position n+1, so a selectedIndex of 2 highlights the
        // second child.
        byte index = 0;
        while (index < uiGrid.transform.childCount)
        {
            ApplyItem(index, selectedIndex);
            index++;
        }

        RefreshUI();
    }

    private void ApplyItem(byte index, byte selectedIndex)
    {
        ComboSelectListItem compItem = 
                                        uiGrid.GetChild(index).GetComponent<ComboSelectListItem>();

        // Children without a ComboSelectListItem component are skipped.
        if (compItem != null)
        {
            compItem.Apply((byte)(index + 1), selectedIndex);

            compItem.onSelectCombo = OnClick_SelectComboItem;
        }
    }
    /// <summary>
    /// UIを更新
    /// </summary>
    private void RefreshUI()
    {
        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Refreshing also hides the box, so Apply always leaves it closed.
        OnClose();
    }

    public void OnClick_SelectComboItem(byte index)
    {
        // The forwarded value is the item's 1-based position; nothing is sent when no listener is
        // set.
        if (onSelectCombo != null)
        {
            onSelectCombo(index);
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }
}
