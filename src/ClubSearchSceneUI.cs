

/// <summary>
/// Holds the club list and the create/move button of the search screen. Init builds both panels and
/// must run first. Apply then picks the button's action from the player's membership: outside a
/// club it opens the create box, and inside one it forwards to onMoveMainScene, which the owning
/// scene sets to go to the club house.
/// </summary>
public class ClubSearchSceneUI : UIManager
{
    public ClubSearchClubListUI uiClubList { get; private set; }
    public ClubMenuButtonUI uiCreate { get; private set; }


    /// <summary>
    /// Reads through to the ClubManager singleton on every access, so it reflects the manager's
    /// current search info.
    /// </summary>
    public Club.SearchInfo searchInfo { get { return Singleton<ClubManager>.Inst.searchInfo; } }


    public System.Action onMoveMainScene { get; set; }


    public enum UIType : int
    {
        ClubList = 0,
        Create,
        Max
    }


    public ClubSearchSceneUI() { }


    public override void Init()
    {
        // Slots for every UIType are reserved before base.Init, with Max giving the count.
        NewBases((int)UIType.Max);

        base.Init();


        uiClubList = this.Active<ClubSearchClubListUI>((int)UIType.ClubList, new UIResc(Module1.kh<string>(1010878880u)), null, true, false);
        uiCreate = this.Active<ClubMenuButtonUI>((int)UIType.Create, new UIResc(Module1.kh<string>(862584228u)), null, true, false);
    }


    public override void Clear()
    {
        base.Clear();
    }


    public void Apply()
    {
        if (uiCreate != null)
        {
            // The same button is relabeled and rebound depending on membership, so Apply must be
            // called again if membership changes.
            if (!Singleton<ClubManager>.Inst.isJoin)
            {
                uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970176, OnOpenCreateBox));
            }
            else
            {
                uiCreate.Apply(new ClubMenuButtonUI.SearchScene(970177, OnMoveClubHouse));
            }
        }

        if (uiClubList != null)
        {
            uiClubList.Apply();
        }

    }


    public void Refresh()
    {
        if (uiClubList != null)
        {
            uiClubList.Refresh();
        }
    }

    private void OnOpenCreateBox()
    {
        ClubCreateBoxUI.SetInfo setInfo = new ClubCreateBoxUI.SetInfo();

        // A new, empty ClubBase gives the create box a club to fill in, starting from the
        // CreateMain state.
        setInfo.clubBase = new Club.ClubBase();
        setInfo.state = ClubCreateBoxUI.State.CreateMain;

        ClubCreateBoxUI.Open(setInfo);
    }

    private void OnMoveClubHouse()
    {
        // Nothing happens if no owner has set onMoveMainScene.
        if (onMoveMainScene != null)
        {
            onMoveMainScene();
        }
    }

    public void OnOpenDetailSearch()
    {
    }
}
