/*
 * Decides whether a skill's trigger condition holds for a player in the current match and
 * reapplies skill effects across the players on the field. RefreshGamePlayers and ResetGamePlayers
 * visit the current batter, the three runner slots and every defender. For each non-null player
 * with a skill caster, they clear the player's skill status and call ApplyTo or ApplyResetTo,
 * passing this instance. When the caster reports that something applied, the player's status is
 * recomputed. IsSatisfySituation first gates the skill by the player's role through
 * CheckPlayerRole, then dispatches on the skill's terms type to a private predicate. Each
 * predicate reads live state from the game manager, the data manager or the player's own record;
 * the class keeps no state of its own.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 스킬(일시적)
    /// </summary>
    public class SkillCasting
    {

        #region [[[======= 프로퍼티 ========]]]

        /// <summary>
        /// Read through Instance on every access and used only by the pennant race and post-season
        /// terms to look up the game mode and season info.
        /// </summary>
        DataManager dMgr
        {
            get { return Instance.dataMgr; }
        }

        /// <summary>
        /// Resolved through Instance on each access, so every check sees whichever teams, batter
        /// and runners the game manager holds at the moment of the call.
        /// </summary>
        GameManager gMgr
        {
            get { return Instance.gameMgr; }
        }

        /// <summary>
        /// Live game state (inning, scores, outs, strikes, balls) that the inning, score and count
        /// predicates compare against.
        /// </summary>
        GameInfo gInfo
        {
            get { return gMgr.gameInfo; }
        }

        /// <summary>
        /// True when the player manager has a player in the first-base runner slot; the three
        /// runner flags are re-queried on each read and feed the base-occupancy terms.
        /// </summary>
        bool isRunner01B
        {
            get { return (null != gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B)); }
        }

        bool isRunner02B
        {
            get { return (null != gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B)); }
        }

        bool isRunner03B
        {
            get { return (null != gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B)); }
        }

        #endregion


        #region PlayerSkill
        /// <summary>
        /// Refreshes the batter and runner slots first, then each defender in the defense team's
        /// map; an empty runner slot yields null and RefreshPlayerSkill skips it.
        /// </summary>
        public void RefreshGamePlayers() {
	        RefreshPlayerSkill( gMgr.attackTeam.curBatter );
	        RefreshPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) );
	        RefreshPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) );
	        RefreshPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) );
	        
	        foreach( var player in gMgr.defenseTeam.defender ) {
		        RefreshPlayerSkill( player.Value );
	        }
        }

        /// <summary>
        /// 플레이어. 스킬 적용 확인
        /// </summary>
        /// <param name="player"></param>
        public void RefreshPlayerSkill(Player player) {
	        // A null player is skipped with no effect.
	        if ( null != player ) {
		        bool hasApply = false;
		        if ( null != player.skillCaster ) {
			        // Skill status is cleared before ApplyTo so the caster rebuilds it from a
			        // blank state; a player without a caster keeps its skill status untouched.
			        player.playerBase.skillStatus.Reset();
			        hasApply = player.skillCaster.ApplyTo( player, this );
		        }

		        // RefreshStatus runs only when the caster reports it applied something; if ApplyTo
		        // returns false, the just-cleared skill status is left without a status recompute.
		        if ( hasApply ) {
			        player.playerStatus.RefreshStatus();
		        }
	        }
        }

        /// <summary>
        /// Visits the same players in the same order as RefreshGamePlayers but routes each one
        /// through ReSetPlayerSkill.
        /// </summary>
        public void ResetGamePlayers() {
	        ReSetPlayerSkill( gMgr.attackTeam.curBatter );
	        ReSetPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) );
	        ReSetPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) );
	        ReSetPlayerSkill( gMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) );

	        foreach( var player in gMgr.defenseTeam.defender ) {
		        ReSetPlayerSkill( player.Value );
	        }
        }

        /// <summary>
        /// Same flow as RefreshPlayerSkill, except the caster is asked for ApplyResetTo instead of
        /// ApplyTo.
        /// </summary>
        public void ReSetPlayerSkill(Player player) {
	        if ( null != player ) {
		        bool hasApply = false;
		        if ( null != player.skillCaster ) {
			        player.playerBase.skillStatus.Reset();
			        hasApply = player.skillCaster.ApplyResetTo( player, this );
		        }

		        if ( hasApply ) {
			        player.playerStatus.RefreshStatus();
		        }
	        }
        }

        /// <summary>
        /// Returns true only when the skill and player are both non-null, the role gate passes and
        /// the selected term predicate holds. A null skill, a null player or an unmatched terms
        /// type all return false. For example, a skill with eTerms_2Out checked for a batter while
        /// gInfo.outCount is 2 passes the role gate (unless skillSituation is 2) and returns true.
        /// </summary>
        public bool IsSatisfySituation(SkillData skill, Player player) {

	        if ( null != skill ) {
		        if ( null == player ) {
			        return false;
		        }

		        // The role gate runs before any term is checked, so a skill limited to one side is
		        // rejected without evaluating its condition.
		        if ( false == CheckPlayerRole( skill, player ) ) {
			        return false;
		        }

		        switch( skill.termsType ) {
		        case SkillTermsType.eTerms_FirstStageInning: return IsSatisfy_FirstStageInning();
		        case SkillTermsType.eTerms_MiddleStageInning: return IsSatisfy_MiddleStageInning();
		        case SkillTermsType.eTerms_LastStageInning: return IsSatisfy_LastStageInning();
		        case SkillTermsType.eTerms_OverStageInning: return IsSatisfy_OverStageInning();

		        // Terms that carry a number pass skill.termsValue into their predicate; the others
		        // ignore it.
		        case SkillTermsType.eTerms_NowInningCheck: return IsSatisfy_NowInningCheck( skill.termsValue );
		        case SkillTermsType.eTerms_Lose: return IsSatisfy_Lose( player );
		        case SkillTermsType.eTerms_Draw: return IsSatisfy_Draw( player );
		        case SkillTermsType.eTerms_Win: return IsSatisfy_Win( player );

		        case SkillTermsType.eTerms_LoseRunCountCheck: return IsSatisfy_LoseRunCountCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_WinRunCountCheck: return IsSatisfy_WinRunCountCheck( skill.termsValue, player );
			
		        case SkillTermsType.eTerms_NoRunner: return IsSatisfy_NoRunner();
		        case SkillTermsType.eTerms_ScoringRunner: return IsSatisfy_ScoringRunner();
		        case SkillTermsType.eTerms_1BaseRunner: return IsSatisfy_1BaseRunner();
		        case SkillTermsType.eTerms_2BaseRunner: return IsSatisfy_2BaseRunner();
		        case SkillTermsType.eTerms_3BaseRunner: return IsSatisfy_3BaseRunner();
		        case SkillTermsType.eTerms_FullBaseRunner: return IsSatisfy_FullBaseRunner();

		        case SkillTermsType.eTerms_Infielder: return IsSatisfy_Infielder( player );
		        case SkillTermsType.eTerms_Outfielder: return IsSatisfy_Outfielder( player );
		        case SkillTermsType.eTerms_StartingPitcher: return IsSatisfy_StartingPitcher( player );
		        case SkillTermsType.eTerms_MiddleRelief: return IsSatisfy_MiddleRelief( player );
		        case SkillTermsType.eTerms_Closer: return IsSatisfy_Closer( player );

		        case SkillTermsType.eTerms_0Out: return IsSatisfy_0Out();
		        case SkillTermsType.eTerms_1Out: return IsSatisfy_1Out();
		        case SkillTermsType.eTerms_2Out: return IsSatisfy_2Out();

		        case SkillTermsType.eTerms_NoCount: return IsSatisfy_NoCount();
		        case SkillTermsType.eTerms_2Strike: return IsSatisfy_2Strike();
		        case SkillTermsType.eTerms_3Ball: return IsSatisfy_3Ball();
		        case SkillTermsType.eTerms_FullCount: return IsSatisfy_FullCount();
		
		        case SkillTermsType.eTerms_PAInStrikeOut: return IsSatisfy_PAInStrikeOut( player );
		        case SkillTermsType.eTerms_PAInHBB: return IsSatisfy_PAInHBB( player );
		        case SkillTermsType.eTerms_PAInHit: return IsSatisfy_PAInHit( player );
		        case SkillTermsType.eTerms_PAIn2BaseHit: return IsSatisfy_PAIn2BaseHit( player );
		        case SkillTermsType.eTerms_PAIn3BaseHit: return IsSatisfy_PAIn3BaseHit( player );
		        case SkillTermsType.eTerms_PAInHomeRun: return IsSatisfy_PAInHomeRun( player );

		        case SkillTermsType.eTerms_Before3PAOut: return IsSatisfy_Before3PAOut( player );
		        case SkillTermsType.eTerms_Before3PAHit: return IsSatisfy_Before3PAHit( player );
                case SkillTermsType.eTerms_NoRecord: return IsSatisfy_NoRecord( player );

                case SkillTermsType.eTerms_VsRightPitcher: return IsSatisfy_VsRightPitcher( player );
		        case SkillTermsType.eTerms_VsLeftPitcher: return IsSatisfy_VsLeftPitcher( player );

		        case SkillTermsType.eTerms_BeforePAPSO: return IsSatisfy_BeforePAPSO( player );
		        case SkillTermsType.eTerms_SOUpCountCheck: return IsSatisfy_SOUpCountCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_BeforePABB_PHBB: return IsSatisfy_BeforePABB_PHBB( player );
		        case SkillTermsType.eTerms_BB_HBPDownCountCheck: return IsSatisfy_BB_HBPDownCountCheck( skill.termsValue, player );

		        case SkillTermsType.eTerms_BeforePAPHit: return IsSatisfy_BeforePAPHit( player );
		        case SkillTermsType.eTerms_HitDownCountCheck: return IsSatisfy_HitDownCountCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_BeforePAPHomeRun: return IsSatisfy_BeforePAPHomeRun( player );
		        case SkillTermsType.eTerms_HomeRunDownCountCheck: return IsSatisfy_HomeRunDownCountCheck( skill.termsValue, player );

		        case SkillTermsType.eTerms_PitchingUPCountCheck: return IsSatisfy_PitchingUPCountCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_VsRightBatter: return IsSatisfy_VsRightBatter( player );
		        case SkillTermsType.eTerms_VsLeftBatter: return IsSatisfy_VsLeftBatter( player );
		        case SkillTermsType.eTerms_VsSubBatter: return IsSatisfy_VsSubBatter( player );
		        case SkillTermsType.eTerms_BattingOrderNumberCheck: return IsSatisfy_BattingOrderNumberCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_VsBattingOrderNumberCheck: return IsSatisfy_VsBattingOrderNumberCheck( skill.termsValue, player );

		        case SkillTermsType.eTerms_BeforePAHit: return IsSatisfy_BeforePAHit( player );
		        case SkillTermsType.eTerms_BeforePAHomeRun: return IsSatisfy_BeforePAHomeRun( player );
		        case SkillTermsType.eTerms_BeforeBatterHit: return IsSatisfy_BeforeBatterHit( player );
		        case SkillTermsType.eTerms_BeforeBatterHomeRun: return IsSatisfy_BeforeBatterHomeRun( player );
			
		        case SkillTermsType.eTerms_BaseRunner: return IsSatisfy_BaseRunner( player );
		        case SkillTermsType.eTerms_DefensePosSame: return IsSatisfy_DefensePosSame( player );
		        case SkillTermsType.eTerms_InningStartBatter: return IsSatisfy_InningStartBatter( player );
		        case SkillTermsType.eTerms_InGameSubBatter: return IsSatisfy_InGameSubBatter( player );
		        case SkillTermsType.eTerms_FirstER: return IsSatisfy_FirstER( player );
		        case SkillTermsType.eTerms_InPennantRace: return IsSatisfy_InPennantRace();
		        case SkillTermsType.eTerms_InPostSeason: return IsSatisfy_InPostSeason();
		
		        case SkillTermsType.eTerms_VsPitcherYearCheck: return IsSatisfy_VsPitcherYearCheck( skill.termsValue, player );
		        case SkillTermsType.eTerms_VsTeamCheck: return IsSatisfy_VsTeamCheck( skill.termsValue, player );
		        default:
			        // An unhandled terms type is logged with the skill's unique ID and the type,
			        // then falls through to the final return false.
			        Debug.LogErrorFormat("스킬 '{0}'. 적용할 수 없는 '{1}' 조건입니다.", skill.uniqueID, skill.termsType);
			        break;
		        }
	        }
	        return false;
        }

        /// <summary>
        /// Filters by skillSituation. A value of 1 rejects the nine fielding roles P through RF,
        /// and a value of 2 rejects the batter and runner roles. Any other value lets both groups
        /// through, while ePP_NONE and any unlisted role are always rejected. For example,
        /// skillSituation 2 with role ePP_RUNNER_2B returns false. Expects a non-null player, which
        /// IsSatisfySituation checks first.
        /// </summary>
        bool CheckPlayerRole(SkillData skill, Player player)
        {
	        switch(player.playerRole)
	        {
	        case E_PLAYER_POSITION.ePP_NONE:
		        return false;

	        case E_PLAYER_POSITION.ePP_P:
	        case E_PLAYER_POSITION.ePP_C:
	        case E_PLAYER_POSITION.ePP_1B:
	        case E_PLAYER_POSITION.ePP_2B:
	        case E_PLAYER_POSITION.ePP_3B:
	        case E_PLAYER_POSITION.ePP_SS:
	        case E_PLAYER_POSITION.ePP_LF:
	        case E_PLAYER_POSITION.ePP_CF:
	        case E_PLAYER_POSITION.ePP_RF:
		        if( skill.skillSituation == 1 )
		        {
			        return false;
		        }
		        break;

	        case E_PLAYER_POSITION.ePP_BATTER:
	        case E_PLAYER_POSITION.ePP_RUNNER_1B:
	        case E_PLAYER_POSITION.ePP_RUNNER_2B:
	        case E_PLAYER_POSITION.ePP_RUNNER_3B:
		        if( skill.skillSituation == 2 )
		        {
			        return false;
		        }
		        break;

	        default:
		        return false;
	        }

	        return true;
        }

        #region IsSatisfySituation

        /// <summary>
        /// The inning bands are 1–3, 4–6, 7–9 and above 9; an inning of 0 or below matches none of
        /// the four stage terms.
        /// </summary>
        bool IsSatisfy_FirstStageInning()
        {
	        return (0 < gInfo.inning && gInfo.inning <= 3);
        }

        bool IsSatisfy_MiddleStageInning()
        {
	        return (3 < gInfo.inning && gInfo.inning <= 6);
        }

        bool IsSatisfy_LastStageInning()
        {
	        return (6 < gInfo.inning && gInfo.inning <= 9);
        }

        bool IsSatisfy_OverStageInning()
        {
	        return (9 < gInfo.inning);
        }

        /// <summary>
        /// Matches one exact inning; termsValue 7 holds only while gInfo.inning is 7.
        /// </summary>
        bool IsSatisfy_NowInningCheck(int termsValue)
        {
	        return (termsValue == gInfo.inning);
        }

        /// <summary>
        /// The player's side comes from isHomeTeam, and losing means that side's score is strictly
        /// below the opponent's.
        /// </summary>
        bool IsSatisfy_Lose(Player player)
        {
	        if( player.isHomeTeam )
	        {
		        return (gInfo.homeScore < gInfo.awayScore );
	        }
	        else
	        {
		        return (gInfo.awayScore < gInfo.homeScore );
	        }
        }

        /// <summary>
        /// The player is not consulted; a tied score satisfies the term for either side.
        /// </summary>
        bool IsSatisfy_Draw(Player player)
        {
	        return (gInfo.homeScore == gInfo.awayScore);
        }

        bool IsSatisfy_Win(Player player)
        {
	        if( player.isHomeTeam )
	        {
		        return (gInfo.homeScore > gInfo.awayScore );
	        }
	        else
	        {
		        return (gInfo.awayScore > gInfo.homeScore );
	        }
        }

        /// <summary>
        /// Holds when the player's side trails by at least 1 run and at most termsValue runs.
        /// Example: a home player with away 5 and home 3 gives 2, true for termsValue 3 and false
        /// for termsValue 1. A tie or a lead gives 0 or less and always fails.
        /// </summary>
        bool IsSatisfy_LoseRunCountCheck( int termsValue, Player player )
        {
	        int remainRunCount = 0;
	        if( player.isHomeTeam )
	        {
		        remainRunCount = gInfo.awayScore - gInfo.homeScore;
	        }
	        else
	        {
		        remainRunCount = gInfo.homeScore - gInfo.awayScore;
	        }

	        return ( 0 < remainRunCount && remainRunCount <= termsValue );
        }

        /// <summary>
        /// The lead counterpart of LoseRunCountCheck: the player's side must lead by at least 1 run
        /// and at most termsValue runs, so a lead of 4 fails termsValue 3.
        /// </summary>
        bool IsSatisfy_WinRunCountCheck( int termsValue, Player player )
        {
	        int remainRunCount = 0;
	        if( player.isHomeTeam )
	        {
		        remainRunCount = gInfo.homeScore - gInfo.awayScore;
	        }
	        else
	        {
		        remainRunCount = gInfo.awayScore - gInfo.homeScore;
	        }

	        return ( 0 < remainRunCount && remainRunCount <= termsValue );
        }

        /// <summary>
        /// True only when all three runner slots are empty.
        /// </summary>
        bool IsSatisfy_NoRunner()
        {
	        return ( !isRunner01B && !isRunner02B && !isRunner03B );
        }

        /// <summary>
        /// Holds with a runner on second or third, whether or not first is occupied.
        /// </summary>
        bool IsSatisfy_ScoringRunner()
        {
	        return ( isRunner02B || isRunner03B );
        }

        bool IsSatisfy_1BaseRunner()
        {
	        return isRunner01B;
        }

        bool IsSatisfy_2BaseRunner()
        {
	        return isRunner02B;
        }

        bool IsSatisfy_3BaseRunner()
        {
	        return isRunner03B;
        }

        bool IsSatisfy_FullBaseRunner()
        {
	        // All three runner slots must be filled.
	        return ( isRunner01B && isRunner02B && isRunner03B );
        }

        /// <summary>
        /// Reads the player's batterPosition, not the current playerRole, so the result does not
        /// change with where the player stands on the field; only the five listed PlayerPosition
        /// values count.
        /// </summary>
        bool IsSatisfy_Infielder(Player player)
        {
	        PlayerPosition mainPos = player.playerBase.batterPosition;
	        switch( mainPos )
	        {
	        case PlayerPosition.C:	return true;
	        case PlayerPosition.TB:	return true;
	        case PlayerPosition.SS:	return true;
	        case PlayerPosition.SB:	return true;
	        case PlayerPosition.FB:	return true;
	        }
	        return false;
        }

        /// <summary>
        /// Same batterPosition lookup as the infielder check, matching LF, CF or RF.
        /// </summary>
        bool IsSatisfy_Outfielder(Player player)
        {
	        PlayerPosition mainPos = player.playerBase.batterPosition;
	        switch( mainPos )
	        {
	        case PlayerPosition.LF:	return true;
	        case PlayerPosition.CF:	return true;
	        case PlayerPosition.RF:	return true;
	        }
	        return false;
        }

        bool IsSatisfy_StartingPitcher(Player player)
        {
	        // Only pitchers qualify; pitcherOrder 1 counts as the starter, and the relief check
	        // below accepts any pitcher whose order is not 1.
	        return ( player.isPitcher && 1 == player.recorder.pitcherOrder );
        }

        bool IsSatisfy_MiddleRelief(Player player)
        {
	        return ( player.isPitcher && 1 != player.recorder.pitcherOrder );
        }

        bool IsSatisfy_Closer(Player player)
        {
	        return false;
        }

        bool IsSatisfy_0Out()
        {
	        // Each out term is an exact match on gInfo.outCount, so at most one of the three holds
	        // at a time.
	        return (0 == gInfo.outCount);
        }

        bool IsSatisfy_1Out()
        {
	        return (1 == gInfo.outCount);
        }

        bool IsSatisfy_2Out()
        {
	        return (2 == gInfo.outCount);
        }

        bool IsSatisfy_NoCount()
        {
	        // The sum is zero only when both strikes and balls are zero, assuming neither count
	        // goes negative.
	        return ( 0 == (gInfo.strikeCount + gInfo.ballCount) );
        }

        bool IsSatisfy_2Strike()
        {
	        return (2 == gInfo.strikeCount);
        }

        bool IsSatisfy_3Ball()
        {
	        return (3 == gInfo.ballCount);
        }

        bool IsSatisfy_FullCount()
        {
	        // Needs both 2 strikes and 3 balls; because the 2Strike and 3Ball terms test
	        // independently, a full count satisfies them as well.
	        return ( (2 == gInfo.strikeCount) && (3 == gInfo.ballCount) );
        }

        bool IsSatisfy_PAInStrikeOut(Player player)
        {
	        // Each of these plate-appearance terms holds once the player's matching batting record
	        // is above zero. The HBB and hit terms read the BSD and HIT fields directly, while the
	        // others go through GetRecord.
	        return (0 < player.recorder.GetRecord( BatterRecord.Type.StrikeOut ));
        }

        bool IsSatisfy_PAInHBB(Player player)
        {
	        return (0 < player.recorder.batterRecord.BSD);
        }

        bool IsSatisfy_PAInHit(Player player)
        {
            return (0 < player.recorder.batterRecord.HIT);
        }

        bool IsSatisfy_PAIn2BaseHit(Player player)
        {
	        return (0 < player.recorder.GetRecord( BatterRecord.Type.Hit2 ));
        }

        bool IsSatisfy_PAIn3BaseHit(Player player)
        {
	        return (0 < player.recorder.GetRecord( BatterRecord.Type.Hit3 ));
        }

        bool IsSatisfy_PAInHomeRun(Player player)
        {
	        return (0 < player.recorder.GetRecord( BatterRecord.Type.Homerun ));
        }

        bool IsSatisfy_Before3PAOut(Player player)
        {
	        // Requires more than two Bat records and neither HIT nor BSD above zero. Example: Bat
	        // 3, HIT 0, BSD 0 is true; Bat 3 with one BSD is false; Bat 2 is false whatever the
	        // results.
	        if( 2 < player.recorder.GetRecord( BatterRecord.Type.Bat ) )
	        {
		        if (0 < player.recorder.batterRecord.HIT)
                {
			        return false;
		        }
		        else if(0 < player.recorder.batterRecord.BSD)
                {
                    return false;
                }
		        return true;
	        }
	        return false;
        }

        bool IsSatisfy_Before3PAHit(Player player)
        {
	        // Holds only when there are more than two Bat records and every one equals HIT; for
	        // example, 3 bats and 3 hits is true, and 4 bats and 3 hits is false.
	        if( 2 < player.recorder.GetRecord( BatterRecord.Type.Bat ) )
	        {
		        return ( player.recorder.GetRecord( BatterRecord.Type.Bat ) == player.recorder.batterRecord.HIT );
	        }
	        return false;
        }

        bool IsSatisfy_NoRecord(Player player)
        {
	        // True while the player has no Bat record, meaning the count is zero or below.
	        return (0 >= player.recorder.GetRecord( BatterRecord.Type.Bat ) );
        }

        bool IsSatisfy_VsRightPitcher(Player player)
        {
	        // Only the batter role qualifies; the defense team's current pitcher must not be
	        // left-handed. The left-pitcher check below is the mirror case.
	        if( player.isBatter )
	        {
		        return (false == gMgr.defenseTeam.pitcher.isLeftHand);
	        }
	        return false;
        }

        bool IsSatisfy_VsLeftPitcher(Player player)
        {
	        if( player.isBatter )
	        {
		        return (gMgr.defenseTeam.pitcher.isLeftHand);
	        }
	        return false;
        }

        bool IsSatisfy_BeforePAPSO(Player player)
        {
	        return false;
        }

        bool IsSatisfy_SOUpCountCheck(int termsValue, Player player)
        {
	        // Pitchers only; holds once PStrikeOut reaches termsValue. For example, termsValue 5
	        // with 6 strikeouts is true.
	        if( player.isPitcher )
	        {
		        return (termsValue <= player.recorder.GetRecord( PitcherRecord.Type.PStrikeOut ));
	        }
            return false;
        }

        bool IsSatisfy_BeforePABB_PHBB(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BB_HBPDownCountCheck(int termsValue, Player player)
        {
	        if( player.isPitcher )
	        {
		        // An inclusive upper bound: holds while the pitcher's BSD count is at most
		        // termsValue, so termsValue 0 allows none.
		        return (player.recorder.pitcherRecord.BSD <= termsValue);
	        }
	        return false;
        }

        bool IsSatisfy_BeforePAPHit(Player player)
        {
	        return false;
        }

        bool IsSatisfy_HitDownCountCheck(int termsValue, Player player)
        {
	        if( player.isPitcher )
	        {
		        // Inclusive upper bound on PHit for pitchers; termsValue 2 holds at 0, 1 or 2
		        // hits.
		        return (player.recorder.GetRecord(PitcherRecord.Type.PHit) <= termsValue);
	        }
            return false;
        }

        bool IsSatisfy_BeforePAPHomeRun(Player player)
        {
	        return false;
        }

        bool IsSatisfy_HomeRunDownCountCheck(int termsValue, Player player)
        {
	        if( player.isPitcher )
	        {
		        // Inclusive upper bound on PHomerun for pitchers, in the same style as the hit
		        // check.
		        return (player.recorder.GetRecord(PitcherRecord.Type.PHomerun) <= termsValue);
	        }
	        return false;
        }

        bool IsSatisfy_PitchingUPCountCheck(int termsValue, Player player)
        {
	        if( player.isPitcher )
	        {
		        // A lower bound for pitchers: holds once pitchCount reaches termsValue, so
		        // termsValue 80 is true at 80 pitches and above.
		        return (termsValue <= player.playerBase.pitchCount );
	        }
	        return false;
        }

        bool IsSatisfy_VsRightBatter(Player player)
        {
	        // Pitchers only; reads the attack team's current batter, which must not be
	        // left-handed. The left-batter check below is the mirror case.
	        if( player.isPitcher )
	        {
		        return (false == gMgr.attackTeam.curBatter.isLeftHand);
	        }
	        return false;
        }

        bool IsSatisfy_VsLeftBatter(Player player)
        {
	        if( player.isPitcher )
	        {
		        return (gMgr.attackTeam.curBatter.isLeftHand);
	        }
	        return false;
        }

        bool IsSatisfy_VsSubBatter(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BattingOrderNumberCheck(int termsValue, Player player)
        {
	        // batterIndex is compared after adding 1, so it is treated as zero-based against a
	        // one-based termsValue; batterIndex 3 matches termsValue 4.
	        return (player.playerBase.batterIndex + 1 == termsValue);
        }

        bool IsSatisfy_VsBattingOrderNumberCheck(int termsValue, Player player)
        {
	        // For a pitcher, applies the same one-based comparison to the attack team's current
	        // batter instead of to the player.
	        if( player.isPitcher )
	        {
		        return (gMgr.attackTeam.curBatter.playerBase.batterIndex + 1 == termsValue);
	        }
	        return false;
        }

        bool IsSatisfy_BeforePAHit(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BeforePAHomeRun(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BeforeBatterHit(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BeforeBatterHomeRun(Player player)
        {
	        return false;
        }

        bool IsSatisfy_BaseRunner(Player player)
        {
	        // Defers to the player's own isRunner flag rather than to the runner slots.
	        return player.isRunner;
        }

        bool IsSatisfy_DefensePosSame(Player player)
        {
	        // A pitcher's mainPosition is compared with pitcherPos and anyone else's with
	        // batterPos, so the term holds when the player is fielded at their main position.
	        if( player.isPitcher )
	        {
		        return (player.playerBase.mainPosition == player.pitcherPos);
	        }
	        return (player.playerBase.mainPosition == player.batterPos);
        }

        bool IsSatisfy_InningStartBatter(Player player)
        {
	        return false;
        }

        bool IsSatisfy_InGameSubBatter(Player player)
        {
	        return false;
        }

        bool IsSatisfy_FirstER(Player player)
        {
	        return false;
        }

        bool IsSatisfy_InPennantRace()
        {
	        // Needs Season mode and non-null season info with seasonSeries 0; any other mode or
	        // missing info returns false.
	        if( GameMode.Season == dMgr.gameMode )
	        {
		        SeasonModeInfo seasonInfo = dMgr.GetGameModeInfo<SeasonModeInfo>();
		        if( null != seasonInfo
			        && (0 == seasonInfo.seasonSeries) )
		        {
			        return true;
		        }
	        }

	        return false;
        }

        bool IsSatisfy_InPostSeason()
        {
	        // The post-season counterpart: Season mode with a non-zero seasonSeries, so within
	        // Season mode with info present exactly one of the two terms holds.
	        if( GameMode.Season == dMgr.gameMode )
	        {
		        SeasonModeInfo seasonInfo = dMgr.GetGameModeInfo<SeasonModeInfo>();
		        if( null != seasonInfo
			        && (0 != seasonInfo.seasonSeries) )
		        {
			        return true;
		        }
	        }

	        return false;
        }

        bool IsSatisfy_VsPitcherYearCheck(int termsValue, Player player)
        {
	        // Compares against the opposing team's pitcher: a home player checks the away
	        // pitcher's year and an away player checks the home pitcher's.
	        if ( player.isHomeTeam )
            {
		        return (termsValue == gMgr.awayTeam.pitcher.playerBase.year);
	        }
            else
            {
		        return (termsValue == gMgr.homeTeam.pitcher.playerBase.year);
	        }
        }

        bool IsSatisfy_VsTeamCheck(int termsValue, Player player)
        {
	        // Matches when the opposing team's teamNo equals termsValue, with the side chosen by
	        // isHomeTeam in the same way as the pitcher year check.
	        if( player.isHomeTeam )
            {
		        return (termsValue == gMgr.awayTeam.teamInfo.teamNo);
	        }
            else
            {
		        return (termsValue == gMgr.homeTeam.teamInfo.teamNo);
	        }
        }
        #endregion
        #endregion

    }

}
