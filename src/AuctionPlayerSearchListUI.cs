/*
 * Shows a scrollable list of player names matching a search string and passes a click on any name
 * to onClickPlayer. Apply clears the old rows, adds one row per match, repositions the scroll view
 * and shows the empty message when nothing matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Utility = Manage.Utility;
using Unit;

public class AuctionPlayerSearchListUI : UIBase
{
    [SerializeField]
    private ScrollViewUI uiScrollView;
    [SerializeField]
    private UILabel label_EmptyDesc;
    
    public System.Action<string> onClickPlayer { get; set; }

    public override void Init()
    {
        base.Init();

        if (uiScrollView != null)
        {
            uiScrollView.MakeGameObjectPool(10, 5);
        }

        UIUtil.SetLabel(label_EmptyDesc, 933163);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(bool isActive, string inputName = "")
    {
        SetActive(isActive);

        // Hiding the list keeps its rows; they are replaced on the next activating call.
        if (isActive != false)
        {
            ClearItem();
            // If the result is not a List<string>, the cast yields null, so rows stay cleared and
            // the empty label keeps its previous state.
            var list = Utility.GetPlayerListByInputString(inputName) as List<string>;
            if (list != null)
            {
                var max = list.Count;
                for (var i = 0; i < max; ++i)
                {
                    ApplyItem(list[i]);
                }

                RefreshScrollView();

                UIUtil.SetActive(label_EmptyDesc, list.Count == 0);
            }
        }
    }

    private void ApplyItem(string fullName)
    {
        var ui = uiScrollView.AddItem<AuctionPlayerSearchItemUI>();
        if (ui != null)
        {
            ui.Apply(fullName);
            // Plain assignment replaces any handler a reused row already held, so a click reaches
            // this list once.
            ui.onClickPlayer = new System.Action<string>(OnClick_SelectPlayer);
        }
    }

    private void ClearItem()
    {
        if (uiScrollView != null)
        {
            uiScrollView.RemoveAll();
        }
    }

    private void RefreshScrollView()
    {
        if (uiScrollView != null)
        {
            uiScrollView.Reposition();
            uiScrollView.ResetPosition();
            // Scrolling is enabled only with 10 or more rows; with 9 it stays fixed.
            uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount >= 10);
        }
    }

    void OnClick_SelectPlayer(string fullName)
    {
        // With no listener set, a click is ignored.
        if (onClickPlayer != null)
        {
            onClickPlayer.Invoke(fullName);
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }
}
