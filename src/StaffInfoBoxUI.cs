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
		// Runs before the null check so a null staff clears the effect text.
		SetStaffEffect(staff);

		if (staff == null || uiStaffBase == null)
			return;

		uiStaffBase.Apply(staff);
		UIUtil.SetActive(go_Manager, staff.staffPosition == Staff.Position.Manager);

		if (staff.staffPosition != Staff.Position.Manager)
			return;

		// Only managers reach here; setInfo is dereferenced without a null check, so callers must
		// pass it for manager staff.
		Roster roster = Singleton<RosterManager>.Inst.FindRoster(setInfo.rosterNo);

		if (roster == null)
		{
			UILabel uiLabel = label_Count;
			string @string = Manage.Utility.GetString(941105);
			int num = 0;
			string arg = num.ToString();
			num = 0;
			UIUtil.SetLabel(uiLabel, string.Format(@string, arg, num.ToString()));
		}
		else
		{
			UILabel uiLabel2 = label_Count;
			string string2 = Manage.Utility.GetString(941105);
			int num = roster.GetSamePlayStyleCount(staff.staffStyle, setInfo.isDH);
			string arg2 = num.ToString();
			// The limit shown is one less than the roster's maximum count; for a maximum of 26 the
			// label reads "n / 25".
			num = roster.GetMaxCount() - 1;
			UIUtil.SetLabel(uiLabel2, string.Format(string2, arg2, num.ToString()));
		}
	}

	private void SetStaffEffect(StaffBase staff)
	{
		UIUtil.SetLabel(label_EffectDesc, (staff != null) ? Staff.StaffUtility.GetTeamEffDesc(staff) : string.Empty);
	}
}
