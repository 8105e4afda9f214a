/*
 * Fills the match info panel with the mode, away and home texts from a game mode info, plus the
 * name of the stadium looked up by id.
 */
using UnityEngine;

namespace GameUI
{
	public class MatchInfoUI : UIBase
	{
		[SerializeField] UILabel	label_ModeInfo;
		[SerializeField] UILabel	label_StadiumName;
		[SerializeField] UILabel	label_AwayValue;
		[SerializeField] UILabel	label_HomeValue;

		public	void	Apply( Match.GameModeInfo modeInfo, int stadiumId )
		{
			// A null modeInfo leaves every label unchanged; an id with no stadium data blanks only
			// the stadium name.
			if( modeInfo != null )
			{
				StadiumData stadiumData = Manage.Utility.GetStadiumData( stadiumId );

				UIUtil.SetLabel( label_StadiumName, stadiumData == null ? string.Empty : stadiumData.name );

				UIUtil.SetLabel( label_ModeInfo,	modeInfo.modeString		);
				UIUtil.SetLabel( label_AwayValue,	modeInfo.awayString		);
				UIUtil.SetLabel( label_HomeValue,	modeInfo.homeString		);
 			}
		}
	}
}
