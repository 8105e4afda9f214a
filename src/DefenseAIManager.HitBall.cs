/*
 * Chooses how the defense reacts to a batted ball. A chain of catch checks picks the catching
 * player. Per-player actions are then handed out from the diving, jump and line-drive
 * dictionaries. The do/while(false) block works as a breakable scope: a check that succeeds runs
 * the shared setup and returns, and break falls through to the per-dictionary assignment below.
 * CatchPlayerPosition and CatchTargetTime carry state into the later steps and into
 * MakeDefenseSenario_DropFlyBall.
 */
using UnityEngine;
using Match;

public partial class DefenseAIManager : MonoBehaviour
{
	public void MakeDefenseSenario_HitBall(bool bBuntDefense = false)
	{
		var ballPhysics = ballMgr.ballPhysics;

		// 打球のカットプレイヤーを選択
		bool isGroundBall = false;

#region カットプレイヤーのポジション選出

		// 選択時の基礎つきのチェック
		// 追いつける位置にいる事、カットプレイヤーに設定してよいか
		// フライボールカット位置に誰もいないならランニングキャッチ範囲の場所へ

		Situation			= DEFENSE_SITUATION.In_Play;
		var gameInfo		= gameMgr.gameInfo;

		do
		{
			// Checks run in priority order and the first that returns true wins; the empty bodies
			// only route into the shared setup after the chain.
			if		(FencePlayCatched(ballPhysics)) { }
			else if	(CheckDivingFlyCatch(ballPhysics)) { }
			else if	(StopAndBoundCatched(ballPhysics)) { }
			else if	(CheckFenseJumpCatch(ballPhysics))
			{
				if(FlyCatchDictionary.Count == 0)
				{
					isGroundBall = true;
				}
			}
			else if (CheckFlyCatch(ballPhysics))
			{
				// A fly catch still takes the shared setup when any of the three dictionaries is
				// empty or the ball is foul; only when all three hold entries does it break out to
				// assign separate actions.
				if		(LineDriveFlyCatchDictionary.Count == 0) { }
				else if	(DivingFlyCatchDictionary.Count == 0) { }
				else if	(JumpFlyCatchDictionary.Count == 0) { }
				else if	(gameInfo.isFoul) { }	// ファールフライなら飛球狙い
				else { break; }
			}
			else
			{
				break;
			}

			if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				// When no check chose a catcher, the line-drive candidates supply one.
				CatchPlayerPosition = CalcBestFlyCatcher(LineDriveFlyCatchDictionary, ballPhysics);
			}

			// Distance is measured from the world origin, so a target farther than Long_Hit_Dist
			// from it counts as a long hit.
			if (UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, BallCatchTargetPosition) > DefenseConst_No_TBL.Long_Hit_Dist)
			{
				// 長打の場合、全力でベースカバーに行き始める
				DefenseAIUtility.SelectBaseCoverPlayer(ballPhysics);
			}

			// 内野なら横を向く処理を入れる
			SetupPitcherLookHitBall();

			// 状況設定
			CatchType = BALL_CATCH_TYPE.Hitball;

			// 処理終了
			Setting_AfterCatchPlayerSelect();

			// 落下の設定
			if (Match.GameUtil.IsOutFielder(CatchPlayerPosition))
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
			}
			else
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;
			}
			return;
		}
		while (false);

		// An outfielder already chosen as catcher ends the play as a fly out, skipping the dive
		// and jump assignment.
		if ((CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE) && (Match.GameUtil.IsOutFielder(CatchPlayerPosition)))
		{
			gameMgr.gameInfo.hitResult = HitResult.FlyOut;
			Setting_AfterCatchPlayerSelect();
			return;
		}

		// 飛球演出
		HitBallCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;
#endregion

		// 飛球カットプレイヤー判定
		// カットプレイヤー以外を飛び込みに設定
		// カットプレイヤーはポジションによる演出可視化する
		foreach (var player in DivingFlyCatchDictionary.Keys)
		{
			float targetTime;
			DivingFlyCatchDictionary.TryGetValue(player, out targetTime);
			// Each candidate heads for the ball's position at its own catch time, flattened to the
			// ground; CatchTargetTime ends up holding the time of the last key enumerated.
			var targetPosition = ballPhysics.GetPosition(targetTime);
			targetPosition.y = 0;

			var pDefenseAISystem = GetDefensePlayer(player);

			pDefenseAISystem.SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL, targetPosition, targetTime);
			this.CatchTargetTime = targetTime;
		}

		// ジャンプカットプレイヤー判定
		// カットプレイヤー以外をジャンプに設定
		// カットプレイヤーはポジションによる演出可視化する
		if (Match.GameUtil.IsOutFielder(CatchPlayerPosition))
		{
			HitBallCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
		}
		else
		{
			if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
			{
				gameMgr.gameInfo.hitResult = HitResult.FlyOut;
	
				// 処理終了
				Setting_AfterCatchPlayerSelect();
			}
			else
			{
				CatchPlayerPosition = CalcBestFlyCatcher(JumpFlyCatchDictionary, ballPhysics);
			}
			return;
		}

		foreach (var player in JumpFlyCatchDictionary.Keys)
		{
			float targetTime;
			JumpFlyCatchDictionary.TryGetValue(player, out targetTime);
			var targetPosition = ballPhysics.GetPosition(targetTime);
			targetPosition.y = 0;

			var pDefenseAISystem = GetDefensePlayer(player);

			pDefenseAISystem.SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH, targetPosition, targetTime);
			this.CatchTargetTime = targetTime;
		}

		// ライナーダッシュ判定で残ったやつは走りながらライナーというそのまんま案件
		foreach (var player in LineDriveFlyCatchDictionary.Keys)
		{
			float targetTime;
			LineDriveFlyCatchDictionary.TryGetValue(player, out targetTime);
			var targetPosition = ballPhysics.GetPosition(targetTime);
			targetPosition.y = 0;

			var pDefenseAISystem = GetDefensePlayer(player);
			// Line-drive runners leave CatchTargetTime untouched, so the drop check uses the
			// diving or jump time.
			pDefenseAISystem.SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL, targetPosition, targetTime);
		}

		// 外野でバウンドを捕りに行かないプレイヤーを決めて補正歩きにさせるか
		if (Match.GameUtil.IsOutFielder(CatchPlayerPosition))
		{
			CheckStopBallCatch(ballPhysics);
			CheckRollCatch(ballPhysics);
			// バウンドを行かなくても良い事がある
			CheckBoundCatch(ballPhysics, true);
		}

		// 捕球に失敗した場合の判定
		GetDefensePlayer(CatchPlayerPosition).AddCurrentTurnErrorCount();
		// The catcher's error count is raised before the drop is evaluated against the shared
		// target time.
		MakeDefenseSenario_DropFlyBall(CatchPlayerPosition, ballPhysics, CatchTargetTime);
	}
}
