/*
 * Drives a pop-up panel for choosing a roster position filter. Init gathers the child filter items
 * once and routes their clicks into OnFilter, as the public OnClick_ handlers also do. OnFilter
 * reports the chosen type through onClickFilter and then closes the panel. Apply opens the panel,
 * and SetUI shows the content group that matches the given group type and passes the current
 * filter type to each item.
 */
using System.Collections.Generic;

using UnityEngine;
using TeamManage;

/// <summary>
/// ポジションごとのフィルタボックスUIのマネージャー.
/// どの選手で見ていくのかを選ぶための機構.
/// </summary>
[System.Serializable]
public class PositionFilterBoxUI : UIBase
{
    public TeamManage.Roster.dgOnClickPlayerFilter   onClickFilter;
    /// <summary>
    /// Called after the panel is hidden; CloseFiterUI does nothing at all while this is null.
    /// </summary>
    public dgOnUIEvent      onCloseEvent;

    /// <summary>
    /// Indexed by the FilterContents value; goFilterContentsBG must be at least as long, since
    /// SetUI indexes both arrays with the same i.
    /// </summary>
    [SerializeField]
    private GameObject[]    goFilterContents;
    [SerializeField]
    private GameObject[]    goFilterContentsBG;
    private List<PositionFilterItem> listFilterItem;

    //==================================================================
    // Setup
    //==================================================================
    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Item lookup runs first so that listFilterItem exists when SetUI reads it; the close only
        // has an effect if onCloseEvent was already set and the panel is active.
        FindFilterItem();
        CloseFiterUI();
    }
    /// <summary>
    /// 終了処理.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// ポジション表示フィルターアイテムの探索.
    /// </summary>
    private void FindFilterItem()
    {
        if (listFilterItem == null)
        {
            listFilterItem = new List<PositionFilterItem>();
        }

        // Items are gathered once; a later call with a filled list returns without searching again
        // or re-wiring callbacks.
        if (0 < listFilterItem.Count)
        {
            return;
        }

        GameObjectUtil.FindChildInComponents(transform, listFilterItem);

        foreach (var item in listFilterItem)
        {
            item.Init();
            // Each child item reports its click through OnFilter, the same path the OnClick_
            // handlers use.
            item.onClickPosition = OnFilter;
        }
    }

    //==================================================================
    // Methods
    //==================================================================
    /// <summary>
    /// フィルター開く.
    /// </summary>
    private void OpenFilterUI()
    {
        SetActive(true);
    }
    /// <summary>
    /// フィルター閉じる.
    /// </summary>
    public void CloseFiterUI()
    {
        if (onCloseEvent != null)
        {
            // The active check keeps onCloseEvent from firing again when the panel is already
            // hidden.
            if (isActive == true)
            {
                SetActive(false);
                onCloseEvent();
            }
        }
    }
    /// <summary>
    /// フィルター情報やら開く時のUI情報をセットしたりする.新規に開ききるまで.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, TeamManage.Roster.FilterContents groupType)
    {
        OpenFilterUI();

        SetUI(setInfo, groupType);
    }
    /// <summary>
    /// UI情報を直接更新.
    /// </summary>
    public void SetUI(TeamManage.SetInfo setInfo, TeamManage.Roster.FilterContents groupType)
    {
        if (goFilterContents != null)
        {
            // Only the entry whose index equals the group type stays on, together with its
            // background; e.g. a group value of 1 turns on element 1 and turns off all others.
            for (int i = 0; i < goFilterContents.Length; i++)
            {
                // activeなエレメント
                goFilterContents[i].SetActive(i == (int)groupType);
                goFilterContentsBG[i].SetActive(i == (int)groupType);
            }
        }

        // listFilterItem is created in FindFilterItem, so Init must run before this; each item is
        // passed setInfo.filterType.
        if (0 < listFilterItem.Count)
        {
            foreach (var item in listFilterItem)
            {
                item.Apply(setInfo.filterType);
            }
        }
    }
    /// <summary>
    /// 各ポジション押下時のイベント.
    /// </summary>
    private void OnFilter(TeamManage.Roster.PositionFilterType filterType)
    {
        if (onClickFilter != null)
        {
            // The choice is reported before closing, so the listener runs while the panel is still
            // active and before onCloseEvent.
            onClickFilter(filterType, false);
        }

        CloseFiterUI();
    }


    //==========================================================================
    public void OnClick_PosC()
    {
        // Each OnClick_ handler sends one fixed filter type through OnFilter, so any choice is
        // reported and then closes the panel.
        OnFilter(TeamManage.Roster.PositionFilterType.PosC);

    }
    public void OnClick_Pos1B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos1B);

    }
    public void OnClick_Pos2B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos2B);

    }
    public void OnClick_Pos3B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos3B);

    }
    public void OnClick_PosCF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosCF);

    }

    public void OnClick_PosLF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosLF);

    }
    public void OnClick_PosRF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosRF);

    }
    public void OnClick_PosDH()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosDH);

    }
    public void OnClick_PosSS()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosSS);

    }
    public void OnClick_PosSP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosSP);

    }
    public void OnClick_PosRP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosRP);

    }
    public void OnClick_PosCP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosCP);
    }
    public void OnClick_PosUse()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Usable);
    }


    public void OnClick_PosPitcherAll()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosPitcher);
    }
    public void OnClick_PosBatterAll()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosBatter);
    }
}
