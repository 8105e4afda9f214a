/*
 * Shows one scouter's report in three labels. Apply stores the scouter, sets the title from
 * ScoutManager's selected scouter name and rebuilds the player list. SetTime updates the countdown
 * label on its own, and the two click handlers only forward to delegates the owner assigns.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// A scouter's report: the players it found, each with its cost and whether it was recruited, and
/// the time left on the scouter.
/// </summary>
public class ScoutPlayerBoxUI : UIBase
{
	[SerializeField] UILabel label_Title = null;
	[SerializeField] UILabel label_Players = null;
	[SerializeField] UILabel label_Time = null;

	public dgOnClickRecruit onClickRecruit;
	public dgOnUIEvent onClickRefreshReport;

	Scouter scouter;

	public void Apply(Scouter info)
	{
		scouter = info;
		UIUtil.SetLabel(label_Title, Singleton<ScoutManager>.Inst.GetSelectedScouterName());
		RefreshPlayers();
	}

	public void RefreshScouterPlayer(int playerIndex)
	{
		RefreshPlayers();
	}

	void RefreshPlayers()
	{
		StringBuilder sb = new StringBuilder();
		if (scouter != null)
		{
			foreach (ScouterPlayer player in scouter.lstPlayerData)
			{
				PlayerData data = PlayerTBL.GetData(player.nPlayerID);
				// Writes one line per scouted player as index, name, +enchant and cost, with a
				// completion suffix when IsScoutComplete is 1. The player ID is printed when the
				// player table has no entry for it.
				sb.AppendFormat("{0}. {1} +{2} {3}{4}\n", player.btPlayerIndex,
					data != null ? data.name : player.nPlayerID.ToString(), player.btEnchantValue,
					Manage.Utility.GetMoneyText(player.nScoutCost),
					player.IsScoutComplete == 1 ? " " + Manage.Utility.GetString(931005) : string.Empty);
			}
		}
		UIUtil.SetLabel(label_Players, sb.ToString());
	}

	public void SetTime(int second)
	{
		// int.MinValue blanks the label, and any other negative value shows 00:00:00.
		if (second == int.MinValue)
		{
			UIUtil.SetLabel(label_Time, string.Empty);
			return;
		}
		if (second < 0)
			second = 0;
		// Hours are not wrapped, so 3725 gives 01:02:05 and 90000 gives 25:00:00.
		UIUtil.SetLabel(label_Time, string.Format("{0:00}:{1:00}:{2:00}", second / 3600, second / 60 % 60, second % 60));
	}

	public void OnClickRecruit(byte playerIndex)
	{
		if (onClickRecruit != null)
			onClickRecruit(playerIndex);
	}

	public void OnClickRefreshReport()
	{
		if (onClickRefreshReport != null)
			onClickRefreshReport();
	}
}
