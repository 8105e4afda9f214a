/*
 * Builds the on-field GameObjects for match roles, attaches each role's animator controller,
 * resets players to their start pose, and reacts to pitch and hit events. _CreatePlayer tries a
 * cached object through GetPlayerObject first. On a miss it instantiates the loaded prefab via
 * _CreateCharacter, which parents it by role and team, and stores it with AddPlayerHash. It then
 * runs SetAnimator and Player.Initialize on the object. HitBall reads the shared gameInfo,
 * launches the ball through ballMgr, updates pitcher, catcher, runner and plate-judge state, and
 * moves the game to the Hit state.
 */
using UnityEngine;
using System;
using Match;

/// <summary>
/// Player manager
/// </summary>
public partial class PlayerManager
{
    //----------------------
    #region Judge
    public Judge GetJudge(E_PLAYER_POSITION ePosition)
    {
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                // The index is the offset from ePP_JUDGE_H, so ePP_JUDGE_H reads element 0; this
                // relies on the judge enum members sitting in the same order as the m_PlayerJudge
                // array.
                return m_PlayerJudge[(int)ePosition - (int)E_PLAYER_POSITION.ePP_JUDGE_H];
        }

        // Every non-judge position ends here with null, so callers must check the result.
        return null;
    }
    #endregion Judge

    #region Player
    /// <summary>
    /// プレイヤーの作成
    /// </summary>
    /// <param name="ePosition"></param>
    /// <param name="bLeftThrow"></param>
    /// <param name="bHomeTeam"></param>
    /// <returns></returns>
    public UnityEngine.GameObject _CreateCharacter(E_PLAYER_POSITION ePosition, Boolean bLeftThrow, Boolean bHomeTeam)
    {
        // Without a loaded player prefab nothing can be built, and _CreatePlayer then reports
        // false.
        if (m_LoadGameObject_Player == null)
            return null;

        UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(m_LoadGameObject_Player);
        if (gameObject == null)
            return null;

        // Coach roles go under "Bench"; a role with no case, or a missing scene object, leaves the
        // new object at the scene root.
        UnityEngine.Transform parent = GetPlayerParents(ePosition, bHomeTeam);

        if (parent != null)
            gameObject.transform.parent = parent;

        return gameObject;
    }
    public void CreateCharater_Force(Player player, E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_RUNNER_1B)
    {
        // The batter's hand picks the left flag, and bAtk is forced to true for the cache lookup.
        _CreatePlayer(player, pos, Match.Utility.IsLeftHand(false, player.playerBase.batterHand), true);
    }
    /// <summary>
    /// プレイヤーを新規に作成して、hashに保存する
    /// </summary>
    /// <param name="player"></param>
    /// <param name="ePosition"></param>
    /// <param name="bLeftThrow"></param>
    /// <returns></returns>
    bool _CreatePlayer(Match.Player player, E_PLAYER_POSITION ePosition, Boolean bLeftThrow, Boolean bAtk = false)
    {
        GameObject goPlayer = null;

        // 型番で分ける関数
        if (GetPlayerObject(player.isHomeTeam, player.playerID, bLeftThrow, bAtk, out goPlayer) == -1)
        {
            goPlayer = _CreateCharacter(ePosition, bLeftThrow, player.isHomeTeam);

            //再生データ格納
            AddPlayerHash(player.isHomeTeam, player.playerID, bLeftThrow, false, goPlayer);

            // The new object is kept inactive until its animator and name are set, then turned on
            // further down.
            if (goPlayer != null)
                goPlayer.SetActive(false);
        }

        if (goPlayer == null)
            return false;

        // The result is ignored, so if no controller fits the role the object keeps whatever
        // Animator it already had.
        SetAnimator(goPlayer, ePosition, bLeftThrow);

        // Renaming to the role means a cached object reused for another role takes that role's
        // name.
        goPlayer.name = ePosition.ToString();

        goPlayer.SetActive(true);

        player.Initialize(goPlayer, ePosition, bLeftThrow, 0);

        return true;
    }

    /// <summary>
    /// アニメーターとアタッチする
    /// </summary>
    /// <param name="eRole"></param>
    /// <param name="bLeft"></param>
    /// <returns></returns>
    public bool SetAnimator(GameObject goPlayer, E_PLAYER_POSITION eRole, bool bLeft)
    {
        Animator animator;
        RuntimeAnimatorController IRAC;
        UnityEngine.Object oTemp = null;

        // Coach roles and any other unlisted role leave oTemp null, which makes the method return
        // false.
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                oTemp = m_LoadAnimatorDefender;
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                // Attacking roles pick the left or right controller from bLeft.
                oTemp = (bLeft ? m_LoadAnimatorAttackerL : m_LoadAnimatorAttackerR);
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_H:
                oTemp = m_LoadAnimatorJudgeCH;
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                oTemp = m_LoadAnimatorJudge;
                break;
        }

        if (oTemp == null)
            return false;

        // The "as" cast yields null when the loaded asset is not a RuntimeAnimatorController, so a
        // wrong asset type fails quietly with false.
        IRAC = oTemp as RuntimeAnimatorController;

        if (IRAC == null)
            return false;

        animator = goPlayer.GetComponent<Animator>();
        // Objects built from the prefab may lack an Animator, so one is added before the
        // controller is assigned.
        if (animator == null) animator = goPlayer.AddComponent<Animator>();

        animator.runtimeAnimatorController = IRAC;

        return true;
    }

    /// <summary>
    /// Set player position to default position (such as attack position)
    /// </summary>
    /// <param name="player"></param>
    public void ResetPosition(Player player)
    {
        // Judges, coaches and any other roles are left untouched; only fielders, the batter and
        // runners are reset.
        switch (player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                // Fielders keep their current position and only turn toward the world origin.
                player.LookAt(UnityEngine.Vector3.zero);
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                // The batter faces a point 100 units down the +z axis from the origin.
                player.LookAt(new UnityEngine.Vector3(0.0f, 0.0f, 100.0f));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                // Each runner is placed at its default spot and faces the base behind it: the 1B
                // runner faces home, the 2B runner faces first, and the 3B runner faces second.
                player.LookAt(Utility.GetBasePos(BaseType.Base_H));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_1));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_2));
                break;
        }
    }

    /// <summary>
    /// プレイヤーの役割に合わせて親を取得する処理
    /// </summary>
    /// <param name="eRole"></param>
    /// <param name="bHome"></param>
    UnityEngine.Transform GetPlayerParents(E_PLAYER_POSITION eRole, Boolean bHome = false)
    {
        UnityEngine.GameObject parent = null;

        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                // GameObject.Find searches the scene by name on every call and gives null when no
                // object has that name.
                parent = (bHome ? UnityEngine.GameObject.Find("HomePlayer") : UnityEngine.GameObject.Find("AwayPlayer"));
                break;

            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                parent = UnityEngine.GameObject.Find("Judge");
                break;
            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
                parent = UnityEngine.GameObject.Find("Bench");
                break;
        }

        if (parent != null)
            return parent.transform;

        return null;
    }
    #endregion Player

    #region Event
    /// <summary>
    /// Only the ThrowStart state advances to Throw; any other state is left alone, and the pitcher
    /// argument is not read.
    /// </summary>
    public void OnPitcherThrow(Match.Player pitcher)
    {
        switch(gameMgr.GetGameState())
        {
            case StateType.ThrowStart:
                gameMgr.SetGameState(StateType.Throw, true);
                break;
        }
    }
    public void HitBall(Match.Player batter)
    {
        // Nothing happens unless gameInfo marks a hit, and a hit-by-pitch leaves before any ball
        // is made.
        if (gameInfo.isHit)
        {
            if (gameInfo.isHitByPitch)
                return;

            //hit
            ballMgr.OnHit(gameInfo.hitPos);
            // The ball is spawned from the precomputed hit values in gameInfo before the distance
            // is measured.
            ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

            if (ballMgr.ballPhysics != null)
            {
                //the hit distance
                if (gameInfo.hitResult == HitResult.Homerun)
                {
                    // For a home run the distance is horizontal only: a vector of (30, 5, 40)
                    // becomes (30, 0, 40), giving 50.
                    UnityEngine.Vector3 ballForce = ballMgr.ballPhysics.GetYPos(0, 0.0f, out float f);
                    ballForce.y = 0.0f;
                    gameInfo.impactDistance = ballForce.magnitude;
                }
                else
                {
                    // Other hits use the full length of the impact position, including any height.
                    gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
                }
            }

            // For a home run the fielders, runners and judge are not told about the hit.
            if (!gameMgr.isHomerun)
            {
                Player tPitcher = GetPlayer(E_PLAYER_POSITION.ePP_P);
                if (tPitcher != null)
                    tPitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit);

                Player tCatcher = GetPlayer(E_PLAYER_POSITION.ePP_C);
                if (tCatcher != null)
                    tCatcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit);

                if (!gameInfo.isHit)
                    runnerMgr.SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.returnbase, false, false);

                // Resets the catching role so no fielder is set as catcher at the moment of
                // contact.
                catchPlayer = E_PLAYER_POSITION.ePP_NONE;

                // Runners get their reaction from the defense AI's judgment at hit time with no
                // catch type yet.
                runnerMgr.OnHitRunnerState(gameInfo.isHit, gameInfo.isFoul, defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnHit, HITBALL_CATCH_TYPE.None));

                // Hand hit parameter
                if (m_PlayerJudge[0] != null)
                    m_PlayerJudge[0].parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tHit.ToString(), false, 0);
            }

            // The state moves to Hit for home runs too, after the ball is spawned.
            gameMgr.SetGameState(StateType.Hit, true);

            // Defensive play starts only after the state change, and then the error ball is
            // created.
            gameMgr.defenseAIMgr.SetPlay(true);
            gameMgr.defenseAIMgr.CreateErrorBall();
        }
    }
    #endregion Event
}
