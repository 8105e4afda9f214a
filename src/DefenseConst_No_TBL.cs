using UnityEngine;

/// <summary>
/// TBL로 안만들고 여기서 관리하는 수치들 -_-ㅋ
/// </summary>
public class DefenseConst_No_TBL 
{

	/// <summary>
	/// All values are static readonly, not const, so none can be used where a compile-time constant
	/// is required. Normal and diving catches both use a 0.8 s floor, but each is its own field.
	/// </summary>
	public static readonly float Min_Normal_Catch_Time = 0.8f;
	public static readonly float Min_Diving_Catch_Time = 0.8f;
	/// <summary>
	/// The three reach distances step up from 1 to 1.5 to 2.5, with the one-bound value the widest
	/// of the three.
	/// </summary>
	public static readonly float Base_Catch_Dist = 1f;
	public static readonly float Base_Catch_Dist_for_Calculate = 1.5f;
	public static readonly float Base_Catch_Dist_for_Calculate_OneBound = 2.5f;
	public static readonly float Default_CatcherPitcher_Delay = 0.5f;

	// 그냥 보는게 1.5초 떨어져도 2초 걸림
	public static readonly float JustLook_CatcherPitcher_Delay = 2f;
	public static readonly float Long_Hit_Dist = 55f;	// 길게 간 타구는 3루에서 던져도 되도록~
	/// <summary>
	/// The try height is 0.3 above the catch height (2.8 vs 2.5).
	/// </summary>
	public static readonly float Max_Catch_Height = 2.5f;
	public static readonly float Max_Catch_Try_Height = 2.8f;
	public static readonly float Max_Hand_Catch_Force = 200;

	public static readonly float Default_Catch_Delay_Motion = 0.5f;
	public static readonly float Default_Throw_Delay = 0.1f;
	public static readonly float Normal_Throw_Delay_Diff = 0.05f;
	public static readonly float Fast_Throw_Delay_Diff = 0.2f;
	public static readonly float Throw_Check_Tick = 0.1f;
	
	public static readonly float Infield_Ground_Hit_Timing = 3.5f;
	public static readonly float Ground_Bound_Angle_Correction_X = 1.15f;
	public static readonly float Ground_Bound_Angle_Correction_Y = 0.8f;
	
	// 내야 플라이 때 상황 모듈 가지고 처리하는것들 때문에..
	public static readonly float Infield_Fly_Pitcher_Yield = 0.5f;
	public static readonly float Infield_Fly_Pitcher_Dist = 5f;
	
	public static readonly float Default_Tag_Timing = 0.45f;

	// 리드나 커버플레이에 의해 베이스를 벗어나 있을 때 들어온 볼을 잡았을 때에 베이스로 향하는 시간...
	public static readonly float Base_Self_Cover_Delay = 0f;
	
	// 송구가 안좋을 때 잡는 시간
	public static readonly float High_Throw_Error_Catch_Delay = 0.5f;
	
	// 타이트한 송구줄 정하기..
	public static readonly float Throw_Tight_Diff = 1f;
	
	// 홈에서는 타이브한 송구줄 정하기
	public static readonly float Home_Throw_Tight_Diff = 1f;
	public static readonly float Lead_Runner_Fake_Running_Throw_Buffer = 0.2f;	// 달리는 주자에 대한 버퍼존 잡아보자..

	// 송구 모션 타이밍
	public static readonly float Throw_Motion_Time_Infielder = 0.8f;
	public static readonly float Throw_Motion_Time_Outfielder = 1f;
	public static readonly float Jump_Catch_Hustle_Dist = 2f;					// 일정거리 뚫고 들어가면 수비를 빨리 한다~~

	public static readonly float Stand_Turn_Minimum_Angle = 20f;				// 보정 Stand 모션 각도...
	/// <summary>
	/// The minimum turn angle (20) is below the big-turn angle (70), so the range between them
	/// stays open.
	/// </summary>
	public static readonly float Stand_Turn_Big_Turn_Angle = 70f;

	// Diving에서 일어나는 시간
	public static readonly float Diving_Standup_Delay = 2f;

	// 펌블 발생 후 체크를 몇초뒤에 할지
	public static readonly float Fumble_Delay = 0.6f;
	
	// 터널링 시간
	public static readonly float Tunnel_Delay = 0.4f;

	// 이값보다 거리가 낮으면 바로 잡는다..
	public static readonly float Wait_and_Catch_Max_Time = 2.0f;

	// 송구 오버슈트에 관한 최소 거리
	public static readonly float Min_Throw_Error_Dist = 10f;

	//공중을 이 거리 이하로 날라갈경우 토스로 전환합니다.
	public static readonly float Toss_Dist_New = 10f;
	/// <summary>
	/// The long-throw distance of 41 is below the long-hit distance of 55, and both are well above
	/// the 10 toss distance.
	/// </summary>
	public static readonly float Long_Throw_Dist = 41f;

	//모든 사용 송구 토스로 바꾸는 타이머, 무늬만 인터페이스
	public static readonly float Juggle_Delay = 0.8f;

	// 너무 멀리 떨어진 공을 잡을 때를 위한..
	public static readonly float Out_Side_Check_Range = 0.5f;
	public static readonly float Move_Catch_Throw_Calc_Time = 0.35f;

	/// <summary>
	/// Throw heights step down from 2.2 for default to 1.25 for medium and 1.0 for toss.
	/// </summary>
	public static readonly float Default_Throw_Height = 2.2f;
	public static readonly float Default_Medium_Throw_Height = 1.25f;		// 조각상 내야에서 송구할때, 뼈 높이가 1.25로 되어 있기 떄문에~~
	public static readonly float Default_Toss_Height = 1.0f;

	// 송구후 Ball값 보고 Action안시키고 종료하는 시간 값...
	public static readonly float Toss_Action_Time = 0.4f;
	/// <summary>
	/// Action times rise from fast 0.22 to normal 0.34, toss 0.4 and long distance 0.86.
	/// </summary>
	public static readonly float Normal_Throw_Action_Time = 0.34f;
	public static readonly float Fast_Throw_Action_Time = 0.22f;
	public static readonly float Long_Dist_Throw_Action_Time = 0.86f;
	public static readonly float Throw_Calculate_Saftey_Margin = 0.1f;

	public static readonly float Fumble_Orig_Catch_Time_Diff = 0.5f;
	public static readonly float Pitcher_Hold_Motion_Time = 0.2f;
	public static readonly float Catcher_Steal_Motion_Time = 0.47f;			// 캐쳐 popTime에 maxSpeed 는 느림..
	/// <summary>
	/// Several 10 m thresholds share this value: Toss_Dist_New, Min_Throw_Error_Dist,
	/// Move_Target_Toss_Dist_Max and this one. They are separate fields, so changing one does not
	/// move the others.
	/// </summary>
	public static readonly float To_Realy_Throw_Min_Dist = 10f;				// 홈을 통과하는 볼이 10m아래이면 토스로~

	public static readonly float After_Fense_Play_Catch_Heght_Limit = 1f;	// 높이 2.5 넘어도 -_-; reaction rate을 정하고 잡았으므로..
	public static readonly float After_Fense_Play_Reaction_Rate = 0.5f;		// 펜스 플레이에 의한 옆으로 뛰게 하기~
	public static readonly float Pitcher_Catch_Yield_Time_Diff = 0.5f;

	// 드래그 보내면 pitch 볼 던지기 전 준비동작
	public static readonly float Easy_Throw_Motion_Delay = 1f;
	public static readonly float Easy_Throw_Ball_Reach_Time = 1f;
	public static readonly float Easy_Throw_Time_Margin = 0.5f;

	// easyThrow 모드에서 뛰는 모양의 blendValue를 정한다
	public static readonly float Run_Blend_Min_Speed = 1.5f;
	/// <summary>
	/// Each speed/value pair keeps blend = speed / 3, for example 1.5 to 0.5, 3.0 to 1.0 and 4.5 to
	/// 1.5. Retune both sides of a pair together to keep that ratio.
	/// </summary>
	public static readonly float Run_Blend_Mid_Speed = 3.0f;
	public static readonly float Run_Blend_Max_Speed = 4.5f;
	public static readonly float Run_Blend_Min_Value = 0.5f;
	public static readonly float Run_Blend_Mid_Value = 1.0f;
	public static readonly float Run_Blend_Max_Value = 1.5f;

	// Tutorial
	public static readonly float TutorialCatcherThrowDelay = 0.8f;		// 튜토리얼 캐쳐 송구 딜레이...

	// 다른 수비수 잡은 후 돌아오는 deley..
	public static readonly float Other_Player_Catch_End_Return_Min_Time = 0.5f;
	/// <summary>
	/// Min and max form a 0.5 to 1 s range. Keep the min at or below the max.
	/// </summary>
	public static readonly float Other_Player_Catch_End_Return_Max_Time = 1f;

	// 덕아웃으로 돌아가는 수비수 타이밍...
	public static readonly float Go_Dugout_Start_Min_Time = 0.5f;
	/// <summary>
	/// The dugout start range is 0.5 to 2 s. Keep the min at or below the max.
	/// </summary>
	public static readonly float Go_Dugout_Start_Max_Time = 2f;
	public static readonly float Go_Dugout_Catch_Player_Time = 0.6f;
	public static readonly float Go_Dugout_Strike_Out_Pitcher = 0.1f;
	
	// 잡은 후 기쁜 모션까지 타이밍
	public static readonly float Catch_Stand1_End_Joy_Time = 0.5f;
	public static readonly float Catch_Stand2_End_Joy_Time = 0.5f;
	/// <summary>
	/// Double-step catches wait 2 s, fence jumps and the special dive wait 3 s, and stand catches
	/// wait 0.5 s.
	/// </summary>
	public static readonly float Catch_DoubleStep1_End_Joy_Time = 2f;
	public static readonly float Catch_DoubleStep5_End_Joy_Time = 2f;
	public static readonly float Catch_DoubleStep6_End_Joy_Time = 2f;
	public static readonly float Catch_BackStep1_End_Joy_Time = 1f;
	public static readonly float Catch_BackStep2_End_Joy_Time = 1f;
	public static readonly float Catch_Sliding1_End_Joy_Time = 1f;
	public static readonly float Catch_Linedrive1_End_Joy_Time = 1f;
	public static readonly float Catch_Linedrive4_End_Joy_Time = 1f;
	public static readonly float Catch_FenseJump1_End_Joy_Time = 3f;
	public static readonly float Catch_FenseJump2_End_Joy_Time = 3f;
	public static readonly float Catch_Diving_Special_End_Joy_Time = 3f;

	public static readonly float Catch_Delay_Minus_Value = 0.3f;		// 잡기 딜레이 빼주는 값

	// Move 중 Catch에서 던질 때 사용
	public static readonly float Move_Target_Throw_Power = 30f;
	public static readonly float Move_Catch_Throw_Ball_Arm_Length = 0.6f;
	public static readonly float Simul_Base_Catch_Delay_Time = 0.2f;
	public static readonly float Simul_Catch_Delay_Time = 0.45f;
	public static readonly float Base_Catch_Inning_End_Delay = 0.35f;

	public static readonly float Infielder_Catch_Backup_Time = 0f;
	public static readonly bool THROW_EXPECT_NEW_VERSION = true;
	public static readonly float Base_Reaching_Time = 0.3f;
	public static readonly float Base_Reach_End_Time = 0.3f;
	public static readonly float Base_Reaching_Start_Dist = 2f;
	public static readonly float Base_Reach_End_Start_Dist = 1f;
	public static readonly float Base_Reaching_Rotation_Time = 0.25f;
	public static readonly float Base_Reach_End_Rotation_Time = 0.25f;

	public static readonly float Base_Clear_Time = 2f;
	public static readonly float Base_Clear_Rotation_Time = 1f;

	public static readonly float Slow_Throw_Margin = 0.5f;
	public static readonly float Base_Tough_Catch_Margin = 0.4f;
	public static readonly float Base1_Tough_Catch_Margin = 0.8f;

	public static readonly float Hit_Ball_Trace_Stop_Time = 0.6f;
	public static readonly float Hit_Ball_Trace_Turn_Time = 0.4f;
	public static readonly float Hit_Ball_Trace_Time_Infield = 1f;
	public static readonly float Pitcher_1Base_Dist_Check_Margin = 2.5f;	// 번트에 의해 포지션을 벗어가는 정도..
	public static readonly float Pitcher_Base_Dist_Check_Margin = 5f;		// 너무 멀어지는 놈들..

	//수비수 쉬는 상황..
	public static readonly float Wait_To_Rest_Check_Time_Min = 0f;
	/// <summary>
	/// The rest check range is 0 to 2 s. Keep the min at or below the max.
	/// </summary>
	public static readonly float Wait_To_Rest_Check_Time_Max = 2.0f;
	public static readonly float Wait_To_Rest_Chance = 30f;

	//뛰다가 같은쪽에 있는 수비수들에 대한 갯수.. 7개(라인10m이하) 이상인 경우 1명은 잠시 누어있도록한다.
	public static readonly float Base_Same_Side_Dist_Check_Margin = 3f;
	public static readonly float Base_Same_Side_Check_Min_Dist = 15f;		// 수비간격 늘리기..
	public static readonly float Base_Same_Side_Check_Min_Angle = 5f;

	// 수비 커버플레이가 불필요한 경우..
	public static readonly float Base_Self_Cover_Check_Margin = 0.5f;

	public static readonly float Toss_Fly_Time_Min = 0.3f;
	/// <summary>
	/// The toss flight time range is 0.3 to 0.8 s. Keep the min at or below the max.
	/// </summary>
	public static readonly float Toss_Fly_Time_Max = 0.8f;
	public static readonly float Move_Target_Toss_Dist_Max = 10f;

	// Catch and throw timings used where a throw's arrival is estimated.
	public static readonly float Default_Throw_Action_Time = 0.34f;	// same as a normal throw action
	public static readonly float Base_Catch_Start_Delay = 0.1f;
	public static readonly float Base_Catch_Delay_Motion = 0.5f;
	public static readonly float Catch_Pre_Motion_Time = 0.2f;

	// A bounce off the fence loses height: the elevation is divided by these.
	public static readonly float Fence_Reflect_Angle_Correction = 2f;
	public static readonly float Fence_Reflect_Angle_Correction_By_Batter = 1.5f;
	public static readonly float Fence_Reflect_Angle_Correction_By_Pitcher = 1f;

	// Motion ID of the infielder's front fast toss.
	public static readonly int GP_INFIELD_POSE_FASTTOSS_FRONT = 610;
}
