/*
 * Shows a destination and a source staff member side by side for a roster change, refilling both
 * panels from one setup record and passing cancel and detail clicks to subscribed callbacks. Apply
 * must run before a detail click so the stored IDs match the staff on screen; Enter and Exit show
 * and hide the panel as a state.
 */
using UnityEngine;
using System;

public class RosterChangeStaffStepUI : UIBase, IState
{
	[Header("Dest")]
	[SerializeField] StaffInfoBoxUI staffBoxUI_Dest;
	[SerializeField] TeamManagePlayerStatCompareUI statUI_Dest;

	[Header("Src")]
	[SerializeField] StaffInfoBoxUI staffBoxUI_Src;
	[SerializeField] TeamManagePlayerStatCompareUI statUI_Src;

	[SerializeField] UILabel label_Empty;

	public Action onClickDestCancel;
	public Action onClickSrcCancel;
	public Action<int> onClickStaffDetail;
	public dgOnUIEvent onEnterEvent;

	public int currDestUID { get; private set; }
	public int currSrcUID { get; private set; }

	public override void Init()
	{
		base.Init();

		if (staffBoxUI_Dest != null)
			staffBoxUI_Dest.Init();
		if (staffBoxUI_Src != null)
			staffBoxUI_Src.Init();

		SetString();
	}

	void SetString()
	{
		UIUtil.SetLabel(label_Empty, 941112, null);
	}

	public void Apply(TeamManage.SetInfo setInfo)
	{
		// An absent staff member is stored as 0, so a detail click on an empty side passes 0 to
		// the callback.
		currDestUID = (setInfo.destStaff == null) ? 0 : setInfo.destStaff.uniqueID;
		currSrcUID = (setInfo.srcStaff == null) ? 0 : setInfo.srcStaff.uniqueID;

		if (staffBoxUI_Dest != null)
		{
			UIUtil.SetActive(staffBoxUI_Dest, setInfo.destStaff != null);
			// The box is filled even while hidden, and it receives null when that side is empty.
			staffBoxUI_Dest.Apply(setInfo.destStaff, setInfo);
		}
		if (statUI_Dest != null)
			statUI_Dest.Apply(setInfo.destStaff);

		if (staffBoxUI_Src != null)
		{
			UIUtil.SetActive(staffBoxUI_Src, setInfo.srcStaff != null);
			staffBoxUI_Src.Apply(setInfo.srcStaff, setInfo);
		}
		if (statUI_Src != null)
			statUI_Src.Apply(setInfo.srcStaff);

		// The empty label tracks only the source side; a missing destination leaves it hidden.
		UIUtil.SetActive(label_Empty, setInfo.srcStaff == null);
	}

	public void OnClickDestCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// The sound plays even when no handler is subscribed.
		if (onClickDestCancel != null)
			onClickDestCancel();
	}

	public void OnClickSrcCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickSrcCancel != null)
			onClickSrcCancel();
	}

	public void OnClickDestDetail()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickStaffDetail != null)
			onClickStaffDetail(currDestUID);
	}

	public void OnClickSrcDetail()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickStaffDetail != null)
			onClickStaffDetail(currSrcUID);
	}

	public void Enter()
	{
		SetActive(true);

		// The event fires after activation, so handlers see the panel already visible.
		if (onEnterEvent != null)
			onEnterEvent();
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
