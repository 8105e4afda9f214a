/*
 * Fills an end-of-game reward summary from a VersusInfo in two independent grids. The reward grid
 * starts with a ranker row, shown only for top-rank users, followed by one row per valid reward
 * item; the trophy grid has one row per trophy id. Apply builds the reward list and then the
 * trophy list, and each step clears its pooled rows, rebuilds them, toggles its empty label and
 * resets its scroll view. Init must come first, since it creates both pools, sets the fixed labels
 * and hides the tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 보상 리스트 그룹
/// - 게임 종료 시 나한테 부여되는 아이템 및 보상 리스트를 보여주기 위한 그룹
/// </summary>
public class RewardSimpleInfoGroupUI : UIBase
{
    [SerializeField] private UILabel label_RewardTitle = null;
    [SerializeField] private UILabel label_RewardEmpty = null;

    [SerializeField] private UILabel label_TrophyTitle = null;
    [SerializeField] private UILabel label_TrophyEmpty = null;

    [SerializeField] private UILabel label_Desc = null;

    [SerializeField] private GameObject goToolTip = null;
    [SerializeField] private UILabel label_TrophyName = null;

    [SerializeField] private UIScrollView uiScrollView = null;
    [SerializeField] private UIGrid uiGrid = null;
    [SerializeField] private UIBase prefab_ListItem = null;

    [SerializeField] private UIScrollView sv_Trophy = null;
    [SerializeField] private UIGrid grid_Trophy = null;
    [SerializeField] private UIBase prefab_TrophyListItem = null;

    /// <summary>
    /// There is one pool per grid, so clearing the reward grid never touches trophy rows, and the
    /// reverse.
    /// </summary>
    private GameObjectPool pool_ListItem = null;
    private GameObjectPool pool_TrophyListItem = null;

    //=================================================================================================
    #region BASE_METHOD
    //=================================================================================================
    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            // Each pool is created only if it is missing, so calling Init again keeps the pools
            // built so far.
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 4, 1);
        }

        if (pool_TrophyListItem == null)
        {
            pool_TrophyListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_TrophyListItem)), 4, 1);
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
        // Only the reward grid is cleared here; the trophy grid is cleared at the start of
        // SetTrophyList.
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
        UIUtil.SetLabel(this.label_RewardTitle, 912078);
        UIUtil.SetLabel(this.label_RewardEmpty, 913080);
        UIUtil.SetLabel(this.label_TrophyTitle, 913078);
        UIUtil.SetLabel(this.label_TrophyEmpty, 913079);

        UIUtil.SetLabel(this.label_Desc, 912085);
        // The tooltip starts hidden, and nothing else in this class shows it.
        UIUtil.SetActive(this.goToolTip, false);
    }
    #endregion

    //=================================================================================================
    #region PUBLIC_METHOD
    //=================================================================================================
    public void Apply(VersusInfo vsInfo)
    {
        SetRewardList(vsInfo);
        SetTrophyList(vsInfo);
    }

    /// <summary>
    /// 보상 리스트 셋팅
    /// </summary>
    /// <param name="vsInfo"></param>
    private void SetRewardList(VersusInfo vsInfo)
    {
        ClearListItem();

        // The grade row is added before the rewards so it is always the grid's first child,
        // whether it ends up visible or hidden.
        AddGradeItem(vsInfo);

        List<ItemUnit> rewards = vsInfo.rewardInfo.GetTotalRewardItem();
        // The empty label depends on the raw count, not on valid entries: a list holding only
        // invalid items hides the label yet adds no reward rows.
        UIUtil.SetActive(this.label_RewardEmpty, rewards.Count != 0 ? false : true);

        for (int i = 0; i < rewards.Count; i++)
        {
            var v = rewards[i];

            // Invalid entries are skipped, but i keeps counting, so row names keep their list
            // positions: with entry 1 invalid the rows are Reward_0 and Reward_2.
            if (v.isValid)
            {
                AddRewardItem(v, i);
            }
        }

        RefreshScrollUI();
    }

    /// <summary>
    /// [보상 타입] 랭커일 경우에만 랭커 정보 추가
    /// </summary>
    /// <param name="vsInfo"></param>
    private void AddGradeItem(VersusInfo vsInfo)
    {
        // A pooled row is taken even when the user is not a ranker; in that case it is deactivated
        // rather than returned to the pool.
        GameObject _obj = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (_obj == null)
            return;

        RewardSimpleInfoListItem _item = _obj.GetComponent<RewardSimpleInfoListItem>();
        if (_item == null)
            return;

        // Reward data is looked up for the UserRank kind from the mode type and the result's
        // rank_Point; the row is shown only when that data exists and IsRanker agrees.
        VersusNewResultRewardData _data = Versus.Utility.GetDataByRankClass(vsInfo.modeType, Versus.eRankKind.UserRank, vsInfo.resultInfo.rank_Point);
        if (_data != null && IsRanker(_data, vsInfo) == true)
        {
            _item.Apply(vsInfo);
            // The rename lets the ranker row be told apart from the Reward_n rows.
            _obj.name = string.Format("description");
        }
        else
        {
            _obj.SetActive(false);
            // Both the GameObject and the item component are switched off so the row stays hidden.
            _item.SetActive(false);
        }
    }

    /// <summary>
    /// 아이템 추가
    /// </summary>
    /// <param name="info"></param>
    /// <param name="index"></param>
    private void AddRewardItem(ItemUnit info, int index)
    {
        GameObject _obj = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (_obj != null)
        {
            RewardSimpleInfoListItem _item = _obj.GetComponent<RewardSimpleInfoListItem>();
            if (_item != null)
            {
                // Reward rows are initialised with the item-unit resource before Apply; the ranker
                // row gets no such Init call.
                _item.Init(new UIResc(AppResc.uiItemUnit64R));
                _item.Apply(info);
                _obj.name = string.Format("Reward_{0}", index);
            }
        }
    }

    /// <summary>
    /// 랭킹 트로피 리스트에 추가
    /// </summary>
    /// <param name="trophyUID"></param>
    private void AddTrophyRewardItem(int trophyUID)
    {
        GameObject _obj = this.pool_TrophyListItem.AddChild(this.grid_Trophy.gameObject);
        if (_obj == null)
            return;

        MaterialTrophyItemUI _item = _obj.GetComponent<MaterialTrophyItemUI>();
        // Each trophy row receives the trophy id and a fixed second argument of 1.
        if(_item != null)
            _item.Apply(trophyUID, 1);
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

        // Transform.childCount also counts inactive children, so a hidden ranker row still counts:
        // the ranker row plus four reward rows makes five children and scrolls, while the ranker
        // row plus three does not.
        this.uiScrollView.enabled = (this.uiGrid.transform.childCount > 4 ? true : false);
    }

    /// <summary>
    /// 랭커 여부
    /// </summary>
    /// <param name="vsInfo"></param>
    /// <returns></returns>
    private bool IsRanker(VersusNewResultRewardData inData, VersusInfo vsInfo)
    {
        if (inData == null)
            return false;

        // Top-rank status comes from a separate table lookup keyed by mode type and
        // resultInfo.rankPoint; inData only supplies the icon check.
        var _userPoint = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.resultInfo.rankPoint);

        if (_userPoint.isTopRank == false)
            return false;
        // A top-rank user whose reward data carries the INVALID_ICON marker still gets no ranker
        // row.
        if (inData.rankIcon.Equals(Module_Versus.INVALID_ICON))
            return false;

        return true;
    }
    #endregion

    //=================================================================================================
    #region TROPHY_INFO
    //=================================================================================================
    /// <summary>
    /// 트로피 아이템 추가
    /// </summary>
    /// <param name="vsInfo"></param>
    private void SetTrophyList(VersusInfo vsInfo)
    {
        // Existing trophy rows are released first, and the grid is repositioned only when Remove
        // returns true.
        if (this.pool_TrophyListItem.Remove(this.grid_Trophy.gameObject) == true)
        {
            this.grid_Trophy.Reposition();
        }

        List<int> trophies = vsInfo.rewardInfo.GetTrophyRewards();
        // The empty label shows only when there are no trophy ids; every id becomes a row, without
        // any filtering.
        UIUtil.SetActive(this.label_TrophyEmpty, trophies.Count != 0 ? false : true);

        for (int i = 0; i < trophies.Count; i++)
        {
            AddTrophyRewardItem(trophies[i]);
        }

        if (this.sv_Trophy != null)
            this.sv_Trophy.ResetPosition();

        if (this.grid_Trophy != null)
            this.grid_Trophy.repositionNow = true;

        // This method adds no extra row, so scrolling turns on from the fifth trophy: four ids
        // give 4 > 4, which is false.
        this.sv_Trophy.enabled = (this.grid_Trophy.transform.childCount > 4 ? true : false);
    }
    #endregion
}
