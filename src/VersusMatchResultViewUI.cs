/*
 * Fills the match result page with the boards, pitcher records and versus grade for the current
 * match, and keeps the other team's name for a friend request. Apply resets the stored name, feeds
 * each valid group from the versus manager's match data, and always reports success. The grade
 * area shows either the point grade or the efficiency grade, chosen by the versus balance. The
 * click handlers play a sound and then pass each action to callbacks set by the result scene.
 */
using System;
using Match;
using UnityEngine;

public class VersusMatchResultViewUI : MatchResultGroupUI
{
    [SerializeField]
    private Unit.StringUIs stringUIs;

    // test code
    public bool testing = false;
    public int oldValue = 3650;
    public int newValue = 4300;
    // end


    public System.Action<string> onClickFriend { get; set; }
    public dgOnUIEvent onClickGameRecord { get; set; }
    public dgOnUIEvent onClickNext { get; set; }

    /// <summary>
    /// Cleared by Reset at the start of every Apply and refilled at its end, so a click always
    /// sends the name from the latest match shown.
    /// </summary>
    private string friendName = string.Empty;

    public VersusMatchResultViewUI()
        : base()
    { }

    public override void Init()
    {
        base.Init();
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 912057);
        Unit.StringUIs.SetLabel(stringUIs, 1, 910902);
        Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
    }

    public bool Apply(VersusManager versusMgr)
    {
        Reset();

        Match.TeamInfo awayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeam = versusMgr.matchDataMgr.teamMgr.homeTeam;

        Match.GameResult result = versusMgr.matchDataMgr.gameResult;

        VersusInfo versusInfo = versusMgr.vsCurrent;
        // Each group is filled only when isValid is true; groups that fail the check keep their
        // previous content.
        if (groupResultBoard.isValid)
        {
            groupResultBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore);
        }
        if (groupScoreBoard.isValid)
        {
            groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore);
        }

        // 투수 기록 설정 유효 여부
        if (groupPitcherRec.isValid)
        {
            groupPitcherRec.uiObject.Apply(result, homeTeam.isUserTeam);
        }

        // 대전 등급 설정
        if (groupVersusGrade.isValid)
        {
            // This general grade group is always hidden here; the point and efficiency grade
            // groups take its place.
            UIUtil.SetActive(groupVersusGrade.uiObject, false);
        }

        // A balance of zero selects the point grade; any other value selects the efficiency grade.
        if (versusInfo.GetBalance() == 0)
        {
            SetActiveGradeUI(true);
            if (groupVersusPointGrade.isVaild)
                groupVersusPointGrade.uiObject.Apply(versusInfo);
        }
        else
        {
            SetActiveGradeUI(false);
            if (groupVersusEffGrade.isVaild)
                groupVersusEffGrade.uiObject.Apply(versusInfo);
        }

        // friend name
        // -> for send to friend (R, R_FRIEND_REQUEST)
        SetFriend(!homeTeam.isUserTeam ? homeTeam.teamName : awayTeam.teamName);
        // Never fails, so the scene never skips the result page because of this method.
        return true;
    }

    public void Reset()
    {
        friendName = string.Empty;
    }

    private void SetFriend(string name)
    {
        friendName = name;
    }
    
    private void SetActiveGradeUI(bool isPointGrade)
    {
        // The two grade groups are toggled in opposite directions, so exactly one of them is
        // visible.
        UIUtil.SetActive(groupVersusPointGrade.uiObject, isPointGrade);
        UIUtil.SetActive(groupVersusEffGrade.uiObject, !isPointGrade);
    }
    
    // events
    public void OnClickFriend()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickFriend != null)
        {
            onClickFriend(friendName);
        }
    }

    public void OnClickGameRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickGameRecord != null)
        {
            onClickGameRecord();
        }
    }

    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The grade effect is closed before control passes to the scene, which may change the page
        // or leave the scene.
        EffectVersusGrade.Close();
        if (onClickNext != null)
        {
            if (testing)
                TestingCode();

            onClickNext();
        }
    }

    private void TestingCode()
    {
        VersusInfo vs = Singleton<VersusManager>.Inst.vsCurrent;
        vs.rateInfo.currSeasonCurrPoint = oldValue;
        vs.rateInfo.currSeasonCurrPoint = newValue;
    }
}
