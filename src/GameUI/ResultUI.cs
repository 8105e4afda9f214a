using UnityEngine;

namespace GameUI {
    /// <summary>
    /// 結果表示クラス
    /// </summary>
    public class ResultUI : UIBase {
        /// <summary>
        /// AWAY チーム 勝利スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_AwayWin;
        /// <summary>
        /// AWAY チーム 敗北スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_AwayLose;
        /// <summary>
        /// AWAY チーム 引き分けスプライト
        /// </summary>
        [SerializeField] private UISprite sprite_AwayDraw;
        /// <summary>
        /// HOME チーム 勝利スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_HomeWin;
        /// <summary>
        /// HOME チーム 敗北スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_HomeLose;
        /// <summary>
        /// HOME チーム 引き分けスプライト
        /// </summary>
        [SerializeField] private UISprite sprite_HomeDraw;
        /// <summary>
        /// ユーザー 勝利スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_UserWin;
        /// <summary>
        /// ユーザー 敗北スプライト
        /// </summary>
        [SerializeField] private UISprite sprite_UserLose;
        /// <summary>
        /// ユーザー 引き分けスプライト
        /// </summary>
        [SerializeField] private UISprite sprite_UserDraw;
        /// <summary>
        /// 勝利エフェクト ゲームオブジェクト
        /// </summary>
        [SerializeField] private GameObject go_WinEffect;

        /// <summary>
        /// スコアと自分のチームを渡して各結果スプライトを表示する
        /// </summary>
        public void Apply(int awayScore, int homeScore, bool isUserAway) {
            // Strict >, < and == make exactly one of each team's three badges visible for any pair
            // of scores. For example, 2 vs 1 shows AwayWin and HomeLose, and 3 vs 3 shows both
            // draw badges.
            UIUtil.SetActive(sprite_AwayWin, awayScore > homeScore);
            UIUtil.SetActive(sprite_AwayLose, awayScore < homeScore);
            UIUtil.SetActive(sprite_AwayDraw, awayScore == homeScore);
            UIUtil.SetActive(sprite_HomeWin, homeScore > awayScore);
            UIUtil.SetActive(sprite_HomeLose, homeScore < awayScore);
            UIUtil.SetActive(sprite_HomeDraw, homeScore == awayScore);
            // The user badges copy whichever side the user plays. The win effect appears only on a
            // user win, so a draw or a loss hides it.
            if (isUserAway) {
                UIUtil.SetActive(sprite_UserWin, awayScore > homeScore);
                UIUtil.SetActive(sprite_UserLose, awayScore < homeScore);
                UIUtil.SetActive(sprite_UserDraw, awayScore == homeScore);
                UIUtil.SetActive(go_WinEffect, awayScore > homeScore);
            }
            else {
                UIUtil.SetActive(sprite_UserWin, homeScore > awayScore);
                UIUtil.SetActive(sprite_UserLose, homeScore < awayScore);
                UIUtil.SetActive(sprite_UserDraw, homeScore == awayScore);
                UIUtil.SetActive(go_WinEffect, homeScore > awayScore);
            }
        }

        /// <summary>
        /// UserWinを変更
        /// </summary>
        public void SetUserWin(bool bWin) {
            // Only this badge changes. To keep one user badge visible, the caller has to clear the
            // other two.
            UIUtil.SetActive(sprite_UserWin, bWin);
        }

        /// <summary>
        /// UserLoseを変更
        /// </summary>
        public void SetUserLose(bool bLose) {
            // Only this badge changes; the other user badges keep their state.
            UIUtil.SetActive(sprite_UserLose, bLose);
        }
        /// <summary>
        /// UserDrawを変更
        /// </summary>
        public void SetUserDraw(bool bDraw) {
            // Only this badge changes; the other user badges keep their state.
            UIUtil.SetActive(sprite_UserDraw, bDraw);
        }
    }
}
