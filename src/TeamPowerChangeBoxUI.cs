/*
 * Shows a box that reports a change in team power points. Open activates the window through MainUI
 * and passes the roster and the old and new points to Apply. Apply fills the team info, tweens the
 * number, plays a level up or down clip with the increase sound, and shows a rank-up effect when
 * the grade changes. Update closes the box when the expire timer runs out, but only while
 * isActiveAni is set. OnClose refuses to hide the box while isActiveAni is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Unit;
using DG.Tweening;
using System.Linq;

public class TeamPowerChangeBoxUI : UIBase
{
    [SerializeField]
    UILabel label_Message;

    [SerializeField]
    TeamPowerUnitUI uiTeamPowerInfo;

    [SerializeField]
    GameObject go_TeamLevelAni;

    [SerializeField]
    UITweenNumber uiTweenNumber;

    [SerializeField]
    GameObject go_EffUp;
    bool isActiveAni = false;

    ExpireTimer timer = new ExpireTimer();

    public static TeamPowerChangeBoxUI Open(int roster, int prevPoint, int changePoint)
    {
        TeamPowerChangeBoxUI win = MainUI.ActiveUI<TeamPowerChangeBoxUI>(UI.TeamPowerChangeBoxUI, new UIResc("TeamPowerChangeBoxUI"), true);
        if (win != null)
        {
            win.Apply(roster, prevPoint, changePoint);
        }

        return win;
    }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(this.label_Message, LocalizeKey.Key925019);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }

    void Update()
    {
        if(this.isActiveAni == false)
            return;

        if(this.timer.isExpire)
        {
            this.SetAniExpireTime(false);
            this.OnClose();
        }
    }

    void Apply(int roster, int prevPoint, int changePoint)
    {
        if(this.uiTeamPowerInfo != null)
            this.uiTeamPowerInfo.SetTeamPowerInfo(roster, true);

        bool isLevelUpdate = false;
        // Equal points count as a drop, so the level_down clip plays.
        if(prevPoint < changePoint)
            isLevelUpdate = true;

        if (this.uiTweenNumber != null)
            this.uiTweenNumber.Set(prevPoint, changePoint, false);

        Animation ani = this.go_TeamLevelAni.GetComponent<Animation>();
        if(ani != null)
        {
            if(isLevelUpdate)
                ani.Play("level_up");
            else
                ani.Play("level_down");

            StartCoroutine(this.PlaySound_Increase());
        }                

        PowerRankingGrade prevGrade = ManagePowerRankingTBL.GetGrade(PowerRankingType.All, prevPoint);
        PowerRankingGrade nextGrade = ManagePowerRankingTBL.GetGrade(PowerRankingType.All, changePoint);
        // The effect and the rank-up sound depend on the new grade comparing lower than the old
        // one. An unchanged grade hides the effect.
        UIUtil.SetActive(this.go_EffUp, prevGrade > nextGrade);

        if(prevGrade > nextGrade)
            AppSound.PlayUISound(UIEffectSound.TeamPower_RankUp);
    }

    IEnumerator PlaySound_Increase()
    {
        AppSound.PlayUISound(UIEffectSound.TeamPower_Increase);

        // The increase sound stops after the tween's playTime, so it lasts as long as the number
        // counts.
        yield return new WaitForSeconds(uiTweenNumber.playTime);

        AppSound.StopUISound(UIEffectSound.TeamPower_Increase);
    }

    void SetAniExpireTime(bool isActive, float time = 0)
    {
        this.timer.Active(time);;
        this.isActiveAni = isActive;
    }

    public void OnClose()
    {
        if(this.isActiveAni)
            return;

        SetActive(false);
    }
}
