/*
 * Pairs a synergy list with a detail panel for one roster. Init makes a click on a list item
 * refresh the detail panel. Apply stores the roster number, resets the filter and the detail, then
 * fills the list. Apply and the click handler call both child panels without null checks, so both
 * references must be assigned.
 */
using UnityEngine;

public class PlayerSynergyUI : UIBase
{
    [SerializeField]
    SynergyListUI uiSynergyList;
    [SerializeField]
    SynergyDetailInfoUI uiSynergyDetail;

    public SynergyData selSynergyData					{ get { return uiSynergyList ? uiSynergyList.selSynergyData : null; } }
    public int rosterNo									{ get; private set; }
    public int curfilter								{ get { return uiSynergyList ? uiSynergyList.curfilter : 0; } }
    public bool isInitialize							{ get; private set; }

    public override void Init()
    {
        base.Init();

        if(uiSynergyList)
        {
            uiSynergyList.Init();
            uiSynergyList.onClickSynergy = new SynergyListItemUI.dgOnClickSynergy(OnClick_SynergyItem);
        }

        if (uiSynergyDetail)
            uiSynergyDetail.Init();

        isInitialize = true;
    }

    public void Apply(int _rosterNo)
    {
        this.rosterNo = _rosterNo;
        
        // Reset runs before the list is filled, so the list is filled with whatever filter it
        // holds after SetFilter(0).
        Reset();

        uiSynergyList.Apply(rosterNo, curfilter);
    }
    public void SetFilter(int filterID)
    {
        if (uiSynergyList)
            uiSynergyList.SetFilter(filterID);
    }

    void Reset()
    {
        SetFilter(0);
        OnClick_SynergyItem(null);
    }

    /// <summary>
    /// Ignores its argument and reads the selection back from the list, so the detail shows what
    /// the list currently holds as selected.
    /// </summary>
    void OnClick_SynergyItem(SynergyData data)
    {
        uiSynergyDetail.Apply(rosterNo, selSynergyData);
    }
}
