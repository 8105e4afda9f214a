using UnityEngine;

/// <summary>
/// Roster step with no card picked: shows the guide to pick a card. Enter shows this step and
/// Exit hides it.
/// </summary>
public class RosterWaitStepUI : UIBase, IState
{
	[SerializeField] UILabel label_Guide;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Guide, 925207, null);
	}

	public void Apply(TeamManage.SetInfo setInfo)
	{
	}

	public void Enter()
	{
		SetActive(true);
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
