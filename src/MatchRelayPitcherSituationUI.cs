using UnityEngine;
using Match;

/// <summary>
/// 릴레이 중계에서 현재 투수 정보를 표시하는 스크립트.
/// </summary>
public class MatchRelayPitcherSituationUI : UIBase, IGameStateUI
{
    [SerializeField]
    private MatchRelayPitcherSituationItem item_relayPitcher;


    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameSituation gameSituation { get { return gameMgr.gameSituation; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    Team awayTeam { get { return gameMgr.awayTeam; } }
    Team homeTeam { get { return gameMgr.homeTeam; } }

    Player curPitcher;


    public override void Init()
    {
        // The screen may come up mid-match, when the simulation takes over from another module:
        // it starts from the pitcher on the mound.
        SetPlayer();
        if (item_relayPitcher != null)
            item_relayPitcher.Init();
    }

    public override void SetActive(bool value)
    {
        // Skips the base call when the state is unchanged, so re-entering a visible state does not
        // activate the panel again.
        if (this.isActive == value)         // 값이 같으면 다음 실행 X
            return;

        base.SetActive(value);
    }

    public void Apply()
    {
        if (item_relayPitcher == null) return;

        UIUtil.SetActive(item_relayPitcher, true);

        // When SetPlayer has not stored a pitcher yet, the current defense pitcher is taken. The stored
        // pitcher is replaced when the defense pitcher differs by instance or by playerID.
        if (curPitcher == null)
            curPitcher = gameMgr.defenseTeam.pitcher;

        //수비팀 투수가 바뀌었다면 현재 투수를 갱신
        if (!ReferenceEquals(curPitcher.playerBase, gameMgr.defenseTeam.pitcher.playerBase)
            || curPitcher.playerBase.playerID != gameMgr.defenseTeam.pitcher.playerID)
            curPitcher = gameMgr.defenseTeam.pitcher;

        if (item_relayPitcher != null)
            item_relayPitcher.Apply(curPitcher);
    }

    public void SetPlayer()
    {
        curPitcher = gameMgr.defenseTeam.pitcher;
    }

    #region Interface
    public void OnEnter(StateType state)
    {
        SetActive(state);

        switch (state)
        {
            // The match's first pitcher; Apply follows the defense team's pitcher from then on.
            case StateType.MatchInfo:
                SetPlayer();
                break;

            case StateType.BatterAdmission:
                Apply();

                // In the first inning the entrance animation plays only while the pitcher has
                // faced no batter yet, which is only at the game's opening.
                if (gameInfo.inning == 1)
                {
                    // curPitcher is dereferenced here; Apply above has already filled it.
                    if (curPitcher.pitcherRec.GetRecord(PitcherRecord.Type.OpponentBat) == 0)
                    {
                        if (item_relayPitcher != null)
                            item_relayPitcher.PlayInAnimation();
                    }
                }
                break;

            case StateType.PitchAndSteal:
                Apply();

                if (item_relayPitcher != null)
                    item_relayPitcher.SetActiveSkill();
                break;

            case StateType.TurnEnd:
            case StateType.Score:
                Apply();
                break;

            // A substitution always replays the entrance animation for the refreshed pitcher.
            case StateType.ChangePlayer:
                Apply();

                if (item_relayPitcher != null)
                    item_relayPitcher.PlayInAnimation();
                break;

            // Hides the item itself; SetActive(state) has already turned the whole UI off for this
            // state.
            case StateType.ChangeInning:
                UIUtil.SetActive(item_relayPitcher, false);
                break;
        }
        
    }
    public void OnUpdate(StateType state)
    {
        
    }
    public void OnExit(StateType state)
    {
    }
    /// <summary>
    /// The panel is visible only in these states; every other state, ChangeInning included, hides
    /// it.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;

        switch (state)
        {
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PlayerStatusView:
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
            case StateType.ChangePlayer:
                isActive = true;
                break;

            default:
                break;
        }

        SetActive(isActive);
    }
    #endregion
}
