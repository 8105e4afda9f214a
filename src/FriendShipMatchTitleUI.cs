/*
 * Builds the friendly-match result title. Init instantiates a MatchTopTitleUI under goRoot_Title
 * from a prefab resource. Apply then fills it with a fixed main title and both teams' names and
 * nations. Apply does nothing until Init has run, because it returns while uiTitle is null.
 */
using UnityEngine;

public class FriendShipMatchTitleUI : UIBase
{
	[SerializeField] GameObject			    goRoot_Title;		// Title Root
	[SerializeField] MatchTopTitleUI	    goPrefab_Title;		// Title prefab

    public MatchTopTitleUI                  uiTitle             { get; set; }       // MatchTopTitleUI

    public override void Init()
	{
		base.Init();

        uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot_Title, new UIResc("MatchResult/Prefabs/FreindShip_TitleUI", goPrefab_Title));
	}

	public override void Clear()
	{
		base.Clear();
	}

    public void Apply(VersusManager versusMgr, FriendShipMatchResultSceneUI.UI type)
    {
        if (uiTitle == null)
        {
            return;
        }
        
        // The three listed screens all produce the same title from vsFriendly; any other UI value
        // leaves the title unchanged.
        switch (type)
        {
            case FriendShipMatchResultSceneUI.UI.RewardView: SetResultTitle(versusMgr, versusMgr.vsFriendly); break;
            case FriendShipMatchResultSceneUI.UI.RewardPick: SetResultTitle(versusMgr, versusMgr.vsFriendly); break;
            case FriendShipMatchResultSceneUI.UI.ResultView: SetResultTitle(versusMgr, versusMgr.vsFriendly); break;
        }
    }

    private void SetResultTitle(VersusManager versusMgr, VersusInfo info)
    {
        // The away team is passed to the subtitle first and the home team second.
        Versus.MatchTeam            VSTeam      = info.vsMatchInfo.awayTeam;
        Versus.MatchTeam            SelfTeam    = info.vsMatchInfo.homeTeam;

        uiTitle.ApplyMainTitle(Manage.Utility.GetString(912200), CustomColor.Color_08);
        uiTitle.ApplySubTitle(VSTeam.teamName, VSTeam.nation, SelfTeam.teamName, SelfTeam.nation);
    }
}
