using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effect 매니저는 서로 관련이 깊기 때문에 순서에는 신경을 써야한다. 
/// List에 어떤순서대로 플레이 할지 List에 추가해주면 Effect들의 실행속도에 Delay 되도 
/// List에 추가한 순서에 따라 실행이 되고
/// 그 List들에 있는 Effect가 완료가 되었을때 문제없이 내려오는지 확인해야한다.
/// </summary>

public class MatchRelayEffectManagerUI : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// Seconds a group may run after it was started from OnComplete; past this, group 1 is played
    /// again and the turn end is signalled.
    /// </summary>
    const float limitedTime = 4f;
    Match.GameManager gameMgr          { get { return Match.Instance.gameMgr; } }
    RelayMatchSimulator relaySimulator { get { return Match.Instance.relaySimulator; } }
    SimulationResult simulatorResult   { get; set; }

    //EffectUi는 Dictionay로 관리하여 키 과 값을 통해 바로 찾아와서 실행하게 한다.
    Dictionary<RelayEffectType, RelayEffect> dicEffectUI { get; set; }

    //동일한 Delay라도 먼저 실행되어야하는 순서가 있기때문에 재생목록을 따로 추가한다.
    List<RelayEffect> lstEffect { get; set; }

    //lstEffect의 현재 시점의 재생 Index
    int playingIndex { get; set; }

    //EffectList로 EffectUI를 재생을 시작하였는가?
    bool isValid { get; set; }
    

    //Timer 공통으로 사용하는 Class
    CustomTimer timer = new CustomTimer();

    public override void Init()
    {
        isValid = false;


        if (dicEffectUI == null) dicEffectUI = new Dictionary<RelayEffectType, RelayEffect>();
        if (lstEffect == null) lstEffect = new List<RelayEffect>();
    }

    //Dictionary에 Effect를 연결해준다.
    public void Add(RelayEffectType type, RelayEffect effect)
    {
        //Debug Code
        if (dicEffectUI == null)
        {
            Debug.LogError("init을 실행하지 않았습니다");
            return;
        }

        if (IsInDictionary(type))
        {
            Debug.LogErrorFormat("{0} 가 존재하고, 해당 {1} 에서 중복됩니다", type.ToString(), effect.ToString());
            return;
        }

        // Wire the callback before storing, so every registered effect reports its finished
        // playIndex back to OnComplete.
        effect.onComplete = this.OnComplete;
        //중복되지않았기 떄문에 연결해준다.
        dicEffectUI.Add(type, effect);
    }

    bool IsInDictionary(RelayEffectType type)
    {
        RelayEffect temp = null;
        return dicEffectUI.TryGetValue(type, out temp);
    }

    //lstEffect에 재생목록을 저장.
    public void Apply()
    {
        if (relaySimulator == null) return;

        simulatorResult = relaySimulator.simulationResult;
        playingIndex = 0;
        
        SetList();
    }

    //SituationPriorityTBL에서 결과에 나온 SituationEffect를 확인 SituationEffect의 Index를 재생리스트에 추가한다.
    //결과에 해당하는 데이터가 없다면 바로 TurnEnd 처리를 한다.
    void SetList()
    {
        // With no priority row for this result, the turn ends at once and lstEffect keeps whatever
        // it held before.
        SituationPriorityData situationPiority = jp.melbemex.sptable.SituationPriorityTBL.GetData(simulatorResult);
        if (situationPiority == null)
        {
            Match.RelayPlayModule.OnEffectCompleteTurnEnd();
            return;
        }

        ResetList();
        // Position i in sequence is cast to RelayEffectType, so the table columns must follow the
        // enum order. The value is the group number, and effects sharing a number play together.
        for (int i = 0; i < situationPiority.sequence.Length; i++)
        {
            //-1 은 재생하지 않는 Effect
            if (situationPiority.sequence[i] == -1)
                continue;

            RelayEffect temp;

            // Types with no registered effect are skipped silently, so their group can end up
            // empty.
            if (dicEffectUI.TryGetValue((RelayEffectType)i, out temp))
            {
                temp.playIndex = situationPiority.sequence[i];
                lstEffect.Add(temp);
            }
        }

        // The turn's effects play at its end: group 0 holds none, so its completion starts group 1.
        if (gameMgr.GetGameState() == Match.StateType.TurnEnd)
            OnComplete(playingIndex);
    }

    public void ResetList()
    {
        lstEffect.Clear();
    }

    //lstEffect를 확인하여 해당재생 Index와 Index가 같은 EffectUI를 찾아서 재생시킨다.
    void PlayEffect()
    {
        //Play List의 재생 Index와 Index가 같은 EffectUI 을 재생
        foreach (var item in lstEffect)
        {
            if (item.playIndex == playingIndex)
            {
                item.OnPlay();
            }
        }
    }

    //lstEffect 가 완료되었는지 판별
    bool CheckEffect()
    {
        // An empty play list counts as finished.
        if (lstEffect.Count <= 0)
        {
            return true;
        }

        foreach (var item in lstEffect)
        {
            if (item.playIndex == playingIndex)
            {
                if (!item.isComplete)
                {
                    return false;
                }
            }
        }
        return true;
    }

    //lstEffect에 저장된 프리팹과 playingIndex 가 같은것이 있는지 확인하는 로직
    bool IsInPlayingIndex()
    {
        foreach (var item in lstEffect)
        {
            if (item.playIndex == playingIndex)
            {
                return true;
            }
        }
        return false;
    }

    //EffectUI가 완료될때 
    void OnComplete(int index)
    {
        //해당 재생 Index의 EffectUI가 모두 완료되었다면
        if (!IsPlayingIndex(index))
        {
            // Reached only when no effect of the finished group is still incomplete. Groups must
            // be numbered without gaps: after group 2, a missing group 3 ends the turn even if
            // group 4 exists.
            playingIndex += 1;                  //재생 Index 증가

            //재생리스트에 증가한 재생 Index가 있다면
            //해당 EffectUI를 출력하고 Timer를 켜준다.
            if (IsInPlayingIndex())
            {
                PlayEffect();                       //증가한 재생 Index와 동일한 EffectUI의 출력
                timer.Active = true;
            }
            else
            {
                //재생할 EffectUI가 없기 때문에 TurnEnd 처리
                timer.Active = false;
                Match.RelayPlayModule.OnEffectCompleteTurnEnd();
            }
        }
    }

    //재생리스트에 OnComplete의 인자로 받은 재생index와 같고 아직 완료되지 않은 EffectUI가 있는지 확인
    bool IsPlayingIndex(int index)
    {
        foreach (var item in lstEffect)
        {
            if (item.playIndex == index)
            {
                if (!item.isComplete)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive)
        {
            Apply();
        }
    }

    public void OnUpdate(Match.StateType state)
    {

        //timer는 Update로 초를 계산하여 limitTime을 넘어가면
        //Effect를 재생시켜 주는 방식
        if(timer.Active)
        {
            timer.AddDeltaTime();
            if(timer.Time > limitedTime)    //제한된 시간을 초과하면
            {
                timer.Active = false;       //Timer 정지
                // Play goes back to group 1, and the turn end is signalled in the same frame
                // without waiting for completion.
                playingIndex = 1;           //재생 index 설정
                PlayEffect();                               //Index와 동일한 EffectUI 재생

                Match.RelayPlayModule.OnEffectCompleteTurnEnd();
            }
        }


        if (isValid)               //재생 목록에 있는 EffectUI가 3개라고 가정하고 2개 재생이 완료되었을때
        {
            // Only effects in the current group receive per-frame updates.
            foreach (var item in lstEffect)
            {
                if (item.playIndex == playingIndex)
                {
                    item.OnUpdate();
                }
            }
        }

    }

    public void OnExit(Match.StateType state)
    {
        // isValid is cleared only when leaving TurnEnd, so updates keep running through the states
        // in between.
        if (state == Match.StateType.TurnEnd)
        {
            isValid = false;
        }
    }

    public void SetActive(Match.StateType state)
    {
        bool isActive = false;

        // Only these two states show the overlay. Each entry restarts at group 1 and enables
        // per-frame updates.
        if (state == Match.StateType.PitchAndSteal || state == Match.StateType.TurnEnd)
        {
            isActive = true;
            playingIndex = 1;
            isValid = true;
        }
        SetActive(isActive);
    }
}
