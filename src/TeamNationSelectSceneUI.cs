/*
 * Shows nations grouped by continent during team creation and records the one chosen. Init fills
 * the fixed labels, then Apply checks the current continent's toggle and builds its list. SetState
 * fetches that continent's nations, sorts them, rebuilds the pooled grid items and preselects the
 * first. OnSelectNation highlights the chosen item, stores its ID on the shared TeamCreateManager
 * singleton and shows its name. Continent toggles play a sound and call SetState, while back and
 * next hand control to callbacks the owner assigns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeamNationSelectSceneUI : UIBase
{
    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    UIToggle[] toggle;

    [SerializeField]
    GameObjectPool pool = null;

    [SerializeField]
    UIGrid Grid = null;

    [SerializeField]
    UIScrollView scroll;

    /// <summary>
    /// Continent currently listed; it starts at NA and each SetState call overwrites it, so Apply
    /// re-shows whichever continent was last chosen.
    /// </summary>
    TeamNationData.continent eContinent = TeamNationData.continent.NA;

    [SerializeField]
    UILabel label_select;

    /// <summary>
    /// Assigned by the owning scene; OnBack (also reached through Shuts) and OnNext call these to
    /// leave this screen.
    /// </summary>
    public Action onback;
    public Action onnext;

    public TeamNationSelectSceneUI()
    {
    }

    public override void Init()
    {
        // Label slots 0 to 4 get text looked up by numeric ID before base initialisation runs.
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 920030);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 920031);
        Unit.StringUIs.SetLabel(this.stringUIs, 2, 920032);
        Unit.StringUIs.SetLabel(this.stringUIs, 3, 920013);
        Unit.StringUIs.SetLabel(this.stringUIs, 4, 920026);
        base.Init();

        // Builds the nation list for the stored continent as soon as the panel is initialised.
        Apply();
    }

    public override bool Shuts()
    {
        OnBack();
        return true;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {

        // Toggles are indexed one below the continent's enum value, so continent value n maps to
        // toggle index n-1.
        if (toggle.Length >= (int)eContinent)
            toggle[(int)eContinent - 1].value = true;
        // Cleared here; SetState fills it again with the preselected nation's name when table data
        // is found.
        label_select.SetLabel(string.Empty);
        SetState(eContinent);
    }

    void SetState(TeamNationData.continent continent)
    {
        eContinent = continent;
        List<TeamNationData> list = TeamCreateNationTBL.GetTeamNationBycontinent(continent);

        // Sorting by the table's align comparison fixes both the grid order and which nation
        // becomes the default pick at list[0].
        list.Sort(TeamCreateNationTBL.CompareByAlign);

        // Existing grid children go back to the pool before new ones are added, so switching
        // continents does not stack entries.
        pool.Remove(Grid.gameObject);

        for (int i = 0; i < list.Count; i++)
        {
            GameObject gb = pool.AddChild(Grid.gameObject);
            gb.GetComponent<NationItemUI>().Apply(list[i]);
            // Each item reports clicks back to OnSelectNation with its nation ID.
            gb.GetComponent<NationItemUI>().onclick = OnSelectNation;
        }

        // The fresh children are laid out and the scroll view is reset to its start position.
        Grid.Reposition();
        scroll.ResetPosition();
        // The first nation after sorting becomes the default pick, written to the manager and then
        // run through OnSelectNation to highlight it and show its name.
        Singleton<TeamCreateManager>.Inst.nation = list[0].nationID;
        OnSelectNation(Singleton<TeamCreateManager>.Inst.nation);
    }

    void OnSelectNation(int nationID)
    {
        TeamNationData data = TeamCreateNationTBL.GetTeamNationData(nationID);

        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            // Every item receives the chosen ID, and each NationItemUI decides from it whether it
            // is the selected one.
            Grid.GetChild(i).GetComponent<NationItemUI>().SetSelect(nationID);
        }

        // Stored even when the table has no data for the ID; only the name label update is skipped
        // then.
        Singleton<TeamCreateManager>.Inst.nation = nationID;

        if (data != null)
        {
            label_select.SetLabel(data.nationName);
        }
    }

    public void OnToggle_NA()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.NA);
    }

    public void OnToggle_SA()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.SA);
    }

    public void OnToggle_Africa()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.AFRICA);
    }

    public void OnToggle_Europe()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.EUROPE);
    }

    public void OnToggle_Asia()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.ASIA);
    }

    public void OnToggle_Oceania()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetState(TeamNationData.continent.OCEANIA);
    }

    public void OnNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onnext();
    }

    public void OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onback();
    }
}
