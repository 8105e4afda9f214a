/*
 * Wraps one sort button in a player list header. The constructor finds a label and two arrow
 * sprites under the given root, writes the button text and hides both arrows. Apply then sets
 * colours and shows at most one arrow, chosen by the sort direction.
 */
using System.Net.Sockets;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class PlayerListSortType : UIBase
{
    public UILabel uiName { get; private set; }
    public UISprite uiArrowUp { get; private set; }
    public UISprite uiArrowDown { get; private set; }
    public GameObject gameObject { get; private set; }
    /// <summary>
    /// Read from gameObject on each access, so it is null until gameObject is set.
    /// </summary>
    public Transform transform { get { return (gameObject != null) ? gameObject.transform : null; } }

    public PlayerListSortType(GameObject root, string btnName)
    {
        // Assigned before the child lookups because they search under transform.
        gameObject = root;
        uiName = GameObjectUtil.FindChildInComponent<UILabel>(transform);
        if (uiName != null) UIUtil.SetLabel(uiName, btnName, CustomColor.Basic_SubTitle);
        uiArrowUp = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "UIIcon_ArrayUp");
        if (uiArrowUp != null) uiArrowUp.gameObject.SetActive(false);
        uiArrowDown = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "UIIcon_ArrayDwon");
        if (uiArrowDown != null) uiArrowDown.gameObject.SetActive(false);
    }

    /// <summary>
    /// Apply(true, true) shows the up arrow, Apply(true) the down arrow, and Apply(false) hides
    /// both.
    /// </summary>
    public void Apply(bool bActive, bool bLesser = false)
    {
        SetColor(bActive);
        SetArrowActive(bActive, bLesser);
    }

    private void SetColor(bool bActive)
    {
        if (bActive)
        {
            uiName.color = CustomColor.Color_12;
            uiArrowUp.color = CustomColor.Color_12;
            uiArrowDown.color = CustomColor.Color_12;
        }
        else
        {
            // Only the label is reset here; the arrows keep their colour but are hidden by
            // SetArrowActive.
            uiName.color = CustomColor.Basic_SubTitle;
        }
    }
    private void SetArrowActive(bool bActive, bool bLesser)
    {
        if (uiArrowUp != null) uiArrowUp.gameObject.SetActive(bActive && bLesser == true);
        if (uiArrowDown != null) uiArrowDown.gameObject.SetActive(bActive && bLesser == false);
    }

}
