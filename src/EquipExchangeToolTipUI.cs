/*
 * Press-and-hold tooltip that lists exchange points per equipment grade. Apply fills the
 * serialized point rows in order from the exchange point table, and SetActiveInfo shows or hides
 * the main group while remembering the state in isActive.
 */
using UnityEngine;
using System;
using Equip;

public class EquipExchangeToolTipUI : UIBase
{
    /// <summary>
    /// One serialized row holding a grade name and a point value; Init shows dashes until Apply
    /// supplies data.
    /// </summary>
    [Serializable]
    public class EquipExchangePointUI
    {
        [SerializeField]
        UILabel                 label_Grade                 = null;
        [SerializeField]
        UILabel                 label_Point                 = null;
        // ========================================
        // Init / Apply
        // ========================================
        public void Init()
        {
            UIUtil.SetLabel(label_Grade, "-");
            UIUtil.SetLabel(label_Point, "-");
        }
        public void Apply(EquipExchangePointData data)
        {
            UIUtil.SetLabel(label_Grade, Utility.GetEquipGradeName(data.equipKind));
            UIUtil.SetLabel(label_Point, data.point);
        }
    }

    [SerializeField] Unit.StringUIs uiStrings;

    [SerializeField] GameObject     object_MainGroup    = null;

    [SerializeField] EquipExchangePointUI[] uiPointLst  = null;

    bool                            isActive            = false;

    // ========================================
    // Init / Release / Destroy
    // ========================================
    public override void Init()
    {
        base.Init();

        SetString();
    }

    private void SetString()
    {
        Unit.StringUIs.SetLabel(uiStrings, 0, 929334); // Label_Grade
        Unit.StringUIs.SetLabel(uiStrings, 1, 929335); // Label_Return
        Unit.StringUIs.SetLabel(uiStrings, 2, 929336); // Label_InfoDesc
    }

    public void OnDisable()
    {
        SetActiveInfo(false);
    }

    public void Apply(bool bActive = false)
    {
        int _i = 0;
        // Table rows map to uiPointLst by position; the index advances even for null entries, so a
        // null entry leaves its row unchanged.
        foreach (var _item in Singleton<EquipExchangePointTBL>.Inst.lstData)
        {
            ApplyInfo(_i++, _item);
        }

        // Re-applies the remembered state, so the group stays visible or hidden as it was before
        // the refill.
        SetActiveInfo(isActive);
    }

    void ApplyInfo(int index, EquipExchangePointData info)
    {
        // Table rows past the end of uiPointLst are skipped.
        if(uiPointLst.Length <= index)
        {
            return;
        }

        if(info != null)
        {
            uiPointLst[index].Apply(info);
        }
    }

    public void SetActiveInfo(bool bActive)
    {
        if(null != object_MainGroup)
        {
            UIUtil.SetActive(object_MainGroup, bActive);
        }

        // Stored even when object_MainGroup is missing, so a later Apply restores this state.
        isActive = bActive;
    }

    // ========================================
    // Event etc...
    // ========================================
    public void OnPressTips()
    {
        // Shows the info while the tips button is pressed; OnReleaseTips hides it again.
        SetActiveInfo(true);
    }
    public void OnReleaseTips()
    {
        SetActiveInfo(false);
    }
}
