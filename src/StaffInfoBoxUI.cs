/*
 * Fills a staff info box: the team-effect description is always set, the staff panel is filled
 * when a staff exists, and only a manager also shows how many roster players share its style out
 * of the roster maximum minus one.
 */
using UnityEngine;
using Manage;
using Unit;

public class StaffInfoBoxUI : UIBase
{
	[SerializeField]
	private StaffBaseUI uiStaffBase;
	[SerializeField]
	private UILabel label_Effect;
	[SerializeField]
	private UILabel label_EffectDesc;
	[SerializeField]
	private GameObject go_Manager;
	[SerializeField]
	private UILabel label_Count;

	public StaffInfoBoxUI()
	{
	}

	public override void Init()
	{
		base.Init();

		SetString();
	}

	private void SetString()
	{
		UIUtil.SetLabel(label_Effect, 941104);
	}

	public void Apply(StaffBase staff, TeamManage.SetInfo setInfo)
	{
		// Runs before the null check so that a null staff still clears the effect description to
		// an empty string.
		SetStaffEffect(staff);

		if (staff == null || uiStaffBase == null)
			return;

		uiStaffBase.Apply(staff);
		UIUtil.SetActive(go_Manager, staff.staffPosition == Staff.Position.Manager);

		if (staff.staffPosition != Staff.Position.Manager)
			return;

		Roster roster = Singleton<RosterManager>.Inst.FindRoster(setInfo.rosterNo);

		if (roster == null)
		{
			// If no roster is found, the count shows zero of zero.
			UIUtil.SetLabel(label_Count, string.Format(Manage.Utility.GetString(941105), 0.ToString(), 0.ToString()));
		}
		else
		{
			// The shown maximum is one less than GetMaxCount, so a maximum of 26 displays as 25.
			UIUtil.SetLabel(label_Count, string.Format(Manage.Utility.GetString(941105), roster.GetSamePlayStyleCount(staff.staffStyle, setInfo.isDH).ToString(), (roster.GetMaxCount() - 1).ToString()));
		}
	}

	private void SetStaffEffect(StaffBase staff)
	{
		UIUtil.SetLabel(label_EffectDesc, (staff != null) ? Staff.StaffUtility.GetTeamEffDesc(staff) : string.Empty);
	}
}
