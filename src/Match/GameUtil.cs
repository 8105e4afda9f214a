/*
 * Static helpers for match code. They convert positions between the game camera's world space,
 * screen pixels and the UI camera's (NGUI) world space, and scale sizes against an 800×480
 * reference screen. They also classify fielding positions, test pitches against the strike zone,
 * map the ball's flight onto a swipe for pickup, pick curve-indicator data and swing-timing
 * buckets, and compute the pitch speed shown in the UI. State is read live through
 * Instance.gameMgr and UIManager.uiMainMgr, so camera-based calls work only while those managers
 * and their cameras exist.
 */
using UnityEngine;
using System;

namespace Match
{
    public static class GameUtil
    {
        public static Vector3 aiSimulPitchStart = new Vector3(0f, 1.7f, 18f);
        #region 内部使用
        #region Camera
        /// <summary>
        /// Resolved on every access, so conversions follow whichever camera the UI manager
        /// currently holds.
        /// </summary>
        private static Camera uiCam
        {
            get
            {
                return UIManager.uiMainMgr.uiCamera;
            }
        }
        private static Camera gameCam
        {
            get
            {
                return Instance.gameMgr.gameCamera.camera;
            }
        }
        #endregion
        #region 解像度関連
        /// <summary>
        /// 解像度拡大比率
        /// </summary>
        public static float resolutionMax
        {
            get
            {
                // Larger of the two axis scales of the NGUI screen size against 800×480, e.g.
                // 1920×1080 gives max(2.25, 2.4) = 2.4.
                return Mathf.Max(NGUITools.screenSizeEx.y / 480f, NGUITools.screenSizeEx.x / 800f);
            }
        }

        /// <summary>
        /// 解像度うねり比率
        /// </summary>
        public static float resolutionMin
        {
            get
            {
                // Smaller axis scale; for 1920×1080 this is 2.25, the factor that fits the whole
                // reference area on screen.
                return Mathf.Min(NGUITools.screenSizeEx.y / 480f, NGUITools.screenSizeEx.x / 800f);
            }
        }

        /// <summary>
        /// GetStrikeZoneSize divides pixel sizes by this to turn them into UI units.
        /// </summary>
        public static float resolutionToNGUI
        {
            get
            {
                return resolutionMin;
            }
        }
        /// <summary>
        /// 解像度縮小比率
        /// </summary>
        public static float resolutionToWorld
        {
            get
            {
                // Uses Screen rather than NGUITools.screenSizeEx; for 1920×1080 it is max(0.444,
                // 0.417) = 0.444, the inverse of resolutionMin when both sizes agree.
                return Mathf.Max(480f / Screen.height, 800f / Screen.width);
            }
        }
        /// <summary>
        /// 解像度拡大比率(高さ)
        /// </summary>
        public static float resolutionHeight
        {
            get
            {
                return Screen.height / 480f;
            }
        }
        /// <summary>
        /// 解像度拡大比率(幅)
        /// </summary>
        public static float resolutionWidth
        {
            get
            {
                return Screen.width / 800f;
            }
        }
        /// <summary>
        /// GameWorldをScreenに変換
        /// </summary>
        public static Vector2 GameWorldToScreen(Vector3 position)
        {
            // WorldToScreenPoint returns a Vector3 whose z is depth; the conversion to Vector2
            // drops it.
            return gameCam.WorldToScreenPoint(position);
        }
        /// <summary>
        /// ScreenをGameWorldに変換
        /// </summary>
        public static Vector3 ScreenToGameWorld(Vector3 position)
        {
            // Unity reads position.z as the distance in front of the camera, so callers must
            // supply depth in z.
            return gameCam.ScreenToWorldPoint(position);
        }
        /// <summary>
        /// NGUIWorldをScreenに変換
        /// </summary>
        public static Vector2 NGUIWorldToScreen(Vector3 position)
        {
            return uiCam.WorldToScreenPoint(position);
        }
        /// <summary>
        /// ScreenをNGUIWorldに変換
        /// </summary>
		public static Vector3 ScreenToNGUIWorld(Vector3 position)
        {
            return uiCam.ScreenToWorldPoint(position);
        }
        /// <summary>
        /// WorldをNGUIWorldに変換
        /// </summary>
        public static Vector3 WorldToNGUIWorld(Vector3 position)
        {

            // Projects through the game camera into UI-camera space; z is zeroed so the point sits
            // on the UI plane.
            Vector3 result = NGUIMath.WorldToLocalPoint(position, gameCam, uiCam, null);
            result.z = 0;
            return result;
        }
        /// <summary>
        /// NGUIWorldをWorldに変換
        /// </summary>
        public static Vector3 NGUIWorldToWorld(Vector3 position)
        {
            // The point's z is replaced by the game camera's screen depth of the world origin. The
            // UI camera's projection then yields a screen z that ScreenToGameWorld uses as the
            // distance of the result.
            Vector3 worldPos = gameCam.WorldToScreenPoint(Vector3.zero);
            position.z = worldPos.z;
            Vector3 screenPos = uiCam.WorldToScreenPoint(position);
            return ScreenToGameWorld(screenPos);
        }
        #endregion
        #region km ⇔ mile
        public static int ConvertMileToKM(float km)
        {
            // Multiplies by the kilometres-to-miles factor and rounds, e.g. 150 → 93.2 → 93.
            return Mathf.RoundToInt(km * 0.621371f);
        }
        #endregion
        #region Collider
        #region 基本用
        #endregion
        #region バッター
        /// <summary>
        /// ストライクゾーンの大きさを取得
        /// </summary>
        public static Rect GetStrikeZoneSize()
        {
            // Corners sit at x ±half width around 0 and y ±half height around the zone centre,
            // with z 0 from the two-argument constructor.
            var min = new Vector3(-(Utility.strikeZoneSize.width * 0.5f), Utility.strikeZoneCenter.y - (Utility.strikeZoneSize.height * 0.5f));
            var max = new Vector3((Utility.strikeZoneSize.width * 0.5f), Utility.strikeZoneCenter.y + (Utility.strikeZoneSize.height * 0.5f));
            var tmp = (Vector3)GameUtil.GameWorldToScreen(min);
            var tmp2 = (Vector3)GameUtil.GameWorldToScreen(max);
            var positon = GameUtil.WorldToNGUIWorld(Utility.strikeZoneCenter);
            // The Rect's x and y hold the zone centre in UI space, not a corner. Width and height
            // are screen spans divided by resolutionToNGUI, e.g. 200 px at a factor of 2 gives
            // 100.
            return new Rect(positon.x, positon.y, (tmp2.x - tmp.x) / GameUtil.resolutionToNGUI, (tmp2.y - tmp.y) / GameUtil.resolutionToNGUI);
        }
        #endregion
        #region 野手
        /// <summary>
        /// 内野手位置かどうか
        /// </summary>
        public static bool IsInFielder(E_PLAYER_POSITION position)
        {
            // Catcher and pitcher count as infielders here; any unlisted value returns false.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_SS:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 外野手位置かどうか
        /// </summary>
        public static bool IsOutFielder(E_PLAYER_POSITION position)
        {
            // Any value other than these three returns false, so a position can be neither
            // infielder nor outfielder.
            return position == E_PLAYER_POSITION.ePP_LF
                || position == E_PLAYER_POSITION.ePP_RF
                || position == E_PLAYER_POSITION.ePP_CF;
        }
        #endregion
        #region 投手
        /// <summary>
        /// ストライクかどうか
        /// </summary>
        public static bool IsStrike(UnityEngine.Vector3 pos)
        {
            // Rect.Contains(Vector3) tests only x and y, so the ball's depth does not matter.
            Utility.CalcStrikeZone();
            return Utility.strikeZoneSize.Contains(pos);
        }
        #endregion
        #endregion
        #region Ball
        /// <summary>
        /// ボールピックアップ位置に有るかどうか
        /// </summary>
        public static bool GetBallPickingPosition(UnityEngine.Vector2 start, UnityEngine.Vector2 end, out Vector3 position)
        {
            // A ball with negative z is never pickable.
            if (Instance.gameMgr.ballMgr.ballObject.transform.position.z < 0)
            {
                position = Vector2.zero;
                return false;
            }
            var vecSE = end - start;//新しいベクトルの作成
            float distance = Vector3.Distance(Instance.gameMgr.ballMgr.splineZeroPos, Instance.gameMgr.ballMgr.ballObject.transform.position);
            // The reference length is the distance from splineZeroPos to the spline's midpoint; a
            // ball farther than that is out of reach.
            float distanceZero = Vector3.Distance(Instance.gameMgr.ballMgr.splineZeroPos, Instance.gameMgr.ballMgr.splineBall.FindPosition(0.5f));

            if (distance > distanceZero)
            {
                position = Vector2.zero;
                return false;
            }

            // t = 1 − distance/distanceZero moves from start toward end as the ball nears
            // splineZeroPos, e.g. 3 of 12 gives t = 0.75, 75% along the swipe.
            position = vecSE * (1 - distance / distanceZero) + start;//外分内を計算
            return true;
        }
        #endregion
        #region Pitching
        public static Vector3 GetPitchingMeterMinSize()
        {
            float POSITION = 0f;
            Vector3 center = new Vector3(POSITION * 0.5f, POSITION * 0.5f);
            Vector3 max = new Vector3(center.x - POSITION, center.y + POSITION);

            Vector3 minPos = GameUtil.GameWorldToScreen(center);
            Vector3 maxPos = GameUtil.GameWorldToScreen(max);
            return maxPos - minPos;
        }

        public static void GetPitchDirIndicatorsData(PitchType pitchType, out byte btTurn, out byte btCount)
        {
            // Uses the current defending pitcher's status for this pitch type; a missing table row
            // yields 0 turn and 0 count.
            var ppStat = Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(pitchType);
            var td = PlayerDefinePitchTBL.GetData(ppStat.pitchID);
            if (td == null)
            {
                btTurn = 0;
                btCount = 0;
            }
            else
            {
                btTurn = td.pitchTurn;

                // The average picks a count column by band: under 56, 56–70, 71–85, 86–100,
                // 101–120, else the last. For example, 90 reads pitchTurnCount86100.
                if (ppStat.average < 56)
                    btCount = td.pitchTurnCount4055;
                else if (ppStat.average < 71)
                    btCount = td.pitchTurnCount5670;
                else if (ppStat.average < 86)
                    btCount = td.pitchTurnCount7185;
                else if (ppStat.average < 101)
                    btCount = td.pitchTurnCount86100;
                else if (ppStat.average < 121)
                    btCount = td.pitchTurnCount101120;
                else
                    btCount = td.pitchTurnCount121150;
            }
        }
        #endregion
        #region batter timing
        /// <summary>
        /// タイミング変換
        /// </summary>
        public static SwingTiming ConvertTiming(float timing)
        {
            // Checks run in order, so the bands are: below 0.05, 0.05–0.4, 0.4–0.6, 0.6–0.95, and
            // 0.95 up. For example, 0.7 falls through to Slow, and NaN fails every test and also
            // lands in Slow.
            if (timing < 0.05f) return SwingTiming.VeryFast;
            if (timing < 0.4f) return SwingTiming.Fast;
            if (timing < 0.6f) return SwingTiming.Normal;
            if (timing >= 0.95f) return SwingTiming.VerySlow;
            return SwingTiming.Slow;
        }
        #endregion
        #region 
        public static Vector2 CalcBatterTimingSize()
        {
            var scale = 1;
            float ballZ = Instance.gameMgr.ballMgr.ballObject.transform.position.z;
            var minSize = GetPitchingMeterMinSize();
            float distance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
            // Scaled linearly by ball z over the configured throw distance, e.g. z 9 of 18 halves
            // it, then by resolutionToWorld.
            return minSize * scale * (ballZ / distance) * GameUtil.resolutionToWorld;
        }
        #endregion
        #region 球速表示計算
        public static int CalcPitchSpeedForUI(float ballSpeed)
        {
            // The data row is chosen by the current pitch ID and whether the defending team is AI.
            var ballData = BallDataTBL.GetBallData(Instance.gameMgr.gameInfo.pitchID, Instance.gameMgr.defenseTeam.isAI);

            float distance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
            // Divides the speed by 3.6, divides the throw distance by that, then applies the ratio
            // and rounds, e.g. 18 / (36 / 3.6) = 1.8, times a ratio of 80 gives 144.
            int speed = Mathf.RoundToInt(distance / (ballSpeed / 3.6f) * ballData.throwViewThrowRatio);
            return speed;
        }
        #endregion
        #endregion
    }
}
