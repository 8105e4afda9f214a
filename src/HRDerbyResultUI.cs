using UnityEngine;
using Match;

/// <summary>
/// The home-run derby result at the end of the user's round: his home runs, his longest one and
/// the opponent's home runs.
/// </summary>
public class HRDerbyResultUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_UserCount;
	[SerializeField] private UILabel label_MaxDistance;
	[SerializeField] private UILabel label_AICount;

	private DataManager dataMgr { get { return Instance.dataMgr; } }

	public void Refresh()
	{
		HRDerbyRound round = dataMgr.hrDerby.GetPlayerRound();
		if (round == null)
			return;

		HRDerbyPlayerEx user = round.GetUserPlayer();
		HRDerbyPlayerEx ai = round.GetAIPlayer();

		UIUtil.SetLabel(label_UserCount, user != null ? user.totalCount.ToString() : "0");
		UIUtil.SetLabel(label_MaxDistance, Manage.Utility.GetStringFormat(910109, user != null ? (int)user.maxDistance : 0));
		UIUtil.SetLabel(label_AICount, ai != null ? ai.totalCount.ToString() : "0");
	}

	public void OnEnter(StateType state)
	{
		bool value = (state == StateType.GameEnd);
		SetActive(value);

		if (value)
			Refresh();
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}
