using UnityEngine;

/// <summary>
/// These are compile-time constants, and C# copies their values into each caller. Changing one
/// means rebuilding every assembly that reads it. All are float, including counts, so comparing
/// them with ints uses implicit conversion.
/// </summary>
public class AttackerConst_No_TBL
{
    public const float g_fBaseReachMotionCheckDist = 7f;
    public const float g_fLeadDefaultDist = 3f;     //주자가 리드하려고 하는 목표지점
    public const float g_fLeadReturnSlidingDist = 4f; //주자가 베이스로 복귀하기 위해 슬라이딩할 수 있는 시점
    public const float g_fLeadReturnSlidingDist2 = 5f; //주자가 베이스로 복귀하기 위해 슬라이딩할 수 있는 시점 2
    public const float g_finish_safeDist = 1.5f; //루상에 주자가 서있을 때 수비선수가 태그한 기준으로 움직여서 도달했을 때 safeaction으로 넘어갈 목표 지점의 기준 1
    public const float g_overrun_return1Dist = 1.7f; //오우버런할 때 오른손잡이용 모션으로 넘어갈 기준점
    public const float g_overrun_return2Dist = 4f; //오우버런할 때 스탠스 반대 손잡이용 모션으로 넘어갈 기준점
    public const float g_sld_head_firstDist = 5f;
    public const float g_sld_bent_legDist = 3.5f;
    public const float g_sld_base_touchHBDist = 5f;
    public const float g_sld_bent_legHB_3BDist = 3.5f;
    public const float g_sld_bent_legHB_1BDist = 3.5f;
    public const float g_sld_head_firstHBDist = 5f;
    public const float g_lead_slidingDist = 3.5f;
    public const float g_lead_crabjumpDist = 0.3f;
    public const float g_lead_standDist = 5f;
    public const float g_lead_stand_TagUpDist = 0.75f;
    public const float g_move_stopDist = 1.8f;

    public const float g_breakRunDist = 0.2f;
    public const float g_baseIn_normalDist = 5.5f;
    public const float g_fullRun_HBDist = 0.1f;
    public const float g_finish_safe_normalDist = 0.1f;

    public const float g_fBaseReachMotionSlidingCheck = 20f;
    public const float g_fMustOverrunpathRunHitLR = 40f;

    //주자 관련 진루값
    public const float g_LeadReturnCrabTime = 1.3f;
    public const float g_homebaseEnoughReachTime = 8f;
    public const float g_AIOverrunCheckFadeTime = 5f;

    //수비조건에서 끝나는 시간//너무 짧으면 곤색에서 카메라가 날아가버림//슬라이딩/잡기 조건
    public const float g_CompeteTime = 0.3f;

    // 타자여도 주자일때 위치 조정 interval
    public const float g_LeadAddBackTime = 1f;

    //찍기 Check관련
    public const float g_runSlowmovePosRotTime = 0.8f;
    public const float g_walkTo1BRotTime = 0.6f;

    //Overrun 살짝만 움직여도 체크 시도 항목 개수
    public const float g_OverrunDistCheckSectionCount = 20f;

    //스틸 시작하고 멈추는 시간 체크
    public const float g_HoldStealDelay = 0.5f;

    public const float g_CompeteCameraMinDistance = 6f;
}
