/*
 * Main sub-scene of the legend screen. Enter shows the bottom and top bars, activates the UI,
 * resets the manager's card and material data and sends the legend info request. Apply then wires
 * card clicks, which store the chosen legend UID and switch to the Manufacture sub-scene.
 */
using UnityEngine;

public class LegendMainScene : LegendSubScene
{
    public LegendMainSceneUI ui;

    public LegendMainScene(LegendScene root)
        : base(root, Type.Main, false, true)
    {
    }

    public override void Enter()
    {
        base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default);

		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(940001), null, -1);
        ui = sceneUI.ActiveUI(Type.Main) as LegendMainSceneUI;

        legendMgr.InitializeCard(); // 명예의 전당 캐릭터 정보 초기화

        legendMgr.InitializeMaterial(); // 재료 정보 초기화
        Manage.Utility.CheckNoticeMark_Legend(false);

        sceneProtocol.OnSend_R_LEGEND_INFO();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Main);
        // Cleared so that Apply does nothing after the scene exits.
        ui = null;

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public void Apply()
    {
        if (ui != null)
        {
            // The handler is assigned before ui.Apply so clicks reach OnClickLegendCard.
            ui.onClickLegendCard = OnClickLegendCard;
            ui.Apply();
        }
    }

    public void OnClickLegendCard(int legendUID)
    {
        legendMgr.SetSelectLegendUID(legendUID);
        sceneManager.Change(LegendSubScene.Type.Manufacture, true);
    }
}
