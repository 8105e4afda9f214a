using UnityEngine;

/// <summary>
/// 홈런 더비 종료 UI
/// </summary>
public class GameHRModeEndingUI : UIBase, Match.IGameStateUI
{
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// State 진입시
    /// </summary>
    /// <param name="state"></param>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive == false)
            return;
    }

    /// <summary>
    /// State 갱신시
    /// </summary>
    /// <param name="state"></param>
    public void OnUpdate(Match.StateType state)
    {
        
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
        // This UI is shown only in GameEnd, and every other state hides it.
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.GameEnd:
                bActive = true;
                break;
        }

        base.SetActive(bActive);
    }
}
