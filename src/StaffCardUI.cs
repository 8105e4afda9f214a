/*
 * Base for staff card views. It holds the current StaffBase, exposes its IDs (0 when there is
 * none) and the click and press delegates that subclasses invoke, and declares the virtual hooks
 * they override. Apply by ID builds a StaffBase through StaffBase.BuildCard and passes it to the
 * StaffBase overload; Adjust accepts only a staff whose staffID and uniqueID both match the
 * current ones.
 */
using UnityEngine;

public class StaffCardUI : UIBase
{
    public dgOnClickCard onClick;
    public dgOnClickCard onClickUID;
    public dgOnClickCard onPressEvent;
    public dgOnClickCard onReleaseEvent;

    /// <summary>
    /// All four delegates share this int signature; the caller decides whether a staffID or a
    /// uniqueID is passed.
    /// </summary>
    public delegate void dgOnClickCard(int UID);

    #region -------------------------- Fetch

    public StaffBase staffBase { get; protected set; }
    public int uniqueID { get { return (staffBase == null) ? (0) : (staffBase.uniqueID); } }
    public int staffID { get { return (staffBase == null) ? (0) : (staffBase.staffID); } }

    /// <summary>
    /// Fetched with GetComponent on each access, so SetEnableCollider does nothing on an object
    /// without a BoxCollider.
    /// </summary>
    public BoxCollider boxCollider
    {
        get { return gameObject.GetComponent<BoxCollider>(); }
    }

    #endregion

    #region -------------------------- Event

    protected StaffBase GetStaffBase(int staffID)
    {
        // The same staffID is passed as both arguments to BuildCard.
        return StaffBase.BuildCard(staffID, staffID);
    }

    public virtual void Apply(int staffID)
    {
        Apply(GetStaffBase(staffID));
    }
    public virtual void Apply(StaffBase staff = null)
    {
        staffBase = staff;
    }

    public virtual bool Adjust(int staffID)
    {
        StaffBase staff = GetStaffBase(staffID);
        return Adjust(staff);
    }
    public virtual bool Adjust(StaffBase staff)
    {
        if (staff == null)
        {
            return false;
        }

        // Example: a card showing no staff reports IDs 0/0, so any staff with nonzero IDs is
        // rejected; Apply has to set the card before Adjust can update it.
        if (staffID != staff.staffID || uniqueID != staff.uniqueID)
        {
            Debug.LogWarningFormat("AdjustStaffCard: staff card not matched. ({0}/{1}, {2}/{3})",
                uniqueID, staff.uniqueID, staffID, staff.staffID);
            return false;
        }

        // try apply
        staffBase = staff;
        return true;
    }

    public virtual void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest) { }
    public virtual void SetEnableCollider(bool isActive)
    {
        if(boxCollider !=  null)
        {
            boxCollider.enabled = isActive;
        }
}

    /// <summary>
    /// Any nonzero byte counts as locked, so both 1 and 2 become true.
    /// </summary>
    public void SetLockActive(byte btLock) { SetLockActive(btLock > 0); }
    public virtual void SetLockActive(bool isActive) { }

    public virtual void SetSlotNo(int index)
    { }

    #endregion

}
