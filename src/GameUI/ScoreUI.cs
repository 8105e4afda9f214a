/*
 * Shows the scoreboard for a match with one team panel per side and two score labels. Apply fills
 * both panels from team info and then runs Refresh, which writes the scores and the attacking
 * flag; the other setters each change one aspect. Every call to a panel is skipped when that panel
 * is not assigned, and away and home always receive opposite flags.
 */
using UnityEngine;

namespace GameUI {
    /// <summary>
    /// スコアUI
    /// </summary>
    public class ScoreUI : UIBase {
        /// <summary>
        /// アウェイチームの情報が表示されるゲームオブジェクト
        /// </summary>
        [SerializeField] private MatchTeamInfoUI game_AwayTeam;

        /// <summary>
        /// ホームチームの情報が表示されるゲームオブジェクト
        /// </summary>
        [SerializeField] private MatchTeamInfoUI game_HomeTeam;

        /// <summary>
        /// アウェイチームのスコアが表示されるラベル
        /// </summary>
        [SerializeField] private UILabel label_AwayScore;

        /// <summary>
        /// ホームチームのスコアが表示されるラベル
        /// </summary>
        [SerializeField] private UILabel label_HomeScore;

        /// <summary>
        /// チーム情報とスコアを反映する
        /// </summary>
        public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, int awayScore, int homeScore, bool isAwayAttack) {
            // The away panel gets the attack flag as given and the home panel gets its negation,
            // so the two panels never show the same attacking state.
            if (null != game_AwayTeam) { game_AwayTeam.Apply(awayTeam, isAwayAttack); }
            if (null != game_HomeTeam) { game_HomeTeam.Apply(homeTeam, !isAwayAttack); }               // チームが反対の攻撃
            // Refresh writes both score labels and sets the attack flag on both panels again after
            // the panel Apply calls above.
            Refresh(awayScore, homeScore, isAwayAttack);
        }

        /// <summary>
        /// スコアとどちらが攻撃かを更新
        /// </summary>
        /// <param name="awayScore"></param>
        /// <param name="homeScore"></param>
        /// <param name="isAwayAttack"></param>
        public void Refresh(int awayScore, int homeScore, bool isAwayAttack) {
            SetScore(awayScore, homeScore);
            SetIsAttackTEam(isAwayAttack);
        }

        /// <summary>
        /// スコアの表示を更新
        /// </summary>
        /// <param name="awayScore"></param>
        /// <param name="homeScore"></param>
        public void SetScore(int awayScore, int homeScore) {
            // Scores are written as plain integer text, so 3 and 12 become "3" and "12" with no
            // padding.
            UIUtil.SetLabel(label_AwayScore, awayScore.ToString());
            UIUtil.SetLabel(label_HomeScore, homeScore.ToString());
        }

        /// <summary>
        /// アウェイとホームのIDを受け取ってチーム名に記載
        /// </summary>
        /// <param name="awayID"></param>
        /// <param name="homeID"></param>
        public void SetTeamName(int awayID, int homeID, UnitEnum.Language language, UnitEnum.Length length) {
            // Both panels receive the same language and length, so both sides' names use one
            // format while each panel resolves its own ID.
            if (null != game_AwayTeam) { game_AwayTeam.SetTeamNameFromTeamID(awayID, language, length); }
            if (null != game_HomeTeam) { game_HomeTeam.SetTeamNameFromTeamID(homeID, language, length); }
        }

        /// <summary>
        /// アウェイとホームのIDを受け取ってチーム色に記載
        /// </summary>
        /// <param name="awayID"></param>
        /// <param name="homeID"></param>
        public void SetTeamColor(int awayID, int homeID) {
            // An unassigned panel leaves that side's colour unchanged.
            if(null != game_AwayTeam)game_AwayTeam.SetTeamColorFromTeamID(awayID);
            if(null != game_HomeTeam)game_HomeTeam.SetTeamColorFromTeamID(homeID);
        }

        /// <summary>
        /// ユーザーのチームがどちらかを記載する
        /// </summary>
        /// <param name="bAway"></param>
        public void SetIsUserTeam(bool bAway) {
            // True marks the away panel as the user's and the home panel as not, and false does
            // the reverse.
            if (null != game_AwayTeam) { game_AwayTeam.SetIsUserTeam(bAway); }
            if (null != game_HomeTeam) { game_HomeTeam.SetIsUserTeam(!bAway); }
        }

        /// <summary>
        /// 攻撃側のチームを記載する
        /// </summary>
        /// <param name="bAway"></param>
        public void SetIsAttackTEam(bool bAway) {
            if (null != game_AwayTeam) { game_AwayTeam.SetIsAttackTeam(bAway); }
            if (null != game_HomeTeam) { game_HomeTeam.SetIsAttackTeam(!bAway); }
        }
    }
}
