/*
 * Colors one inning column of the score board after the base class fills its values. It compares
 * that inning with the live game inning read from Match.Instance. The title is colored as passed
 * or not yet played, and each half's score as scored, scoreless or not played.
 */
using UnityEngine;

public class GameScoreBoardItemUI : MatchScoreBoardItemUI {
    [SerializeField]
    Color   color_GainScore     = Color.white;
    [SerializeField]
    Color   color_NoneScore     = Color.white;

    [SerializeField]
    Color   color_PassGame      = Color.white;
    [SerializeField]
    Color   color_NoneGame      = Color.white;
    [SerializeField]
    Color   color_NoneGameScore = Color.white;


    Match.GameScore gameScore { get { return Match.Instance.gameMgr.gameInfo.gameScore; } }


    // Public Methods
    public override void Apply( Match.GameScore score, int inning ) {
        base.Apply( score, inning );

        int topScore = score.GetInningScore( inning, Match.InningType.Top );
        int botScore = score.GetInningScore( inning, Match.InningType.Bottom );
        // A future inning gets the not-played title color, while the current and earlier innings
        // get the passed color.
        UIUtil.SetColor( label_Title, inning > gameScore.inning ? color_NoneGame : color_PassGame );
        // In the current inning, the bottom half counts as not played while the given score is
        // still in its top half. Otherwise a half with zero or fewer runs gets the scoreless
        // color, and any other half gets the scored color.
        if( inning == gameScore.inning ) {
            UIUtil.SetColor( label_TopValue, 0 >= topScore ? color_NoneScore : color_GainScore );
            if( score.inningType == Match.InningType.Top ) {
                UIUtil.SetColor( label_BotValue, color_NoneGameScore );
            }
            else {
                UIUtil.SetColor( label_BotValue, 0 >= botScore ? color_NoneScore : color_GainScore );
            }
        }
        else if( inning > gameScore.inning ) {
            UIUtil.SetColor( label_TopValue, color_NoneGameScore );
            UIUtil.SetColor( label_BotValue, color_NoneGameScore );
        }
        else {
            UIUtil.SetColor( label_TopValue, 0 >= topScore ? color_NoneScore : color_GainScore );
            UIUtil.SetColor( label_BotValue, 0 >= botScore ? color_NoneScore : color_GainScore );
        }
    }
}
