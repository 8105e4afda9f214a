/// <summary>
/// Runs the season's home run derby result step. Enter shows the result screen, points its action
/// at OnNextPage, and opens the result box with animation and no callback. Back only plays a sound
/// and shows a message. Moving on sets the status to Playing and switches to SeasonMain. Exit hides
/// the screen and clears the derby.
/// </summary>
public class SeasonHRDerbyResultScene : SeasonSubScene
{
    public SeasonHRDerbyResultScene(SeasonScene root)
        : base(root, Type.HRDerbyResult)
    {}

    private SeasonHRDerbyResultSceneUI  hrDerbyResultUI
    { get; set; }


    public override void Enter()
    {
        base.Enter();

        this.hrDerbyResultUI = sceneUI.ActiveHRDerbyResultUI();
        if (null != this.hrDerbyResultUI) {
            this.hrDerbyResultUI.Apply(this.seasonMgr);
            this.hrDerbyResultUI.onAction = new dgOnUIEvent(this.OnNextPage);
        }

        SeasonHRDerbyResultBoxUI.Open(
            null, true
        );
    }

    public override void Exit()
    {
        base.Exit();

        sceneUI.InactiveHRDerbyResultUI();
        this.seasonMgr.ClearHomerunDerby();
    }


    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MessageUI.Active(910978); //ひかえてください
        return true;
    }

    private void OnNextPage()
    {
        this.seasonMgr.OnStatus(SeasonStatus.Playing);
        this.sceneMgr.ChangeState(Type.SeasonMain, false);
    }
}
