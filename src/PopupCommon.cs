/*
 * Holds two NGUI-based screens for versus play. VersusSceneUI reserves one base slot per UIType
 * value and offers paired Active/Inactive methods. Each Active method loads a prefab resource into
 * its slot and returns the typed component, logging an error when the result is null.
 * RewardListGroupUI builds a pooled list with one row per rank kind for a VersusInfo. Its Init
 * must run before Apply, because Init creates the item pool that clearing and adding rows both
 * use, and it also fills the fixed header labels.
 */
using System.Collections.Generic;
using UnityEngine;

#region VERSUS
public class VersusSceneUI : UIManager
{
    /// <summary>
    /// Each member is a slot index into the manager's base array; Max is not a screen but the slot
    /// count, so a new screen must be added before Max to get a slot of its own.
    /// </summary>
    public enum UIType : int
    {
        VersusMain,
        FriendShipMain,
        FriendShipResult,
        MatchStart,
        MatchResult,

        Max
    }

    /// <summary>
    /// Optional scene unit component; Init calls Apply on it only when it has been assigned in the
    /// inspector.
    /// </summary>
    [SerializeField] private Unit.SceneUnitUI uiSceneUnit = null;
    //----------------------

    public override void Init()
    {
        // Allocates UIType.Max, that is five, slots before base.Init, so every later
        // Active/Inactive call indexes within that range.
        base.NewBases((int)UIType.Max);
        base.Init();

        if(uiSceneUnit != null) {
            uiSceneUnit.Apply();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public FriendShipMatchMainUI ActiveFriendMainUI()
    {
        // The caller still receives null after the error is logged, so callers must check the
        // returned component themselves.
        var ui = this.Active<FriendShipMatchMainUI>((int)UIType.FriendShipMain, new UIResc(AppResc.uiFriendShipMatchMain));
        if(ui == null)
            Debug.LogErrorFormat("ActiveFriendMainUI Error!");

        return ui;
    }

    public FriendShipMatchMainUI InactiveFriendMainUI()
    {
        return base.Inactive<FriendShipMatchMainUI>((int)UIType.FriendShipMain);
    }

    public FriendShipMatchResultSceneUI ActiveFriendResultUI()
    {
        var ui = this.Active<FriendShipMatchResultSceneUI>((int)UIType.FriendShipResult, new UIResc(AppResc.uiFriendShipMatchResult));
        if(ui == null)
            Debug.LogError("ActiveFriendShipMatchResultUI Error!");

        return ui;
    }

    public FriendShipMatchResultSceneUI InactiveFriendResultUI()
    {
        return this.Inactive<FriendShipMatchResultSceneUI>((int)UIType.FriendShipResult);
    }

    public VersusMainSceneUI ActiveVersusMainUI()
    {
        // Unlike the other slots, this call passes a flag that is true only when At finds no
        // VersusMainSceneUI in the VersusMain slot, so the argument depends on what that slot
        // currently holds.
        var ui = base.Active<VersusMainSceneUI>((int)UIType.VersusMain, new UIResc(AppResc.uiVersusMain), null, At<VersusMainSceneUI>((int)UIType.VersusMain) == null);
        if(ui == null)
            Debug.LogErrorFormat("ActiveVersusMainUI Error!");

        return ui;
    }

    public VersusMainSceneUI InactiveVersusMainUI()
    {
        return base.Inactive<VersusMainSceneUI>((int)UIType.VersusMain);
    }

    public VersusModeSceneUI ActiveVersusModeUI()
    {
        // Targets the VersusMain slot, the same one ActiveVersusMainUI uses, with a different
        // resource; the flag is computed by At for VersusModeSceneUI in that slot.
        var ui = base.Active<VersusModeSceneUI>((int)UIType.VersusMain, new UIResc(AppResc.uiVersusMode), null, At<VersusModeSceneUI>((int)UIType.VersusMain) == null);
        if(ui == null)
            Debug.LogErrorFormat("ActiveVersusModeUI Error!");

        return ui;
    }

    public VersusModeSceneUI InactiveVersusModeUI()
    {
        // Inactivates the shared VersusMain slot, the same slot InactiveVersusMainUI uses, only
        // with a different type argument.
        return base.Inactive<VersusModeSceneUI>((int)UIType.VersusMain);
    }

    public VersusMatchStartSceneUI ActiveMatchStartUI()
    {
        var ui = base.Active<VersusMatchStartSceneUI>((int)UIType.MatchStart, new UIResc(AppResc.uiVersusMatchStart));
        if(ui == null)
            Debug.LogErrorFormat("ActiveMatchStartUI Error!");

        return ui;
    }

    public VersusMatchStartSceneUI InactiveMatchStartUI()
    {
        return Inactive<VersusMatchStartSceneUI>((int)UIType.MatchStart);
    }

    public VersusMatchResultSceneUI ActiveMatchResultUI()
    {
        var ui = base.Active<VersusMatchResultSceneUI>((int)UIType.MatchResult, new UIResc(AppResc.uiVersusMatchResult));
        if(ui == null)
            Debug.LogErrorFormat("ActiveMatchResultUI Error!");

        return ui;
    }

    public VersusMatchResultSceneUI InactiveMatchResultUI()
    {
        return Inactive<VersusMatchResultSceneUI>((int)UIType.MatchResult);
    }
}
#endregion


#region REWARD
/// <summary>
/// 보상 리스트 그룹
/// - 게임 종료 시 나한테 부여되는 아이템 및 보상 리스트를 보여주기 위한 그룹
/// </summary>
public class RewardListGroupUI : UIBase
{
    [SerializeField] private UILabel label_List = null;
    [SerializeField] private UILabel label_Result = null;
    [SerializeField] private UILabel label_Reward = null;

    [SerializeField] private UIScrollView uiScrollView = null;
    [SerializeField] private UIGrid uiGrid = null;
    [SerializeField] private UIBase prefab_ListItem = null;

    /// <summary>
    /// Pool for the row prefab, built once in Init; ClearListItem and AddItem both dereference it,
    /// so both require Init to have run.
    /// </summary>
    private GameObjectPool pool_ListItem = null;

    //=================================================================================================
    #region BASE_METHOD
    //=================================================================================================
    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            // The null check makes a repeated Init reuse the existing pool instead of building a
            // second one on the same GameObject.
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 5, 1);
        }

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    //=================================================================================================
    #region PRIVATE_METHOD
    //=================================================================================================
    /// <summary>
    /// 리스트 아이템 초기화
    /// </summary>
    private void ClearListItem()
    {
        // The grid is repositioned only when Remove returns true, so a call with nothing to remove
        // leaves the layout alone.
        if (this.pool_ListItem.Remove(this.uiGrid.gameObject) == true)
        {
            this.uiGrid.Reposition();
        }
    }

    /// <summary>
    /// 디폴트 UI 세팅
    /// </summary>
    private void SetDefaultUI()
    {
        // Header texts are set from fixed numeric keys through UIUtil.SetLabel; they do not depend
        // on VersusInfo, which is why Init sets them rather than Apply.
        UIUtil.SetLabel(this.label_List, 912080);
        UIUtil.SetLabel(this.label_Result, 912081);
        UIUtil.SetLabel(this.label_Reward, 912082);
    }
    #endregion

    //=================================================================================================
    #region PUBLIC_METHOD
    //=================================================================================================
    public void Apply(VersusInfo vsInfo)
    {
        // Old rows are released first so that repeated Apply calls replace the list instead of
        // appending to it.
        ClearListItem();

        // Values 0 to 4 are cast straight to Versus.eRankKind, so each Apply requests exactly five
        // rows; a row whose pooled object or VersusWeeklyRewardListItem is missing is simply
        // skipped.
        for (int row = 0; row < 5; row++)
        {
            AddItem((Versus.eRankKind)row, vsInfo);
        }

        RefreshScrollUI();
    }
    #endregion

    //=================================================================================================
    #region MAKE_LIST
    //=================================================================================================
    /// <summary>
    /// 아이템 추가
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="vsInfo"></param>
    private void AddItem(Versus.eRankKind eType, VersusInfo vsInfo)
    {
        GameObject _obj = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if(_obj == null)
            return;

        // The row's content comes from the item's own Apply, which receives the rank kind and the
        // shared VersusInfo.
        VersusWeeklyRewardListItem _item = _obj.GetComponent<VersusWeeklyRewardListItem>();
        if(_item != null)
            _item.Apply(eType, vsInfo);
    }

    /// <summary>
    /// 스크롤 UI 갱신
    /// </summary>
    private void RefreshScrollUI()
    {
        if(this.uiScrollView != null)
            this.uiScrollView.ResetPosition();

        if (this.uiGrid != null)
            this.uiGrid.repositionNow = true;

        // Scrolling is enabled only when the grid has more than five children: the five rows Apply
        // builds give 5 > 5, which is false, so the view stays fixed unless the grid holds extra
        // children.
        this.uiScrollView.enabled = (this.uiGrid.transform.childCount > 5 ? true : false);
    }
    #endregion
}
#endregion
