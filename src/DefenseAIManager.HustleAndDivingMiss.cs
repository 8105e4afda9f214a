/*
 * Records defenders whose jump or diving catch attempt would fail, keyed by position (list index i
 * maps to E_PLAYER_POSITION i+1) with the ball time in JumpCatch_Fail_Dictionary or
 * DivingCatch_Fail_Dictionary. Each check first skips players already present in the other catch
 * dictionaries, so those must be filled before these checks run. Reach limits come from
 * AIDefenseConstTBL, scaled by each player's C_Defense status through Match.Utility.CalcStatus.
 * The diving checks test the closest-approach point from PhysicsUtil.GetNearestPosition, then ten
 * samples of the first bounce, all through the shared predicate Diving_Miss_Possible.
 */
using System.Collections.Generic;

using UnityEngine;
using Match;

public partial class DefenseAIManager
{
  /// <summary>
  /// 内野手全般(Jump時)
  /// </summary>
  /// <param name="Ball"></param>
  private void Check_Infielder_HustlePlay(BallPhysics Ball)
  {
    // ジャンプする際の1歩
    var T_KeepPos = Vector3.zero;
    var T_KeepTime = 0.0f;
    float T_Distance = 0.0f,
        T_Cal = 0.0f,
        T_BestTry = 0.0f,
        T_WorstTry = 0.0f;
    var T_Height = 0.0f;
    var T_BallPosition = Vector3.zero;
    var Key = E_PLAYER_POSITION.None;

    // Visits list indices 2 to 5 only.
    for (int i = 2; i < 6; ++i)
    {
      //判定済みならスルー
      if (FlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)) == true)
      {
        continue;
      }
      if (LineDriveFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)) == true)
      {
        continue;
      }
      if (DivingFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)) == true)
      {
        continue;
      }
      if (JumpFlyCatchDictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)) == true)
      {
        continue;
      }
      // Skipping players already in JumpCatch_Fail_Dictionary also keeps the Add below from
      // throwing on a duplicate key.
      if (JumpCatch_Fail_Dictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)) == true)
      {
        continue;
      }

      //捕球者であればスルー
      if (CatchPlayerPosition == (E_PLAYER_POSITION)(i + 1))
      {
        continue;
      }

      //最端
      if (PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[i].Position, out T_KeepPos, out T_KeepTime) == false)
      {
        continue;
      }
      // Flattening the point makes T_Distance a horizontal ground distance.
      T_KeepPos.y = 0.0f;
      T_Distance = Vector3.Distance(m_DefensePlayerList[i].Position, T_KeepPos);

      //ランニングか否か
      T_Cal = T_Distance - DefenseConst_No_TBL.Jump_Catch_Hustle_Dist;
      if (T_Cal < 0.0f)
      {
        T_Cal = 0.0f;
      }

      // 間に合わないのであれば、スルー
      if (m_DefensePlayerList[i].Calc_ReachTime_WithAccelerate(T_Cal) >= T_KeepTime)
      {
        continue;
      }

      //ジャンプキャッチ
      T_WorstTry = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Jump_Catch_Height), AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Jump_Catch_Height), m_DefensePlayerList[i].m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
      T_BestTry = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_JUMP_CATCH_TRY), AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_JUMP_CATCH_TRY), m_DefensePlayerList[i].m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

      //ボールのポジション
      T_BallPosition = Ball.GetPosition(T_KeepTime);
      T_Height = T_BallPosition.y;

      // The ball's height at the closest-approach time picks the case. With T_WorstTry 2.0 and
      // T_BestTry 2.8, a ball at 2.5 is recorded as a failed jump. Balls at 1.8 or 3.0 are not
      // recorded.
      if (T_Height <= T_WorstTry)
      {
        continue;
      }
      if (T_Height <= T_BestTry)
      {
        //確を保持
        Key = (E_PLAYER_POSITION)(i + 1);
        //ジャンプキャッチ不可能
        JumpCatch_Fail_Dictionary.Add(Key, T_KeepTime);
      }
    }
  }
  /// <summary>
  /// 内野手のダイビングアウト(Diving時)
  /// </summary>
  /// <param name="Ball"></param>
  private void CheckDivingMissInFielder(BallPhysics Ball)
  {
    var T_BallPosition = Vector3.zero;
    float T_Cal = 0.0f,
        T_Distance = 0.0f;
    var T_KeepPlayerKey = E_PLAYER_POSITION.None;
    var Height_Min = 0.0f;
    var Height_Max = 0.0f;
    float Range_Start, Range_End;

    int time_count = 0;
    float time_grid;
    // Visits list indices 2 to 8.
    for (int i = 2; i < 9; ++i)
    {
      T_KeepPlayerKey = (E_PLAYER_POSITION)(i + 1);

      //判定済みならスルー
      if (FlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          DivingFlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          LineDriveFlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          LineDriveBoundCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          DivingBoundCatchDictionary.ContainsKey(T_KeepPlayerKey) == true)
      {
        continue;
      }

      // T_Distance is the dive reach for this player, passed to Diving_Miss_Possible as
      // fTryDistance.
      T_Distance = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_DIVING_OUT_CATCH_TRY), AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_DIVING_OUT_CATCH_TRY), m_DefensePlayerList[i].m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

      // ボールのポジション
      if (PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[i].Position, out T_BallPosition, out T_Cal) == true)
      {
        if (Diving_Miss_Possible(Ball, m_DefensePlayerList[i], T_Distance, T_BallPosition, T_Cal) == true)
        {
          // Only the first failing time is kept per player, and the guard also prevents a
          // duplicate-key exception from Add.
          if (DivingCatch_Fail_Dictionary.ContainsKey(T_KeepPlayerKey) == false)
          {
            //ダイビングキャッチ不可能
            DivingCatch_Fail_Dictionary.Add(T_KeepPlayerKey, T_Cal);
            DivingFlyCatchDictionary.Remove(T_KeepPlayerKey);
          }
        }
      }

      BallBounceItem bounceItem = Ball.GetBallBounceItem(0);
      float FloorHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height);
      // A false result returns from the whole method, so players at later indices are not checked.
      if (bounceItem.GetCatchableRange(FloorHeight, out Range_Start, out Range_End, out Height_Min, out Height_Max) == false)
      {
        return;
      }

      float[] Current_Catch_Time = new float[10];
      Vector3[] Current_Position = new Vector3[10];
      time_count = 0;
      while (time_count < 10)
      {
        // Evenly spaces ten values from Height_Min up to, but not including, Height_Max. They are
        // used as times: Min 1.0 and Max 2.0 give 1.0, 1.1 … 1.9.
        time_grid = Height_Min + (Height_Max - Height_Min) / 10 * time_count;
        Current_Catch_Time[time_count] = time_grid;
        Current_Position[time_count] = bounceItem.CalcPosition(time_grid);
        // Zeroing y keeps the distance test in Diving_Miss_Possible horizontal.
        Current_Position[time_count].y = 0.0f;
        time_count++;
      }

      // Each sample is tested; once one fails, the ContainsKey guard keeps that first time.
      for (int act_time = 0; act_time < 10; act_time++)
      {
        T_BallPosition = Current_Position[act_time];
        T_Cal = Current_Catch_Time[act_time];
        if (Diving_Miss_Possible(Ball, m_DefensePlayerList[i], T_Distance, T_BallPosition, T_Cal) == true)
        {
          if (DivingCatch_Fail_Dictionary.ContainsKey(T_KeepPlayerKey) == false)
          {
            //ダイビングキャッチ不可能
            DivingCatch_Fail_Dictionary.Add(T_KeepPlayerKey, T_Cal);
            DivingFlyCatchDictionary.Remove(T_KeepPlayerKey);
          }
        }
      }
    }
  }
  /// <summary>
  /// 外野手のダイビングアウト(Diving時)
  /// </summary>
  /// <param name="Ball"></param>
  private void CheckDivingMissOutFielder(BallPhysics Ball)
  {
    var T_BallPosition = Vector3.zero;
    float T_Cal = 0.0f,
        T_Distance = 0.0f;
    var T_KeepPlayerKey = E_PLAYER_POSITION.None;
    var Height_Min = 0.0f;
    var Height_Max = 0.0f;
    float Range_Start, Range_End;

    int time_count = 0;
    float time_grid;

    // Visits list indices 6 to 8.
    for (int i = 6; i < 9; ++i)
    {
      T_KeepPlayerKey = (E_PLAYER_POSITION)(i + 1);

      //判定済みならスルー
      if (FlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          DivingFlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          LineDriveFlyCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          LineDriveBoundCatchDictionary.ContainsKey(T_KeepPlayerKey) == true ||
          DivingBoundCatchDictionary.ContainsKey(T_KeepPlayerKey) == true)
      {
        continue;
      }

      T_Distance = Match.Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_DIVING_OUT_CATCH_TRY), AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_DIVING_OUT_CATCH_TRY), m_DefensePlayerList[i].m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));

      // ボールのポジション
      if (PhysicsUtil.GetNearestPosition(Ball, m_DefensePlayerList[i].Position, out T_BallPosition, out T_Cal) == true)
      {
        // Unlike the sampled bounce check below, a failure found at the closest-approach point is
        // added without removing the key from DivingFlyCatchDictionary.
        if (Diving_Miss_Possible(Ball, m_DefensePlayerList[i], T_Distance, T_BallPosition, T_Cal) == true)
        {
          if (DivingCatch_Fail_Dictionary.ContainsKey(T_KeepPlayerKey) == false)
          {
            DivingCatch_Fail_Dictionary.Add(T_KeepPlayerKey, T_Cal);
          }
        }
      }

      BallBounceItem bounceItem = Ball.GetBallBounceItem(0);
      float FloorHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height);
      // As in the infield check, a false result ends the method for all remaining players.
      if (bounceItem.GetCatchableRange(FloorHeight, out Range_Start, out Range_End, out Height_Min, out Height_Max) == false)
      {
        return;
      }

      float[] Current_Catch_Time = new float[10];
      Vector3[] Current_Position = new Vector3[10];
      time_count = 0;
      while (time_count < 10)
      {
        time_grid = Height_Min + (Height_Max - Height_Min) / 10 * time_count;
        Current_Catch_Time[time_count] = time_grid;
        Current_Position[time_count] = bounceItem.CalcPosition(time_grid);
        Current_Position[time_count].y = 0.0f;
        time_count++;
      }

      for (int act_time = 0; act_time < 10; act_time++)
      {
        T_BallPosition = Current_Position[act_time];
        T_Cal = Current_Catch_Time[act_time];
        if (Diving_Miss_Possible(Ball, m_DefensePlayerList[i], T_Distance, T_BallPosition, T_Cal) == true)
        {
          if (DivingCatch_Fail_Dictionary.ContainsKey(T_KeepPlayerKey) == false)
          {
            DivingCatch_Fail_Dictionary.Add(T_KeepPlayerKey, T_Cal);
            DivingFlyCatchDictionary.Remove(T_KeepPlayerKey);
          }
        }
      }
    }

    return;
  }

  /// <summary>
  /// 内外野でのダイビングアウト判定
  /// </summary>
  /// <param name="Player"></param>
  /// <param name="fTryDistance"></param>
  /// <param name="vPos"></param>
  /// <param name="fTime"></param>
  /// <returns></returns>
  bool Diving_Miss_Possible(BallPhysics Ball, DefenseAI Player, float fTryDistance, Vector3 vPos, float fTime)
  {
    // Returns true only when a dive toward vPos at fTime would miss. Times after the first impact
    // are not judged here.
    if (fTime > Ball.GetImpactTime(0))
    {
      return false;
    }
    Vector3 vBallPosAtHit = Ball.GetPosition(fTime);
    // The ball must be at or below the diving try height at fTime.
    if (vBallPosAtHit.y > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height))
    {
      return false;
    }
    if (Match.Utility.IsFloor(vPos) == false)
    {
      return false;
    }
    {
      // Direction is taken from the vector from the player to vPos; a catch behind the player is
      // never judged as a dive.
      BALL_CATCH_DIRECTION catch_direction = Player.Is_Forehand_Or_BackHand_Or_Front_Or_Back((vPos - Player.Position));
      if (catch_direction == BALL_CATCH_DIRECTION.Back)
      {//背面キャッチは無し
        return false;
      }
    }
    //ボールの位置までの距離
    float fDist = Vector3.Distance(Player.Position, vPos);
    // Within dive reach, the player needs no dive, so there is no miss.
    if (fDist <= fTryDistance)
    {
      //ダイビングの地点が最大値より近い場合
      return false;
    }
    // Times at or before the try time leave no room for a dive.
    if (fTime <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Time))
    {
      return false;
    }
    fDist -= fTryDistance;
    // If the player can run the whole distance by fTime, no dive is needed, so there is no miss.
    bool isPossible = Player.Calc_ReachTime_WithAccelerate(Vector3.Distance(Player.Position, vPos)) > fTime;
    if (isPossible == false)
    {
      return false;
    }
    // The miss holds only if reaching the dive start (distance minus reach) plus the try time ends
    // before fTime. With 6.0 away and reach 2.0, running 4.0 takes 1.5 s and running 6.0 takes 2.0
    // s. With a 0.3 s try time and fTime 1.5, 2.0 > 1.5 and 1.2 < 1.5, so the result is true.
    if (Player.Calc_ReachTime_WithAccelerate(fDist) - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Time) >= fTime)
    {
      return false;
    }
    return true;
  }
}
