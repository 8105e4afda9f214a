/*
 * Lists trophies in a scrolling grid after a trophy reward. Open activates the window through
 * MainUI and stores it in the static uiBox. It then runs Init and Apply and raises the window
 * above every panel in the scene. Apply returns earlier items to the pool and adds one
 * TrophyInfoItemUI per entry, keyed by the entry's UID.
 */
using UnityEngine;
using System.Collections.Generic;
using Unit;

public class TrophyRewardResultBoxUI : UIBase
{
    [SerializeField]
    StringUIs stringUIs;
    [SerializeField]
    UIScrollView uiScroll;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    GameObjectPool goPool;
    public static TrophyRewardResultBoxUI uiBox;
    enum LabelType { Label_0, Label_1, Label_2 }

    public override void Init()
    {
        base.Init();

        // The pool is built only once, from the TrophyInfoItemUI resource, so repeated Init calls
        // reuse it.
        if (goPool == null)
            goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("TrophyInfoItemUI")), 20, 10);
        Unit.StringUIs.SetLabel(this.stringUIs, (int)LabelType.Label_0, LocalizeKey.Key961057);
        Unit.StringUIs.SetLabel(this.stringUIs, (int)LabelType.Label_1, LocalizeKey.Key961047);
        Unit.StringUIs.SetLabel(this.stringUIs, (int)LabelType.Label_2, LocalizeKey.Key900081);
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void Apply(List<Trophy.TrophyRoomData> lstTrophyData)
    {
        // A null list leaves the previous items on screen, because the pool is cleared only after
        // this check.
        if (lstTrophyData == null)
            return;
        goPool.Remove(uiGrid.gameObject);

        for(int index = 0; index < lstTrophyData.Count; ++index)
        {
            var go = this.goPool.AddChild(this.uiGrid.gameObject);
            if (null == go)
                continue;

            // Pooled items are expected to carry TrophyInfoItemUI, since the result is used
            // without a null check.
            var component = go.GetComponent<TrophyInfoItemUI>();
            component.Apply(lstTrophyData[index].UID);
        }
        uiScroll.ResetPosition();
        uiGrid.Reposition();
    }

    public void OnClickTrophyRoom()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        SetActive(false);
        AppMove.Action(300, 4);
    }

    public static void Open(List<Trophy.TrophyRoomData> lstTrophyData)
    {
        uiBox = MainUI.ActiveUI<TrophyRewardResultBoxUI>(UI.TrophyRewardResultBoxUI, new UIResc("TrophyRewardResultBoxUI"), true);
        if (uiBox != null)
        {
            // Init runs on every open, making the pool if missing and setting the labels again.
            uiBox.Init();
            uiBox.Apply(lstTrophyData);

            UIPanel[] allPanels = GameObject.FindObjectsOfType<UIPanel>();
            UIPanel winPanel = uiBox.GetComponent<UIPanel>();
            if (winPanel != null)
            {
                // The depth starts at 0 and takes the highest depth of any UIPanel, the window's
                // own included. With panels at 5 and 20, the window and its scroll panel both get
                // 30.
                int depth = 0;
                for (int i = 0; i < allPanels.Length; ++i)
                {
                    UIPanel panel = allPanels[i];
                    depth = Mathf.Max(depth, panel.depth);
                }

                winPanel.depth = depth + 10;

                UIPanel winScrollPanel = uiBox.uiScroll.GetComponent<UIPanel>();
                winScrollPanel.depth = depth + 10;
            }
        }
    }
}
