using System;
using UnityEngine;

/// <summary>
/// Team creation, name step: the chosen team and an input for the team name. Next asks the server
/// whether the name is free (onTeamNameCheck); its answer comes back in ReceiveNameCheck, and an
/// accepted name moves on to the nation step.
/// </summary>
public class TeamNameSelectSceneUI : UIBase
{
	[SerializeField] private Unit.TeamInfoUI teaminfo = null;
	[SerializeField] private UIInput input_Name = null;
	[SerializeField] private UILabel label_Result = null;

	public Action onNext;
	public Action onback;
	public Action<string> onTeamNameCheck;

	/// <summary>
	/// The back key takes the same path as the back button.
	/// </summary>
	public override bool Shuts()
	{
		OnBack();
		return true;
	}

	public void Apply(int teamNo)
	{
		teaminfo.SetTeamEmblemFromTeamNO((byte)teamNo, UnitEnum.TeamEmblem.Emblem_Primart_main);
		teaminfo.SetTeamColorFromTeamNO((byte)teamNo, 0.4f);
		teaminfo.SetTeamNameFromTeamNO((byte)teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);

		input_Name.value = Singleton<TeamCreateManager>.Inst.teamName ?? string.Empty;
		UIUtil.SetLabel(label_Result, string.Empty);
	}

	/// <summary>
	/// The server's answer to the name: its message (string id) is shown either way.
	/// </summary>
	public void ReceiveNameCheck(int szResult, bool bSuccess)
	{
		UIUtil.SetLabel(label_Result, Manage.Utility.GetString(szResult));
	}

	/// <summary>
	/// An empty name is refused here; any other is checked by the scene and the server.
	/// </summary>
	public void OnNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		string name = input_Name.value == null ? string.Empty : input_Name.value.Trim();
		if (name.Length == 0)
		{
			MessageUI.Active(933062, 1.5f, true);
			return;
		}
		onTeamNameCheck(name);
	}

	public void OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onback();
	}
}
