/*
 * Tooltip listing the point bonus ratios from ClubBattlePointBonusRatioTBL, shown while the tips
 * control is pressed. Apply rebuilds the rows on each call. OnPressTips, OnReleaseTips and
 * OnDisable switch the main group through SetActiveInfo, which also stores the state in isActive.
 */
using Unit;
using UnityEngine;

public class ClubWarMemberToolTipUI : UIBase 
{
	#region Variables
	[SerializeField]	private StringUIs uiStrings;
	[SerializeField]	private GameObject object_MainGroup;
	[SerializeField]	private ScrollViewUI uiScrollView;

    private bool isActive;
    #endregion

    #region Base Function
    public override void Init()
	{
		base.Init();
		uiScrollView.MakeGameObjectPool( 10, 1 );

        SetString();
    }

    void SetString()
    {
        StringUIs.SetLabel(uiStrings, 0, 970559);
        StringUIs.SetLabel(uiStrings, 1, 970560);
        StringUIs.SetLabel(uiStrings, 2, 970561);
        StringUIs.SetLabel(uiStrings, 3, 970564);
    }

    public void OnDisable()
    {
        SetActiveInfo(false);
    }
    #endregion

    #region Function
    public void Apply(bool bActive = false)
    {
        uiScrollView.RemoveAll();

        foreach (ClubBattlePointBonusRatioData info in Singleton<ClubBattlePointBonusRatioTBL>.Inst.lstData)
        {
            // Rows whose ratio is zero or below are left out of the list.
            if (info.bonusRatio <= 0.0f)
                continue;

            ApplyItem(info);
        }
        
        // Reapplies the stored isActive, so a rebuild while the tips are pressed keeps the tooltip
        // visible.
        SetActiveInfo(isActive);
        RefreshScrollViewUI();
    }

    void ApplyItem(ClubBattlePointBonusRatioData info)
    {
        ClubWarToolTipListItemUI listItem = uiScrollView.AddItem<ClubWarToolTipListItemUI>();
        if (null != listItem)
        {
            // Names the row List plus the member count padded to two digits, e.g. List03 for 3.
            // This lets the alphabetical sort order rows by member count up to 99.
            listItem.name = string.Format("List{0}", info.memberCount.ToString("00"));
            listItem.Init();
            listItem.Apply(info);
        }
    }

    void RefreshScrollViewUI()
    {
        // Sorting has to happen before Reposition, which lays the rows out in their new order.
        uiScrollView.SortAlphabetically();
        uiScrollView.ResetPosition();
        uiScrollView.Reposition();
    }

    public void SetActiveInfo(bool bActive)
    {
        if (object_MainGroup != null)
            UIUtil.SetActive(object_MainGroup, bActive);
        isActive = bActive;
    } 
    #endregion

    #region ect
    public void OnPressTips()
    {
        SetActiveInfo(true);
    }
    public void OnReleaseTips()
    {
        SetActiveInfo(false);
    } 
    #endregion
}
