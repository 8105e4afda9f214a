/*
 * Shows a team-change dialog. Open activates the box and calls Apply with the user's team and a
 * callback. The embedded selector reports each pick to OnTeamChange(int). A pick that differs from
 * the current team opens a confirmation box, whose answer comes back through OnTeamChange(MsgID).
 * Only an Ok answer invokes the stored callback with the picked team and hides the box. Apply
 * configures the selector only when Init has already created it.
 */
using System;
using UnityEngine;

public class TeamChangeBoxUI : UIBase
{
	private TeamSelectUI						uiSelect;
	private int									oldTeamNo = 0;
	/// <summary>
	/// Holds the pending pick between the selector callback and the confirmation answer.
	/// </summary>
	private int									selTeamNo = 0;
	private Action<int>							onChange = null;
	
	//////////////////////////////////////////////////////////////////////////
	// 변경 불가
	//////////////////////////////////////////////////////////////////////////
	
    [SerializeField] private GameObject			goRoot = null;
    [SerializeField] private UILabel			label_Title = null;

    [SerializeField] private Unit.SceneUnitUI	uiSceneUnit = null;

	public static TeamChangeBoxUI Open(int userTeamNo, Action<int> onChangeTeam)
	{
		TeamChangeBoxUI ui = MainUI.ActiveUI<TeamChangeBoxUI>(UI.TeamChangeBoxUI, new UIResc(AppResc.prefab_TeamChangeBoxUI));
		if (ui != null) { ui.Apply(userTeamNo, onChangeTeam); }
		return ui;
	}

    public override void Init()
    {
		UIUtil.SetLabel(label_Title, 920070);

		if (null != uiSceneUnit)
			uiSceneUnit.Apply();
		
		uiSelect = MakeUI<TeamSelectUI>(goRoot, new UIResc(AppResc.prefab_TeamSelectUI));
		uiSelect.TeamSelectAction = OnTeamChange;
		
		base.Init();
    }
	public override void Clear()
	{
		base.Clear();
	}
	
	public override bool Shuts()
	{
		OnClose();
		return true;
	}
	
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}
	
	public void Apply(int userTeamNo, Action<int> onChangeTeam)
	{
		oldTeamNo = userTeamNo;
		
		if (uiSelect != null)
		{
			uiSelect.SetDefaultTeam(oldTeamNo);
			
			uiSelect.HideBottom();
		}
		
		onChange = onChangeTeam;
	}
	
	public void OnTeamChange(int teamNo)
	{
		selTeamNo = teamNo;
		
		// Picking the current team shows a notice instead of a confirmation, so the callback never
		// fires for it.
		if (selTeamNo != oldTeamNo)
		{
			string teamName = Manage.Utility.GetTeamName((byte)selTeamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);
			
			// Passing OnTeamChange here binds the MsgID overload, so the confirmation result
			// returns to this box.
			MessageLogoBoxUI.Open(OnTeamChange, Manage.Utility.GetTeamIDFromTeamNO(selTeamNo), 
									Manage.Utility.GetString(920071), 
									Manage.Utility.GetStringFormat(920072, teamName));
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, 920073);
		}
	}
	
	public void OnTeamChange(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			if (onChange != null)
				onChange(selTeamNo);
			
			SetActive(false);
		}
	}
	
	//////////////////////////////////////////////////////////////////////////
	public void OnClickClose() { OnClose(); }
}
