/*
 * Fills the result's pitcher labels from a GameResult and marks a user win. Each UID goes through
 * GetPlayerName, which shows a dash for values of 0 or less and for ids the player table does not
 * have.
 */
using UnityEngine;

/// <summary>
/// The result's pitchers: the winning, losing and saving pitcher of the game. The user's side
/// is marked.
/// </summary>
public class MatchResultPitcherRecUI : UIBase
{
	[SerializeField] private UILabel label_WinPitcher;
	[SerializeField] private UILabel label_LosePitcher;
	[SerializeField] private UILabel label_SavePitcher;
	[SerializeField] private GameObject go_UserWin;

	public void Apply(Match.GameResult result, bool isHomeUser)
	{
		if (result == null)
			return;

		UIUtil.SetLabel(label_WinPitcher, GetPlayerName(result.winPitcherUID));
		UIUtil.SetLabel(label_LosePitcher, GetPlayerName(result.losePitcherUID));
		UIUtil.SetLabel(label_SavePitcher, GetPlayerName(result.savePitcherUID));

		// The user's score is read from their own side. Example: a home user who wins 5 to 3 at
		// home gets the mark, while a tie leaves it off.
		int userScore = isHomeUser ? result.homeScore : result.awayScore;
		int otherScore = isHomeUser ? result.awayScore : result.homeScore;
		UIUtil.SetActive(go_UserWin, userScore > otherScore);
	}

	private static string GetPlayerName(int playerID)
	{
		if (playerID <= 0)
			return "-";

		PlayerData data = PlayerTBL.GetData(playerID);
		return data != null ? data.name : "-";
	}
}
