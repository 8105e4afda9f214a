/*
 * Shows the All-Star screen: a title bar, the roster of one of two All-Star teams, and a team
 * selector. Init builds the title from a prefab, registers the three parts in slots numbered by
 * the UI enum, and hooks the selector's change-team event. It also hides the root and sets the tab
 * labels. Apply, called by the scene on Enter, shows the root and forces the user's team. It then
 * writes the description, refreshes the selector and plays the intro effect after 0.1 seconds. All
 * title and roster updates pass through ApplyTeam, which holds the shown team in selTeamID.
 */
using App;
using System;
using UnityEngine;

public class SeasonAllStarGameSceneUI : UIManager
{
    public enum UI
    {
        TopTitle,
        TeamRosterUI,
        TeamSelectUI,
        Max,
    };

    [SerializeField]
    GameObject goRoot = null;
    [SerializeField]
    MatchTopTitleUI uiTitle;

    [SerializeField]
    SeasonAllStarTeamRosterUI uiRoster;
    [SerializeField]
    SeasonAllStarTeamSelectUI uiSelect;

    [SerializeField]
    Unit.StringUIs stringUIs;


    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }
    int seasonLevel { get { return SeasonManager.Inst.seasonLevel; } }
    Season.AllStarFactory asFactory { get { return SeasonManager.Inst.asFactory; } }

    int aTeamID { get { return SeasonAllStarDefine.aTeamID; } }
    int bTeamID { get { return SeasonAllStarDefine.bTeamID; } }
    int selTeamID { get; set; }

    public Action onStartGame;


    // MonoBehaviour functions
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public override void Init()
    {
        // The slot table is sized to UI.Max before base.Init, so slots 0 to 2 exist when the Add
        // calls fill them.
        NewBases((int)UI.Max);

        base.Init();

        // The title UI is built at runtime under goRoot, replacing any serialized reference.
        uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot, new UIResc(AppDefine.PREFAB_PACK_NAME.ui_match_top));

        Add<UIBase>((int)UI.TopTitle, uiTitle.gameObject);
        Add<UIBase>((int)UI.TeamRosterUI, uiRoster.gameObject);
        Add<UIBase>((int)UI.TeamSelectUI, uiSelect.gameObject);

        if (uiSelect != null)
            uiSelect.onChangeTeam = OnChageTeam;

        // The root stays hidden until Apply.
        UIUtil.SetActive(goRoot, false);

        // Label indices follow the UI enum, so each tab label lines up with its part.
        Unit.StringUIs.SetLabel(stringUIs, (int)UI.TopTitle, "SeasonAllStarTeamRosterUI");
        Unit.StringUIs.SetLabel(stringUIs, (int)UI.TeamRosterUI, 911816);
        Unit.StringUIs.SetLabel(stringUIs, (int)UI.TeamSelectUI, 911817);
    }

    public override void Clear()
    {
        base.Clear();
    }


    // Function
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public void Apply(SeasonManager sMgr)
    {
        UIUtil.SetActive(goRoot, true);

        // Forced so the title and roster refresh even when selTeamID still holds the user's team
        // from an earlier visit.
        OnDefaultTeam();
        Unit.StringUIs.SetLabel(stringUIs, (int)UI.TopTitle, GetAllStarDesc());
        uiSelect.Apply();

        // Cancels any pending Invoke on this object, so calling Apply twice within 0.1 seconds
        // plays the intro only once.
        CancelInvoke();
        Invoke("OnPlayAllStarFX", 0.1f);
    }

    void OnPlayAllStarFX()
    {
        // OnShowAllStarTeam is handed to the effect as its callback, together with 2.3f.
        ImageFxUI.Active(new UIResc(AppResc.fxAllStarIntro), 2.3f, OnShowAllStarTeam);
    }

    void OnShowAllStarTeam()
    {
        UIUtil.SetActive(goRoot, true);
    }

    void ApplyTeam(int teamID, bool force = false)
    {
        // Without force, choosing the team already shown does nothing.
        if (selTeamID == teamID)
        {
            if (force == false)
            {
                return;
            }
        }

        selTeamID = teamID;

        uiTitle.ApplyMainTitle(Manage.Utility.GetString(911810));
        uiTitle.ApplySubTitle(GetTeamName(selTeamID), GetSeasonLevel());
        // Any ID other than aTeamID gets the B roster. GetTeamName picks its name the same way.
        uiRoster.Apply(selTeamID == aTeamID ? asFactory.aTeam : asFactory.bTeam, seasonMgr.matchDataMgr.teamMgr);
    }

    string GetTeamName(int teamID)
    {
        return Manage.Utility.GetString(teamID == aTeamID ? 911811 : 911812);
    }

    string GetSeasonLevel()
    {
        // Used when no difficulty data exists for the current season level.
        string level = Module1.kg<string>(338361597u);

        SeasonSettingDifficult data = Season.Utility.GetSeasonDifficultData(seasonLevel);
        if (data != null)
        {
            level = Manage.Utility.GetString(data.nameStringID);
        }

        return Manage.Utility.GetStringFormat(911813, level);
    }

    string GetAllStarDesc()
    {
        int allStarPlayer = 0;
        // Counts players with a positive uniqueID that differs from playerID. For example, pairs
        // (5,5), (9,3) and (0,2) give 1, so format 911814 is filled with "1". A count of 0 uses
        // string 911815.
        foreach (var p in asFactory.userTeam.players)
        {
            if (0 < p.uniqueID)
            {
                if (p.uniqueID != p.playerID)
                {
                    allStarPlayer++;
                }
            }
        }

        if (0 < allStarPlayer)
        {
            return Manage.Utility.GetStringFormat(911814, allStarPlayer.ToString());
        }

        return Manage.Utility.GetString(911815);
    }


    // Event
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public void OnDefaultTeam()
    {
        ApplyTeam(asFactory.userTeamID, true);
    }

    public void OnSelectedTeam(int teamID)
    {
        ApplyTeam(teamID);
    }

    public void OnChageTeam()
    {
        // Switches to B only when A is shown; any other selTeamID, even one that is neither ID,
        // switches to A.
        ApplyTeam(selTeamID == aTeamID ? bTeamID : aTeamID);
    }

    public void OnViewLineup()
    {
        // The lineup is looked up by selTeamID in the match data's team manager; if it is missing,
        // no sound plays and no box opens.
        var team = seasonMgr.matchDataMgr.teamMgr.GetTeam(selTeamID);
        if (team != null)
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            PreviewBoxUI.Open(team);
        }
    }

    public void OnStartGame()
    {
        // Set by the scene in Enter; if unset, the start button does nothing.
        if (onStartGame != null)
            onStartGame();
    }
}
