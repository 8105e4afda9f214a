/*
 * Fills a match-result panel with the point change, the current points and a grade emblem, for
 * either a versus match or a turn-based versus match. Each Apply overload first shows all four
 * widgets, then looks up a grade row from the current points. If no row is found it hides
 * everything and stops. Otherwise it writes both labels and passes the row's two icon names to
 * SetSpriteGrade.
 */
#region

using UnityEngine;

#endregion

public class MatchResultVsGradeUI : UIBase
{
    [SerializeField] private UILabel label_addPoint;

    [SerializeField] private UILabel label_nowPoint;

    [SerializeField] private UISprite sprite_grade;

    [SerializeField] private UISprite sprite_grade_s;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(VersusInfo vsInfo, bool isWin)
    {
        SetActiveUIs(true);

        // The row is chosen by mode and current season points; a null row means no grade applies,
        // so the panel stays hidden.
        var data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.rateInfo.currSeasonCurrPoint);
        if (data == null)
        {
            SetActiveUIs(false);
            return;
        }

        // The balance type picks the change text: demotion or challenger show fixed text IDs
        // coloured by win or loss. Any other nonzero value leaves the label's previous text.
        var serial = vsInfo.GetBalance(false);
        if (serial == Versus.eBalanceType.Demotion)
        {
            label_addPoint.fontSize = 20;
            UIUtil.SetLabel(label_addPoint, isWin ? 912068 : 912069, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
        }
        else if (serial == Versus.eBalanceType.Challenger)
        {
            label_addPoint.fontSize = 20;
            UIUtil.SetLabel(label_addPoint, isWin ? 912066 : 912067, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
        }
        else if ((int)serial == 0)
        {
            // For example, current 1520 and previous 1500 give "+20"; 1480 gives "-20"; equal
            // points give "+0".
            var val = vsInfo.rateInfo.currSeasonCurrPoint - vsInfo.rateInfo.currSeasonPrevPoint;
            UIUtil.SetLabel(label_addPoint, 0 > val ? val.ToString() : "+" + val, CustomColor.Color_01);
        }

        // This label shows nowRankPoint, not the season points used for the grade lookup.
        SetLabelCurrPoint(vsInfo.nowRankPoint);

        SetGrade(data);
    }

    public void Apply(TurnVersusManager turnVsMgr)
    {
        SetActiveUIs(true);

        var data = TurnVersusActivePointGradeTBL.GetDataByPoint(turnVsMgr.gradePoint);
        if (data == null)
        {
            SetActiveUIs(false);
            return;
        }

        SetLabelAddPoint(turnVsMgr.matchActivePoint);

        SetLabelCurrPoint(turnVsMgr.gradePoint);

        SetGrade(data);
    }

    private void SetLabelAddPoint(int addPoint)
    {
        // Negative values keep their own minus sign; zero and positive values get a leading "+".
        UIUtil.SetLabel(label_addPoint, 0 > addPoint ? addPoint.ToString() : "+" + addPoint, CustomColor.Color_01);
    }

    private void SetLabelCurrPoint(int currPoint)
    {
        UIUtil.SetLabel(label_nowPoint, currPoint.ToString(), null);
    }

    private void SetGrade(VersusUserGroupPointData data)
    {
        SetSpriteGrade(data.classIcon, data.classMark_S);
    }

    private void SetGrade(TurnVersusActivePointGrade data)
    {
        SetSpriteGrade(data.MainGradeIcon, data.SubGradeIcon);
    }

    /// <summary>
    /// グレードのスプライトを設定します。
    /// </summary>
    private void SetSpriteGrade(string stringID, string stringID_S)
    {
        // If the emblem cannot be set, only the main sprite is hidden; the sub sprite is still
        // set.
        if (!AppAtlas.Utility.SetGradeEmblemAtlas(
                sprite_grade,
                stringID,
                UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_grade, false);
        }

        UIUtil.SetSprite(sprite_grade_s, stringID_S, false);
    }

    /// <summary>
    /// Toggles all four widgets together.
    /// </summary>
    private void SetActiveUIs(bool isActive)
    {
        UIUtil.SetActive(label_nowPoint, isActive);
        UIUtil.SetActive(label_addPoint, isActive);
        UIUtil.SetActive(sprite_grade, isActive);
        UIUtil.SetActive(sprite_grade_s, isActive);
    }
}
