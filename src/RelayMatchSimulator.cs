/*
 * Runs a baseball match simulation turn by turn as a MatchSimulator subclass. GameUpdate resolves
 * one turn through BatterCalc, and on an inning change it resets runners, the current batter and
 * per-inning pitcher records before the next turn. BatterCalc applies a one-time ball-skill roll
 * when a new batter comes up. CalcAITurnEnd decides the turn result and clears curBatter so the
 * next turn rolls again. CheckChangePlayer applies at most one AI substitution per call and
 * reports it through the channel matching the play module.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelayMatchSimulator : MatchSimulator {

    /// <summary>
    /// Batter for whom the ball-skill roll has already been applied; null means the next BatterCalc
    /// must fetch the batter and roll again.
    /// </summary>
    private Match.Player curBatter = null;

    public RelayMatchSimulator() : base() {
    }

    public SimulationResult simulationResult
    {
        get { return this.simResult; }
    }

    private bool isGameStop
    {
        get { return this.gameMgr.isGameStop; }
    }

    public override void GameStart()
    {
        base.GameStart();

        // Cleared so the first BatterCalc of the game applies the skill roll.
        this.curBatter = null;
    }

    /// <summary>
    /// Returns false when the game is stopped or, after an inning change, when turnCount exceeds
    /// 1000; otherwise returns true so the caller keeps calling.
    /// </summary>
    public override bool GameUpdate(out SimulationTurnResult result)
    {
        if(this.isGameStop == true)
        {
            result = SimulationTurnResult._NONE;
            return false;
        }

        result = this.BatterCalc();

        if(result == SimulationTurnResult._INNING_CHANGE)
        {
            // gameInfo flips the inning first, and gameMgr is then given the new inningType.
            this.gameInfo.ChangeInning();
            this.gameMgr.ChangeInning(this.gameInfo.inningType, true);

            this.gameMgr.playerMgr.ClearRunner();
            this.runnerMgr.Clear();

            
            // InitBatter runs only after both runner collections are cleared, so it starts from
            // empty bases.
            this.InitBatter();

            Match.GameRecorder.InningPitcherRecord().Reset();

            if (this.gameMgr.gameRecorder != null)
            {
                this.gameMgr.gameRecorder.ChangeScore();
            }

            this.gameMgr.RecoveryPitcherStamina();

            // Steal state does not carry over into the new half-inning.
            this.bSteal = false;

            // turnCount is checked only at inning changes, so a game can run past 1000 turns until
            // the next change. ResetTurnCount sets it back to zero.
            if (this.turnCount > 1000)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Maps each lineup slot to its E_PLAYER_POSITION and initializes that player. The handedness
    /// flag comes from the player's batterHand through IsLeftHand with true as its first argument.
    /// Status is refreshed after initialization.
    /// </summary>
    public override void InitDefender()
    {
        foreach(KeyValuePair<PlayerPosition, Match.Player> pair in this.defenseTeam.defender)
        {
            if(pair.Key == PlayerPosition.P)
            {
                pair.Value.Initialize(E_PLAYER_POSITION.ePP_P, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
            }
            else if(pair.Key == PlayerPosition.C)
            {
                pair.Value.Initialize(E_PLAYER_POSITION.ePP_C, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
            }
			else if(pair.Key == PlayerPosition.FB)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_1B, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}
            else if (pair.Key == PlayerPosition.SB)
            {
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_2B, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
            }
			else if(pair.Key == PlayerPosition.TB)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_3B, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}
			else if(pair.Key == PlayerPosition.SS)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_SS, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}
			else if(pair.Key == PlayerPosition.LF)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_LF, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}
			else if(pair.Key == PlayerPosition.CF)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_CF, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}
			else if(pair.Key == PlayerPosition.RF)
			{
				pair.Value.Initialize(E_PLAYER_POSITION.ePP_RF, Match.Utility.IsLeftHand(true, pair.Value.playerBase.batterHand));
			}

            Match.Player player = pair.Value;

            if (player != null)
            {
                player.playerStatus.RefreshStatus();
            }
        }
    }

    public void ResetTurnCount()
    {
        this.turnCount = 0;
    }

    /// <summary>
    /// Rolls a ball-skill effect once per batter before the base turn logic runs. On later turns
    /// for the same batter, curBatter is still set, so the roll is skipped.
    /// </summary>
    protected override SimulationTurnResult BatterCalc()
    {
        if(this.curBatter == null)
        {
            while (this.curBatter == null)
            {
                this.curBatter = this.gameMgr.attackTeam.curBatter;

                BallSkillData data = null;
                if (BallSkillRatioTBL.TryGetData(curBatter.playerBase.skillUID, out data))
                {
                    // Range with int bounds excludes the upper bound, so values run from 0 to
                    // 99,999,999. ratioValue is therefore a chance out of 100,000,000. For
                    // example, 25,000,000 gives a 25% chance of the ball count and a 75% chance of
                    // the strike count.
                    int value = UnityEngine.Random.Range(0, 100000000);

                    if (value < data.ratioValue)
                    {
                        this.gameInfo.SetBallCount(data.ballCount);

                        Debug.LogFormat("-ballSkill {0}", data.ToString());
                    }
                    else
                    {
                        this.gameInfo.SetStrikeCount(data.strikeCount);
                    }
                }
            }
        }

        return base.BatterCalc();
    }

    /// <summary>
    /// bIncBatting false means the turn did not finish an at-bat, so curBatter is kept and the
    /// result is _STEAL_BASE. In that case the score from GetScore is not added.
    /// </summary>
    protected override SimulationTurnResult CalcAITurnEnd(bool bIncBatting)
    {
        if (bIncBatting)
        {
            this.curBatter = null;
        }

        // TurnEnd runs before GetScore, and RunEnd runs after it, so the score reflects runners
        // moved this turn.
        this.runnerMgr.TurnEnd(true);

        SimulationTurnResult result = SimulationTurnResult._NONE;

        int score = this.GetScore();

        if (bIncBatting == false)
        {
            result = SimulationTurnResult._STEAL_BASE;
        }
        else if (score > 0)
        {
            this.gameInfo.AddScore(score);

            result = SimulationTurnResult._SCORE;
        }
        else
        {
            result = SimulationTurnResult._NEXT_BATTER;
        }

        this.runnerMgr.RunEnd();

        return result;
    }

    /// <summary>
    /// Sets the error count of both teams to zero.
    /// </summary>
    protected override void CalcError()
    {
        this.gameInfo.gameScore.awayRecord.SetErrors(0);
        this.gameInfo.gameScore.homeRecord.SetErrors(0);
    }

    /// <summary>
    /// Checks pitcher, then batter, then defender changes, and returns true at the first one found,
    /// so at most one substitution happens per call. An index of -1 means no change.
    /// </summary>
    protected override bool CheckChangePlayer()
    {
        Match.Player playerIn = null;
        Match.Player playerOut = null;

        int index = -1;
        if (this.gameMgr.isAllStar)
        {
            index = this.gameMgr.aiPlayerFunc.CheckPitcherChange_AllStar();
        }
        else
        {
            index = this.gameMgr.aiPlayerFunc.CheckPitcherChange();
        }

        if(index != -1)
        {
            playerOut = this.defenseTeam.pitcher;
            playerIn = this.defenseTeam.pitchers[index];

            // This flag is true when the defending team's fieldType is Away.
            bool bHomePitcher = (this.defenseTeam.teamInfo.fieldType == FieldType.Away);
            List<Match.ChangeData> pitcherChangeData = new List<Match.ChangeData>();
            pitcherChangeData.Add(new Match.ChangeData(playerOut.playerID, playerIn.playerID));

            // Module types other than SingleAI and NetworkAI send nothing here, yet the method
            // still returns true.
            if (gameMgr.curModuleType.Equals(Match.PlayModuleType.SingleAI))
            {
                Match.GameKeeper.OnSend_INGAME_PLAYER_CHANGE(bHomePitcher, pitcherChangeData);
            }
            else if (gameMgr.curModuleType.Equals(Match.PlayModuleType.NetworkAI))
            {
                Match.Instance.matchProtocol.OnSend_R_VERSUS_INGAME_PLAYER_CHANGE(bHomePitcher, pitcherChangeData);
            }

            return true;
        }

        int indexBatter = this.gameMgr.aiPlayerFunc.CheckBatterChange();
		if(indexBatter != -1)
        {
            playerOut = this.attackTeam.curBatter;
            playerIn = this.attackTeam.batters[indexBatter];

            bool bHomeBatter = (this.attackTeam.teamInfo.fieldType == FieldType.Away);
            List<Match.ChangeData> batterChangeData = new List<Match.ChangeData>();
            batterChangeData.Add(new Match.ChangeData(playerOut.playerID, playerIn.playerID));

            if (gameMgr.curModuleType.Equals(Match.PlayModuleType.SingleAI))
            {
                Match.GameKeeper.OnSend_INGAME_PLAYER_CHANGE(bHomeBatter, batterChangeData);
            }
            else if (gameMgr.curModuleType.Equals(Match.PlayModuleType.NetworkAI))
            {
                Match.Instance.matchProtocol.OnSend_R_VERSUS_INGAME_PLAYER_CHANGE(bHomeBatter, batterChangeData);
            }

            return true;
        }

        PlayerPosition position = PlayerPosition.Max;
        index = this.gameMgr.aiPlayerFunc.CheckDefenderChange(out position);
        // A defender change also needs a real position; Max means CheckDefenderChange chose none.
        if(index != -1 && position != PlayerPosition.Max)
        {
            playerOut = this.defenseTeam.defender[position];
            // The incoming defender is taken from the defending team's batters list at the
            // returned index.
            playerIn = this.defenseTeam.batters[index];

            bool bHomeDefender = (this.defenseTeam.teamInfo.fieldType == FieldType.Away);
            List<Match.ChangeData> defenderChangeData = new List<Match.ChangeData>();
            defenderChangeData.Add(new Match.ChangeData(playerOut.playerID, playerIn.playerID));

            if (gameMgr.curModuleType.Equals(Match.PlayModuleType.SingleAI))
            {
                Match.GameKeeper.OnSend_INGAME_PLAYER_CHANGE(bHomeDefender, defenderChangeData);
            }
            else if (gameMgr.curModuleType.Equals(Match.PlayModuleType.NetworkAI))
            {
                Match.Instance.matchProtocol.OnSend_R_VERSUS_INGAME_PLAYER_CHANGE(bHomeDefender, defenderChangeData);
            }

            return true;
        }

        return false;
    }
}
