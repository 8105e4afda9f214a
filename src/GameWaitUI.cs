/*
 * Shows a turn-wait message in network games. On entering Wait it builds a formatted string and
 * shows it through MessageUI, and leaving Wait closes that message with MessageUI.Break.
 */
using Manage;

public class GameWaitUI : UIBase, Match.IGameStateUI {

    private Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }


    private Match.GameScore gameScore {
        get { return gameMgr.gameInfo.gameScore; }
    }

    private Match.Team offenceTeam {
        get { return gameMgr.attackTeam; }
    }

    private Match.Team defenceTeam {
        get { return gameMgr.defenseTeam; }
    }

    public void Apply() {
        bool bAttack = false;

        // When the player's team attacks, the named team is the defense team. Otherwise it is the
        // attacking team.
        Match.Team nextDefence = defenceTeam;

        if (offenceTeam.isMyTeam) {
            bAttack = true;
        }
        else {
            bAttack = false;

            nextDefence = offenceTeam;
        }


        // The format receives the team name, the inning number, one of two strings picked by Top
        // or not, and one of two picked by bAttack.
        string desc1 = Utility.GetStringFormat(
            910330,
            nextDefence.teamInfo.teamName, 
            gameScore.inning, 
            Utility.GetString(gameScore.inningType == Match.InningType.Top ? 910020 : 910021),
            Utility.GetString(bAttack ? 910072 : 910073)
        );

        // The message is passed float.MaxValue, and it is closed by MessageUI.Break in OnExit.
        MessageUI.Active(desc1, float.MaxValue, true, false, null, false);
    }

    public void OnEnter(Match.StateType state) {
        SetActive(state);
        if (!isActive) { return; }
        Apply();
    }

    public void OnUpdate(Match.StateType state) {
    }

    public void OnExit(Match.StateType state) {
        // Only leaving Wait closes the message, which matches the only state that opened it.
        if (state == Match.StateType.Wait) {
            MessageUI.Break();
        }
    }

    public void SetActive(Match.StateType state) {
        bool bActive = false;
        if (state == Match.StateType.Wait) {
            // In offline games the panel stays hidden even during Wait, so no message is shown.
            bActive = gameMgr.isNetworkGame;
        }
        SetActive(bActive);
    }

}
