using System;
using UnityEngine;

/// <summary>
/// Base for team-select screens; owners set TeamSelectAction to receive the chosen team number.
/// </summary>
public class TeamSelectUI : UIBase {

	public Action<int> TeamSelectAction;

	[SerializeField]
	private GameObject Bottom;

	public virtual void SetDefaultTeam(int teamNo)
	{
		Debug.LogFormat("default team = {0}", teamNo);
	}

	/// <summary>
	/// A team's button in the list: the team number goes to the owner.
	/// </summary>
	public void OnSelectTeam(int teamNo)
	{
		TeamSelectAction(teamNo);
	}

	public void HideBottom()
	{
		if (Bottom != null)
		{
			Bottom.SetActive(false);
		}
	}
}
