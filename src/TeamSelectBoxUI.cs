/*
 * A confirmation box for one team. Open activates the box through MainUI and, when an instance
 * comes back, stores the callback and team number and shows the team's logo and colour. OK and
 * close both report the team number through onOk, with true or false, and then hide the box; Shuts
 * takes the close path.
 */
using UnityEngine;
using System;

public class TeamSelectBoxUI : UIBase
{
    [SerializeField]
    UILabel[] label;

    [SerializeField]
    UISprite sprite_logo;

    [SerializeField]
    UISprite sprite_Teamcolor;

    /// <summary>
    /// Receives the team number and whether the user confirmed: true from OnOk, false from OnClose
    /// or Shuts.
    /// </summary>
    Action<int, bool> onOk;

    int teamNo = 0;

    public TeamSelectBoxUI()
    {
    }

    public static TeamSelectBoxUI Open(int teamNo, Action<int, bool> onOk)
    {
        TeamSelectBoxUI ui = MainUI.ActiveUI<TeamSelectBoxUI>(UI.TeamSelectBoxUI, new UIResc("UI/Help/TeamSelectBoxUI"));

        // Apply runs only when ActiveUI returned an instance; the result, possibly null, is still
        // returned to the caller.
        if (ui != null)
        {
            ui.Apply(teamNo, onOk);
        }

        return ui;
    }

    public override void Init()
    {
        base.Init();

        label[0].SetLabel(920009);
        label[1].SetLabel(900081);
        label[2].SetLabel(920042);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    void Apply(int teamNo, Action<int, bool> onOk)
    {
        this.onOk = onOk;
        this.teamNo = teamNo;

        // The team number is converted to a team ID for the table lookup; without data the logo
        // sprite is left unchanged.
        TeamListData data = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(teamNo)); 

        if (data != null)
        {
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), data.teamLogo_Temp01);
        }

        // The colour uses the team number cast to byte, not the looked-up team ID.
        sprite_Teamcolor.color = Manage.Utility.GetTeamSymbolColor((byte)teamNo);
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The callback fires before the box hides itself.
        onOk(teamNo, false);
        this.SetActive(false);
    }

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onOk(teamNo, true);
        this.SetActive(false);
    }
}
