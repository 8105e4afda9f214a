/*
 * Fills four MatchScoreBoardItemUI rows with game totals. Each row shows a title from
 * Manage.Utility.GetString, with the away value on top and the home value below. The first row
 * uses awayScore and homeScore, and the others read hits, errors and balls from each team's
 * record.
 */
using UnityEngine;

public class MatchScoreRecordUI : UIBase
{
	[SerializeField]
	private MatchScoreBoardItemUI R_Item;

	[SerializeField]
	private MatchScoreBoardItemUI H_Item;

	[SerializeField]
	private MatchScoreBoardItemUI E_Item;

	[SerializeField]
	private MatchScoreBoardItemUI B_Item;

	/// <summary>
	/// A null score, or for the last three rows a null team record, shows 0 instead of throwing.
	/// Each side is checked separately, so a missing home record zeroes only the home value.
	/// </summary>
	public void Apply(Match.GameScore _score)
	{
		// R
		if(R_Item != null)
		{
			// Uses the (string, int, int) overload, which converts both totals to text.
			R_Item.Apply(Manage.Utility.GetString(900501), _score == null ? 0 : _score.awayScore, _score== null ? 0 : _score.homeScore);
		}

		//H
		if(H_Item != null)
		{
			H_Item.Apply(Manage.Utility.GetString(900502), _score == null || _score.awayRecord == null ? 0 : _score.awayRecord.hits, _score== null || _score.homeRecord == null ? 0 : _score.homeRecord.hits);
		}


		//E
		if(E_Item != null)
		{
			E_Item.Apply(Manage.Utility.GetString(900503), _score == null || _score.awayRecord == null ? 0 : _score.awayRecord.errors, _score== null || _score.homeRecord == null ? 0 : _score.homeRecord.errors);
		}


		//B

		if(B_Item != null)
		{
			B_Item.Apply(Manage.Utility.GetString(900504), _score == null || _score.awayRecord == null ? 0 : _score.awayRecord.balls, _score== null || _score.homeRecord == null ? 0 : _score.homeRecord.balls);
		}
	}
}
