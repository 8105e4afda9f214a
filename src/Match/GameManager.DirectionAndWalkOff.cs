/*
 * Picks and plays a staged in-game direction (camera shots, motions and a follow-up direction)
 * from table data, and answers whether the game has ended on the current play. The public
 * PlayDirection filters the table's groups by their conditions and by the score situation, then
 * picks one at random by weight. It plays the fallback group first and the chosen group second, so
 * the chosen group's camera and next direction win. The rest rebuilds the two previous runners
 * from the batting order and checks scores for ending states.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
namespace Match
{
    public partial class GameManager
    {

        public delegate void AnimatorEventDelegate(Player player);
        public delegate void delegateVoid();
        /// <summary>
        /// Returns false when there is no data, no group qualifies or the weighted roll lands past
        /// every weight, and only then leaves playTime at 0.
        /// </summary>
        public bool PlayDirection(IngameDirectionType type, out float playTime, bool mirror, E_PLAYER_POSITION position = E_PLAYER_POSITION.TOTAL)
        {
            playTime = 0;

            // Cleared first so that only a direction played by this call can queue the next one.
            gameInfo.nextDirectionType = IngameDirectionType.Max;

            Dictionary<int, List<IngameDirectionConditionData>> dicData = IngameDirectionConditionTBL.GetData(type);
            if (dicData == null)
                return false;


            int scoreDiff;
            // 0 means tied, 1 the attacking team leads, 2 it trails; the table's situationID is
            // matched against this.
            int onBaseSituation = 0;
            if (attackTeam == homeTeam)
            {
                scoreDiff = gameInfo.homeScore - gameInfo.awayScore;
            }
            else
            {
                scoreDiff = gameInfo.awayScore - gameInfo.homeScore;
            }

            if (scoreDiff != 0)
            {
                if (0 < scoreDiff)
                    onBaseSituation = 1;
                else
                    onBaseSituation = 2;
            }

            List<IngameDirectionConditionData> defaultList = new List<IngameDirectionConditionData>();
            Dictionary<int, List<IngameDirectionConditionData>> dicPlayData = new Dictionary<int, List<IngameDirectionConditionData>>();

            int probability = 0;
            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> pair in dicData)
            {
                // A group qualifies only if every row passes all three condition slots and, when
                // set, its situation.
                bool condition = true;
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (isDirectionCondition(pair.Value[i].condition[j], pair.Value[i].conditionValue[j]) == false)
                        {
                            condition = false;
                            break;
                        }
                    }

                    if (condition == false)
                        break;

                    if (pair.Value[i].situationID > 0)
                    {
                        if (IsEqualSituation(pair.Value[i].situationID, onBaseSituation, scoreDiff) == false)
                        {
                            condition = false;
                            break;
                        }
                    }
                }

                if (condition == false)
                    continue;


                // A group with a negative link becomes the fallback list; if several qualify, the
                // last one iterated is kept.
                if (pair.Value[0].directionLink < 0)
                    defaultList = pair.Value;


                // Only the first row's probability counts as the weight of the whole group.
                if (0 < pair.Value[0].probability)
                {
                    dicPlayData.Add(pair.Key, pair.Value);
                    probability += pair.Value[0].probability;
                }
            }


            if (dicPlayData.Count == 0)
                return false;

            // 확률계산
            probability = UnityEngine.Random.Range(0, Mathf.Max(probability, 100));
            List<IngameDirectionConditionData> playList = null;
            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> pair in dicPlayData)
            {
                probability -= pair.Value[0].probability;
                if (probability < 0)
                {
                    playList = pair.Value;
                    break;
                }
            }

            if (playList == null)
                return false;

            // The fallback plays even when empty, and its time is discarded; playTime comes from
            // the chosen group only.
            PlayDirection(ref defaultList, position);
            playTime = PlayDirection(ref playList, position);
            return true;
        }

        /// <summary>
        /// Plays every row in order and returns the longest row time, not the sum. Later rows
        /// override earlier camera and next-direction settings.
        /// </summary>
        float PlayDirection(ref List<IngameDirectionConditionData> _listData, E_PLAYER_POSITION _position)
        {
            Player target = null;
            float directionTime = 0;
            CameraType camType = CameraType.Max;

            int camTargetType = 0;

            foreach (var item in _listData)
            {
                if (directionTime < item.directionTime)
                    directionTime = item.directionTime;

                camTargetType = item.camTarget;

                target = GetDirectionTargetPlayer(item.camTarget, _position);

                // A camType string of length 0 or 1 skips the camera change; a longer one must
                // name a CameraType member for Enum.Parse to succeed.
                if (item.camType.Length > 1)
                {
                    // 시네모션 설정
                    camType = (CameraType)Enum.Parse(typeof(CameraType), item.camType);

                    if (camType != CameraType.Max)
                    {
                        // Target type 99 aims the camera at the ball instead of a player.
                        if (camTargetType == 99)
                            gameCamera.ActiveCamera(camType, target: ballMgr.ballObject);
                        else if (target != null)
                            gameCamera.ActiveCamera(camType, target: target.playerBody);
                        else
                            gameCamera.ActiveCamera(camType);
                    }
                }

                if (item.nextDirection != IngameDirectionType.Max)
                    gameInfo.nextDirectionType = item.nextDirection;

                PlayDirectionMotion(item.motionPlayer, _position, item.motion, item.motionMin, item.motionMax);
            }

            return directionTime;
        }

        void SetPanelty(bool isPanelty)
        {
            // A penalty is stored as 2, and no penalty as 0.
            gameInterface.paneltyType = (byte)(isPanelty == true ? 2 : 0);
        }

        public void Set1B2BRunner()
        {
            // Offsets -1 and -2 give the previous batter and the one before, who are synced as
            // runners.
            int runnerBatter = GetRunner(-1);
            int runnerBatter2 = GetRunner(-2);
            SynchRunner(attackTeam.batters[runnerBatter].playerID, attackTeam.batters[runnerBatter2].playerID, 0);
        }

        /// <summary>
        /// Wraps a batting order offset into the 0-8 range of a nine-man lineup. For example, order
        /// 0 with -1 gives 8, and with -2 gives 7. It wraps only once, so offsets must stay within
        /// nine.
        /// </summary>
        int GetRunner(int _nCheck)
        {
            int runner = 0;
            if (attackTeam.curBattingOrder + _nCheck < 0)
            {
                runner = attackTeam.curBattingOrder + _nCheck + 9;
            }
            else if (attackTeam.curBattingOrder + _nCheck > 8)
            {
                runner = attackTeam.curBattingOrder + _nCheck - 9;
            }
            else
            {
                runner = attackTeam.curBattingOrder + _nCheck;
            }

            return runner;
        }

        /// <summary>
        /// Returns true only from the ninth inning on, in the bottom half, when the away score is
        /// not below the home score.
        /// </summary>
        public bool IsBatterWalkOff(int awayScore, int homeScore)
        {
            if (gameInfo.inning >= 9)
            {
                if (gameInfo.inningType == InningType.Bottom)
                {
                    if (awayScore >= homeScore)
                        return true;
                }
            }
            return false;
        }

        public bool IsPitcherWalkOff(int outCount)
        {
            // True only when the play was a strikeout and the score object reports the game ended
            // at this out count.
            return gameInfo.hitResult == HitResult.StrikeOut && gameInfo.gameScore.IsGameEnd(outCount);
        }

        /// <summary>
        /// True when the fielding team leads: home in the top half, away in the bottom half.
        /// </summary>
        public bool IsWalkOff_Win()
        {
            if (gameInfo.inningType == InningType.Top)
            {
                if (gameInfo.homeScore > gameInfo.awayScore)
                    return true;
            }
            if (gameInfo.inningType == InningType.Bottom)
            {
                if (gameInfo.awayScore > gameInfo.homeScore)
                    return true;
            }
            return false;
        }
        public bool IsWalkOff_Draw()
        {
            return gameInfo.awayScore == gameInfo.homeScore;
        }
    }
}
