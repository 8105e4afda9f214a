/*
 * Handles pitcher stamina and AI substitutions for a match. Between half-innings, recovery adds
 * stamina to the defending pitcher. It scales with how many qualifying situations were recorded in
 * the previous half-inning, the pitcher's recovery status, pitch count and outs. Each pitch
 * subtracts stamina based on release quality, the pitcher's role, the event type and the game
 * rule, and stamina never drops below zero. The substitution check tries pitcher, defender,
 * pinch-hitter and pinch-runner changes in that order for AI teams. Every change runs through
 * changeMgr's Start, Change and ChangeComplete sequence and is then sent over the network, passed
 * to the game keeper, or applied locally.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

namespace Match
{
    public partial class GameManager
    {
        /// <summary>
        /// 守備チームのピッチャー回復を行う
        /// </summary>
        public void RecoveryPitcherStamina()
        {
            // The pitcher's recovery status is read once and only used to interpolate the recovery
            // rate between the RECOVERY_INN_PROTAGE bounds.
            float pitcherRecovery = defenseTeam.pitcher.playerStatus.GetStatus(PlayerStatusType.P_Recovery);        // ピッチャーの回復
            // Counted as a float so it can feed straight into the float adjustment formula below;
            // it stays 0 when no qualifying situations exist.
            float recoverySituation = 0.0f;                                                                         // 回復対象の状況総数

            // 先頭回以外の処理
            if (gameInfo.inning > 1)
            {
                // 位置補正を行う
                List<GameSituationInfo> list;
                // Selects the half-inning immediately before the current one; for example, top of
                // the 3rd reads bottom of the 2nd, and bottom of the 3rd reads top of the 3rd. In
                // the first inning the whole block is skipped, so no recovery happens.
                if (gameInfo.inningType == InningType.Top)
                {
                    // 今回が表の時は、一つ前の回の裏が回復対象となる
                    list = gameSituation.GetListToInning(gameInfo.inning - 1, InningType.Bottom);
                }
                else
                {
                    // 今回が裏の時は、同じ回の表が回復対象となる
                    list = gameSituation.GetListToInning(gameInfo.inning, InningType.Top);
                }
                // 回復対象の状況を算出する
                if (list != null)
                {
                    // Each recorded situation is checked on its own, so repeated situations each
                    // add to the count.
                    foreach (var item in list)
                    {
                        // Outs, home runs and any type not listed add nothing; only the five types
                        // below raise the count.
                        switch (item.situation)
                        {
                            case GameSituationType.SO:      // 三振
                            case GameSituationType.G_RO:    // ゴロをさばいて進塁打
                            case GameSituationType.GO:      // ゴロをさばいて凡打
                            case GameSituationType.GDP:     // ゲッツー
                            case GameSituationType.TP:      // トリプルプレー
                            case GameSituationType.SF:      // フライ
                            case GameSituationType.F_RO:    // フライを捌いて進塁打
                            case GameSituationType.HR:      // ホームラン
                            case GameSituationType.AO:      // アウトの総数
                                // この辺は回復対象外
                                break;
                            // Each of these adds exactly 1; for example, two walks and a double in
                            // the list give recoverySituation = 3.
                            case GameSituationType.HIT_3B:  // ３塁打
                            case GameSituationType.HIT_2B:  // ２塁打
                            case GameSituationType.SAC:     // 犠牲フライ
                            case GameSituationType.HBP:     // 死球
                            case GameSituationType.BB:      // 四球
                                recoverySituation += 1.0f;  // 回復対象の状況を記録する
                                break;
                            default:
                                break;
                        }
                    }
                }
                // 回復率を計算する
                float rate = Utility.CalcStatus(GameRuleData.RECOVERY_INN_PROTAGE_MAX, GameRuleData.RECOVERY_INN_PROTAGE_MIN, pitcherRecovery);
                // 基準値を取得
                float basic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_BASIC);
                // 制限値を取得
                float limit = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_LIMIT);
                // 可変基準値を取得
                float basicVar = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_BASIC);
                // 調整値 - 球数補正
                float decrease = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_DECREASE_CON);
                // 調整値 - アウト補正
                var outs = defenseTeam.pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs);
                // Outs are checked before dividing so a pitcher with no recorded outs gets no
                // variable bonus instead of a division by zero. For example, 3 situations, 60
                // pitches, decrease 0.5, 12 outs and basicVar 5 give 3*60*0.5/12/5 = 1.5, and the
                // gain is then min((basic + 1.5) * rate, limit).
                float val = outs > 0 ? recoverySituation * defenseTeam.pitcher.playerBase.pitchCount * decrease / outs / basicVar : 0.0f;
                // 調整値
                defenseTeam.pitcher.StaminaValue += Mathf.Min((basic + val) * rate, limit);
            }
        }
        /// <summary>
        /// 指定した種類に応じたピッチャー体力を計算する
        /// </summary>
        /// <param name="type">計算するピッチャー体力をの種類</param>
        /// <param name="count">計算する回数</param>
        public void CalcPitcherStamina(DecreaseStaminaType type, int count = 1)
        {
            // In network games stamina is not reduced here, so this method changes nothing
            // locally.
            if (isNetworkGame)
            {
                return;
            }
            // 計算で利用する変数
            float min = 0.0f;                   // 減少系数の最小幅（固定値）
            float max = 0.0f;                   // 減少系数の最大幅（固定値）
            // Release quality picks which pair of decrease bounds from the rule table applies to
            // this pitch.
            PitchRelease release;               // プレーボール時点での投球の程度
            float staminaMinus = 0.0f;          // 体力の減少係数
            Player pitcher = defenseTeam.pitcher;   // 現在の守りのピッチャー
            float unique = 0.0f;                // 各ポジションごとのスタミナ減少値
            PlayerPosition position = pitcher.lineupData.pitcher_pos; // ピッチャーのポジションデータ

            // 投球の程度によって計算しなおす
            release = gameInfo.pitchRelease;
            // An unlisted release value leaves min and max at 0, so the interpolated part of the
            // decrease becomes 0.
            switch (release)
            {
                case PitchRelease.Normal:
                    max = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Max);
                    min = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Min);
                    break;
                case PitchRelease.Power:
                    max = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Max);
                    min = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Min);
                    break;
                case PitchRelease.Fail:
                    max = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Max);
                    min = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Min);
                    break;
                case PitchRelease.Best:
                    max = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Max);
                    min = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Min);
                    break;
                default:
                    break;
            }
            // The role-specific extra decrease comes from separate table entries for SP, RP and
            // CP; any other position adds 0.
            switch (position)
            {
                case PlayerPosition.SP:
                    unique = GameRuleTBL.GetData(GameRuleData.PITCH_DECREASE_STAMINA_SP);
                    break;
                case PlayerPosition.RP:
                    unique = GameRuleTBL.GetData(GameRuleData.PITCH_DECREASE_STAMINA_RP);
                    break;
                case PlayerPosition.CP:
                    unique = GameRuleTBL.GetData(GameRuleData.PITCH_DECREASE_STAMINA_CP);
                    break;
                default:
                    break;
            }
            // Mathf.Lerp clamps releaseRate to 0..1. For example, min 1, max 3, rate 0.5 and
            // unique 0.5 give (2 + 0.5) * count, which is 5 when count is 2.
            staminaMinus = (Mathf.Lerp(min, max, gameInfo.releaseRate) + unique) * count;
            switch (type)
            {
                // Hold replaces the computed value outright, ignoring release, role and count. Hit
                // and Homerun add their fixed amount once, not once per count.
                case DecreaseStaminaType.Hold:      // ホールド
                    staminaMinus = GameRuleTBL.GetData(GameRuleData.HoldStaminaMinus);
                    break;
                case DecreaseStaminaType.Hit:       // 被安打
                    staminaMinus += GameRuleTBL.GetData(GameRuleData.Hit_Decrease_Con);
                    break;
                case DecreaseStaminaType.Homerun:   // ホームラン
                    staminaMinus += GameRuleTBL.GetData(GameRuleData.HR_Decrease_Con);
                    break;
                default:
                    break;
            }
            // The full-count multiplier is applied after the type adjustment, so it also scales
            // the Hold value and the Hit or Homerun additions.
            if (gameInfo.gameRule == GameRule.FullCount)
            {
                staminaMinus *= GameRuleTBL.GetData(GameRuleData.Fullcount_StaminaMinus_Protage);
            }
            pitcher.StaminaValue -= staminaMinus;
            // Stamina is clamped at zero so large decreases never leave a negative value.
            if (pitcher.StaminaValue < 0.0f)
            {
                pitcher.StaminaValue = 0.0f;
            }
        }
        /// <summary>
        /// 選手交代チェック
        /// </summary>
        public bool CheckPlayerChange()
        {
            // Pitcher and defender changes are only considered when the defending side is
            // AI-controlled. The first change that succeeds returns true and skips all later
            // checks.
            if (defenseTeam.isAI)
            {
                // 投手交代チェック
                int pitcherChange = -1;
                // In network games the AI only proposes a change while this team's pauseCount is
                // positive; otherwise pitcherChange stays -1.
                if (!isNetworkGame || 0 < defenseTeam.pauseCount)
                {
                    if (isAllStar)
                    {
                        pitcherChange = aiPlayerFunc.CheckPitcherChange_AllStar();
                    }
                    else
                    {
                        pitcherChange = aiPlayerFunc.CheckPitcherChange();
                    }
                }
                // -1 means no change was proposed; any other value indexes defenseTeam.pitchers.
                if (pitcherChange != -1)
                {
                    List<ChangeData> data;
                    // Start(false) opens a change for the defending side, then Change takes the
                    // incoming and outgoing player IDs. If Change or ChangeComplete fails, the
                    // method returns false at once without trying the other substitution kinds.
                    changeMgr.Start(false);
                    if (!changeMgr.Change(defenseTeam.pitchers[pitcherChange].playerID, defenseTeam.pitcher.playerID))
                    {
                        return false;
                    }
                    if (!changeMgr.ChangeComplete(out data))
                    {
                        return false;
                    }
                    // The second argument of the player-change messages tells whether the changing
                    // team is the away team. The network path sends pause and change messages, the
                    // game-keeper path forwards the data and pauses, and the local path applies
                    // the change directly.
                    if (isNetworkGame)
                    {
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, data);
                    }
                    else if (gameKeeper != null)
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, data);
                        SetGameState(StateType.Pause, true);
                    }
                    else
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        ChangePlayer(defenseTeam.teamInfo.fieldType, data, null);
                        SetGameState(StateType.ChangePlayer, false);
                    }
                    return true;
                }
                // 代守チェック
                int defenseChange = -1;
                // PlayerPosition.Max serves as "no position"; a defender change needs both a
                // player index and a real position.
                PlayerPosition defenseChangePos = PlayerPosition.Max;
                if (!isNetworkGame || 0 < defenseTeam.pauseCount)
                {
                    defenseChange = aiPlayerFunc.CheckDefenderChange(out defenseChangePos);
                }
                if (defenseChange != -1)
                {
                    if (defenseChangePos != PlayerPosition.Max)
                    {
                        List<ChangeData> data;
                        changeMgr.Start(false);
                        // The outgoing player is looked up by field position in
                        // defenseTeam.defender, while the incoming one is indexed in batters.
                        if (!changeMgr.Change(defenseTeam.batters[defenseChange].playerID, defenseTeam.defender[defenseChangePos].playerID))
                        {
                            return false;
                        }
                        if (!changeMgr.ChangeComplete(out data))
                        {
                            return false;
                        }
                        if (isNetworkGame)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, data);
                        }
                        else if (gameKeeper != null)
                        {
                            gameSound.PlaySound(EffectSoundType.CallTime);
                            GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, data);
                            SetGameState(StateType.Pause, true);
                        }
                        else
                        {
                            gameSound.PlaySound(EffectSoundType.CallTime);
                            ChangePlayer(defenseTeam.teamInfo.fieldType, data, null);
                            SetGameState(StateType.ChangePlayer, false);
                        }
                        return true;
                    }
                }
            }
            // When the attacking side is human, offensive checks are skipped and false is
            // returned. This holds even if the defense checks ran and found nothing.
            if (!attackTeam.isAI)
            {
                return false;
            }
            // 代打チェック
            int batterChange = -1;
            // The same pauseCount gate applies, but it uses the attacking team's count.
            if (!isNetworkGame || 0 < attackTeam.pauseCount)
            {
                batterChange = aiPlayerFunc.CheckBatterChange();
            }
            if (batterChange != -1)
            {
                List<ChangeData> data;
                // Start(true) opens a change for the attacking side, and the new batter replaces
                // curBatter.
                changeMgr.Start(true);
                if (!changeMgr.Change(attackTeam.batters[batterChange].playerID, attackTeam.curBatter.playerID))
                {
                    return false;
                }
                if (!changeMgr.ChangeComplete(out data))
                {
                    return false;
                }
                if (isNetworkGame)
                {
                    Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                    Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, data);
                    // Unlike the defensive network path, the offensive network path also puts the
                    // local game into Pause right away.
                    SetGameState(StateType.Pause, true);
                }
                else if (gameKeeper != null)
                {
                    gameSound.PlaySound(EffectSoundType.CallTime);
                    GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, data);
                    SetGameState(StateType.Pause, true);
                }
                else
                {
                    gameSound.PlaySound(EffectSoundType.CallTime);
                    ChangePlayer(attackTeam.teamInfo.fieldType, data, null);
                    SetGameState(StateType.ChangePlayer, false);
                }
                return true;
            }
            // 代走チェック
            int runnerChange = -1;
            // The runner to replace comes back through the out parameter; a change only happens
            // when both the index and this player are set.
            Player runnerChangePlayer = null;
            if (!isNetworkGame || 0 < attackTeam.pauseCount)
            {
                runnerChange = aiPlayerFunc.CheckRunnerChange(out runnerChangePlayer);
            }
            if (runnerChange != -1)
            {
                if (runnerChangePlayer != null)
                {
                    List<ChangeData> data;
                    changeMgr.Start(true);
                    if (!changeMgr.Change(attackTeam.batters[runnerChange].playerID, runnerChangePlayer.playerID))
                    {
                        return false;
                    }
                    if (!changeMgr.ChangeComplete(out data))
                    {
                        return false;
                    }
                    if (isNetworkGame)
                    {
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, data);
                        SetGameState(StateType.Pause, true);
                    }
                    else if (gameKeeper != null)
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, data);
                        SetGameState(StateType.Pause, true);
                    }
                    else
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        ChangePlayer(attackTeam.teamInfo.fieldType, data, null);
                        SetGameState(StateType.ChangePlayer, false);
                    }
                    return true;
                }
            }
            // Reached when no AI check proposed a usable change, so the caller continues without a
            // substitution.
            return false;
        }
    }
}
