/*
 * Shows one staff slot on a team management screen: a small staff card built under goCardRoot, or
 * an empty label, plus a position title and a change button. Init must run before Apply or
 * SetSelected, because both use the card created there. Card clicks and presses pass staff unique
 * IDs out through the public callbacks; the empty slot reports its position, and the change button
 * reports the slot's uniqueID.
 */
using UnityEngine;

public class TeamManageStaffCardItem : UIBase
{
	[SerializeField] UILabel label_Position;
	[SerializeField] UILabel label_Empty;
	[SerializeField] UIButton button_Change;
	[SerializeField] GameObject goCardRoot;
	[SerializeField] BoxCollider boxCollider;
	StaffCardUI uiStaffCard;

	public StaffBase staffBase;
	public System.Action<Staff.Position> onClickEmptyCard;
	public System.Action<int> onClickCard;
	public System.Action<int> onPressCard;
	public System.Action<int> onClickChange;


	/// <summary>
	/// An empty slot reports 0, which SetSelected compares against the source and destination IDs
	/// like any other ID.
	/// </summary>
	public int uniqueID => staffBase == null ? 0 : staffBase.uniqueID;
	public Staff.Position position { get; set; }



	public override void Init()
	{
		base.Init();
		uiStaffCard = UIUtil.GetPrefab<StaffSmallCardUI>(goCardRoot, AppResc.staffSmallCardPrefab, false);

		SetString();
	}

	void SetString()
	{
		UIUtil.SetLabel(label_Empty, 941106, null);
		UIUtil.SetButton(button_Change, true, 925428, null);
	}

	public void Apply(StaffBase staff)
	{
		staffBase = staff;
		if (staff != null)
		{
			uiStaffCard.Apply(staff);

			uiStaffCard.onClickUID = OnClickCard;
			uiStaffCard.onPressEvent = OnPressCard;
		}
		SetBoxCollider(staff == null);

		UIUtil.SetActive(goCardRoot, staff != null);
		UIUtil.SetActive(label_Empty, staffBase == null);
	}


	public void SetPosition(Staff.Position pos)
	{
		// Any position other than Batter, Pitcher or Manager keeps -1 as its text ID.
		int positionTextID = -1;

		position = pos;
		switch (pos)
		{
			case Staff.Position.Batter:		positionTextID = 941109; break;
			case Staff.Position.Pitcher:	positionTextID = 941110; break;
			case Staff.Position.Manager:	positionTextID = 941111; break;
		}
		UIUtil.SetLabel(label_Position, positionTextID, null);
	}


	public void SetBoxCollider(bool bEnable)
	{
		if (boxCollider != null)
		{
			boxCollider.enabled = bEnable;
		}
	}

	public void SetSelected(TeamManage.SetInfo setInfo)
	{
		// This first clears the card's selection and hides the button, then applies the current
		// selection state.
		uiStaffCard.SetSelected(false, StaffCard.SelectType.Dest);
		UIUtil.SetActive(button_Change, false);

		// src와 dest가 같으면 선택이 한번만 되야함. 바꿀수없음.
		uiStaffCard.SetSelected(uniqueID == setInfo.destStaffUID || uniqueID == setInfo.srcStaffUID,
			uniqueID == setInfo.destStaffUID ? StaffCard.SelectType.Dest : StaffCard.SelectType.Src);

		// The button shows for the source staff when the destination is valid, or for the
		// destination staff in an empty lineup. For example, with src 5, dest 7 and a valid
		// destination, only the card with uniqueID 5 shows it.
		bool isSelectedChangable =
			(uniqueID == setInfo.srcStaffUID && setInfo.isDestStaffValid) || (setInfo.isEmptyLineup && uniqueID == setInfo.destStaffUID);
		UIUtil.SetActive(button_Change, isSelectedChangable);
	}

	public void OnClickEmptyCard()
	{
		if (onClickEmptyCard != null) { onClickEmptyCard(position); }
	}

	void OnClickCard(int staffUID)
	{
		if (onClickCard != null) { onClickCard(staffUID); }
	}

	void OnPressCard(int staffUID)
	{
		if (onPressCard != null) { onPressCard(staffUID); }
	}

	public void OnClickChange()
	{
		if (onClickChange != null) { onClickChange(uniqueID); }
	}
}
