using UnityEngine;

/// <summary>
/// Base of the test panels: the manager that made the panel, and the running match they edit.
/// </summary>
public class cheatBase : MonoBehaviour
{
	protected CheatManager _mod;

	protected Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}
}
