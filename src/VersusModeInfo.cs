/*
 * Describes a versus match to the shared game-mode layer. It reports Versus as the game mode,
 * picks a localized mode label from modeType, and formats each side's value through a string id.
 * MakeModeInfo fills these values from the VersusManager's current mode and from both teams'
 * current ranking points.
 */
using Manage;
using Versus;

public class VersusModeInfo : Match.GameModeInfo
{
    public Versus.eModeType modeType;

    public VersusModeInfo()
    {
    }

    public override Match.GameMode GetGameMode()
    {
        return Match.GameMode.Versus;
    }

    public override string GetModeString()
    {
        string res = string.Empty;

        // Action and Simulation share one label. Friendly has its own label, and every other mode
        // falls to the default label.
        switch (modeType)
        {
            case Versus.eModeType.Action:
            case Versus.eModeType.Simulation: res = Manage.Utility.GetString(910075); break;
            case Versus.eModeType.Friendly: res = Manage.Utility.GetString(910076); break;

            default: res = Manage.Utility.GetString(910053); break;
        }

        return res;
    }

    public override string GetValueString(bool isAway)
    {
        // awayValue and homeValue come from the base class. MakeModeInfo sets them to each team's
        // ranking points.
        return Manage.Utility.GetStringFormat(910090, (isAway) ? this.awayValue : homeValue);
    }

    public static VersusModeInfo MakeModeInfo(VersusManager versusMgr)
    {
        // Versus 의 경우, 우리가 설정한 감독님의 정보를 사용하지 않고 서버에서 제공하는 유저 정보를 사용
        VersusModeInfo modeInfo = new VersusModeInfo();
        // Needs matchDataMgr and both teams' userInfo to be loaded; a null anywhere in this chain
        // throws.
        modeInfo.modeType = versusMgr.curModeType;
        modeInfo.awayValue = versusMgr.matchDataMgr.teamMgr.awayTeam.userInfo.nowRankingPoint;
        modeInfo.homeValue = versusMgr.matchDataMgr.teamMgr.homeTeam.userInfo.nowRankingPoint;

        return modeInfo;
    }
}
