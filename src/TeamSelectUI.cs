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

	public void HideBottom()
	{
		if (Bottom != null)
		{
			Bottom.SetActive(false);
		}
	}
}
