using UnityEngine;
using AnimationOrTween;

/// <summary>
/// 홈런 더비 점화 게이지 UI
/// </summary>
public class GameHRModeBurningUI : UIBase, Match.IGameStateUI
{
    #region Variable

    // 게임 매니저
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    // 데이터 매니저
    private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    // 홈런 더비 정보
    private Match.HRModeInfo hrInfo { get { return dataMgr.hrDerby.hrInfo; } }

    // 게이지
    [SerializeField]
    private UIProgressBar progress_Gauge = null;

    // 효과 게이지
    [SerializeField]
    private UIProgressBar progress_EffGauge = null;

    // 예비 게이지
    [SerializeField]
    private UIProgressBar progress_PreGauge = null;

    // 점화 설명 그룹
    [SerializeField]
    private GameObject group_desc = null;

    // 점화 애니메이션
    [SerializeField]
    private Animation animation_Effect = null;

    // 점화 타이틀
    [SerializeField]
    private UILabel label_Title = null;

    // 점화 효과 설명
    [SerializeField]
    private UILabel label_Desc_0 = null;

    // 점화 필요 파워 설명
    [SerializeField]
    private UILabel label_Desc_1 = null;

    // 애니메이션 재생여부
    private bool isPlaying = false;

    // 1점당 픽셀수
    private const float pixValue = 0.97f;
    #endregion

    #region Methode

    #region Unity Methode

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 애니메이션 제어
        if (animation_Effect != null)
        {
            EffectAniCheck effAni = animation_Effect.GetComponent<EffectAniCheck>();

            if (effAni != null)
            {
                // Clearing first keeps a repeated Init from registering EndAnimation twice on the
                // same effect.
                effAni.onEvent.Clear();
                effAni.AddEvent(this, "EndAnimation");
            }
        }

        // 인터페이스 델리게이트 
        gameMgr.gameInterface.AddDelegate("OnGameHRModeBurning", OnBurningStart);

        // Starts with the description hidden and the title in its idle color until a burning event
        // arrives.
        SetBurning(false);

        ApplyStrings();
    }

    /// <summary>
    /// 소멸
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        // 애니메이션 제어
        if (animation_Effect != null)
        {
            EffectAniCheck effAni = animation_Effect.GetComponent<EffectAniCheck>();

            if (effAni != null)
            {
                effAni.onEvent.Clear();
            }
        }
    }

    #endregion

    /// <summary>
    /// 적용
    /// </summary>
    public void Apply()
    {
        RefreshProgressBar();
    }

    /// <summary>
    /// 프로그래스바 갱신
    /// </summary>
    private void RefreshProgressBar()
    {
        // The main gauge gets deltaBurning and the effect gauge gets it scaled by pixValue, so 0.5
        // shows as 0.485. The pre-gauge shows currBurning only while not burning and drops to 0
        // while burning.
        SetProgressBar(hrInfo == null ? 0f : hrInfo.deltaBurning, hrInfo.isBurning);

        // 점화중일 때
        if (hrInfo.isBurning == true)
        {
            // Each refresh during burning hides the description and resets the title color. Only
            // OnBurningStart can pass true to SetBurning.
            SetBurning(false);
        }
    }

    /// <summary>
    /// 프로그래스바 설정
    /// </summary>
    /// <param name="value">게이지</param>
    /// <param name="isBurning">점화여부</param>
    private void SetProgressBar(float value, bool isBurning)
    {
        // 게이지
        if (progress_Gauge != null)
            UIUtil.SetProgressBar(progress_Gauge, value, true);

        // 효과 게이지
        if (progress_EffGauge != null)
            UIUtil.SetProgressBar(progress_EffGauge, (value * pixValue), true);

        // 예비 게이지
        if (progress_PreGauge != null)
            UIUtil.SetProgressBar(progress_PreGauge, (isBurning == false) ? hrInfo.currBurning : 0f, true);
    }

    /// <summary>
    /// 예비 게이지 연출 종료
    /// </summary>
    public void OnFinishPreGauge()
    {
        if (progress_PreGauge != null)
        {
            // When the pre-gauge effect ends, the main gauge jumps to the pre-gauge value. Nothing
            // changes unless both bars are assigned.
            if (progress_Gauge != null)
                UIUtil.SetProgressBar(progress_Gauge, progress_PreGauge.value, true);
        }
    }

    /// <summary>
    /// 점화 연출
    /// </summary>
    /// <param name="bBurning">점화연출 활성화여부</param>
    private void SetBurning(bool bBurning)
    {
        // 점화 연출
        if (animation_Effect != null)
        {
            // isPlaying stops a second burning event from restarting the clip midway. EndAnimation
            // clears it again.
            if (bBurning == true && isPlaying == false)
            {
                // 재실행
                animation_Effect.Play("Burning");
                isPlaying = true;
            }

            if (bBurning == false)
            {
                // Auto play stays off until EndAnimation returns the effect to Idle and turns it
                // back on.
                animation_Effect.playAutomatically = false;
            }
        }
        // 설명
        if (group_desc != null)
        {
            UIUtil.SetActive(group_desc, bBurning);
        }
        // 제목
        if (label_Title != null)
        {
            UIUtil.SetColor(label_Title, (bBurning == false) ? CustomColor.Color_07 : CustomColor.Color_13);
        }
    }

    /// <summary>
    /// 점화 연출이 시작됨
    /// </summary>
    /// <param name="args"></param>
    private void OnBurningStart(object[] args)
    {
        // This runs through the game interface under "OnGameHRModeBurning". The args are ignored,
        // and the current isBurning flag decides.
        SetBurning(hrInfo.isBurning);
    }

    /// <summary>
    /// 문자열 설정
    /// </summary>
    private void ApplyStrings()
    {
        // 타이틀
        if (label_Title != null)
        {
            UIUtil.SetLabel(label_Title, 910095);
        }

        // 점화 상태 표시
        if (label_Desc_0 != null)
        {
            // The table value is truncated to a whole number before it is formatted into the
            // string.
            int resultValue = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningEffect);
            UIUtil.SetLabel(label_Desc_0, Manage.Utility.GetStringFormat(910096, resultValue));
        }

        // 필요 파워
        if (label_Desc_1 != null)
        {
            int resultValue = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningPower);

            UIUtil.SetLabel(label_Desc_1, Manage.Utility.GetStringFormat(910097, resultValue));
        }
    }

    /// <summary>
    /// 애니매이션이 종료됨
    /// </summary>
    public void EndAnimation()
    {
        // Init registers this method by its name string, so renaming it breaks the end-of-clip
        // callback.
        if (animation_Effect != null)
        {
            // 애니메이션 연결 종료
            animation_Effect.Play("Idle");
            animation_Effect.playAutomatically = true;
        }

        // 현재 애니메이션 상태
        isPlaying = false;
    }
    #endregion // Methode

    #region Interface

    /// <summary>
    /// State 진입시
    /// </summary>
    /// <param name="state"></param>
    public void OnEnter(Match.StateType state)
    {
        // SetActive runs first so the isActive check below reflects this state.
        SetActive(state);

        if (isActive == false)
            return;

        Apply();
    }

    /// <summary>
    /// State 갱신시
    /// </summary>
    /// <param name="state"></param>
    public void OnUpdate(Match.StateType state)
    {
        if (isActive == false)
            return;

        RefreshProgressBar();
    }

    /// <summary>
    /// State 벗어날때
    /// </summary>
    /// <param name="state"></param>
    public void OnExit(Match.StateType state)
    {

    }

    /// <summary>
    /// 활성화 설정
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state)
    {
        // Any state not listed, MatchInfo included, leaves the gauge hidden.
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
                { bActive = true; }
                break;
            case Match.StateType.Hit:
                {
                    // During Hit the gauge hides only when the result is a home run.
                    if (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
                        bActive = false;
                    else
                        bActive = true;
                }
                break;
            case Match.StateType.MatchInfo:
                {
                    bActive = false;
                }
                break;
        }

        base.SetActive(bActive);
    }
    #endregion // Interface
}
