/// <summary>
/// Runs the manufacture sub-screen of the legend scene. On Enter it copies the selected legend UID
/// from the legend manager, activates its UI, points the UI's three click callbacks at its own
/// handlers and fills the UI from the material and card records found by that UID. Each click
/// becomes a sceneProtocol request. If the legend manager reports that a manufacture uses upper
/// trophy material, an OK/Cancel box asks for confirmation first. Exit deactivates the UI, drops
/// the reference and removes the refresh registration that Enter made.
/// </summary>
public class LegendManufactureScene : LegendSubScene
{
    public Legend.MaterialInfo realMaterialInfo;
    public LegendManufactureSceneUI ui;
    /// <summary>
    /// Stays -1 until Enter copies the selected UID; both properties below look up records by this
    /// value.
    /// </summary>
    public int legendUID = -1;

	public LegendManufactureScene(LegendScene root)
        : base(root, LegendSubScene.Type.Manufacture, false, true)
    {

	}

    /// <summary>
    /// Each read asks the manager again, so nothing is cached here and Apply always uses the
    /// manager's current records.
    /// </summary>
    public Legend.MaterialInfo materialInfo { get { return Singleton<LegendManager>.Inst.FindMaterial(legendUID); } }
    public Legend.CardInfo cardInfo { get { return Singleton<LegendManager>.Inst.FindCard(legendUID); } }

    public override void Enter()
    {
        base.Enter();

        // Must be set before Apply, which reads materialInfo and cardInfo through it.
        legendUID = legendMgr.selectLegendUID;
        MainTopUI.Active(true, Manage.Utility.GetString(940001), Manage.Utility.GetString(940049));

        ui = sceneUI.ActiveUI(LegendSubScene.Type.Manufacture) as LegendManufactureSceneUI;
        ui.onClickMaterialCard = OnClickMaterialCard;
        ui.onClickManufacture = OnClickManufacture;
        ui.onClickComplete = OnClickComplete;
        Apply();

        RefreshUI.Clear();
        // When a Shop_Close refresh fires for this key, RefreshItem redraws the contract item in
        // the material panel.
        RefreshUI.Register(Const.RefreshKey_DofeySetJersy, RefreshType.Shop_Close, RefreshItem);
	}

	public override void Exit()
	{
        sceneUI.InActiveUI(LegendSubScene.Type.Manufacture);
        ui = null;

        RefreshUI.Remove(Const.RefreshKey_DofeySetJersy);

        base.Exit();
	}

    public override bool OnBack()
    {
		return false;
    }

    public void Apply()
    {
        ui.Apply(materialInfo, cardInfo);
    }
    public void RefreshPlayer(int slotIndex)
    {
        ui.RefreshPlayer(slotIndex);
    }
    public void RefreshAll()
    {
        ui.RefreshAll();
    }

    public void RefreshItem()
    {
        ui.RefreshContractItem();
    }
    public void OnClickMaterialCard(PlayerMaterial mateiral)
    {
        LegendPlayerRegisterBoxUI.Open(mateiral, OnClickRegister);
    }
    public void OnClickRegister(PlayerMaterial material)
    {
        sceneProtocol.OnSend_R_LEGEND_UPDATE_MATERIAL(legendUID, material);
	}

    public void OnClickManufacture(Legend.MaterialInfo info)
    {
        var isUseUpperTrophy = legendMgr.IsUseUpperTrophyMaterial(legendUID, info);
        if (isUseUpperTrophy)
        {
            // Keeps the info while the message box waits for an answer; OnMsgUseUpperTrophy sends
            // it only on Ok and clears it after either answer.
            realMaterialInfo = info;
            MessageBoxUI.Open(MsgType.OkCancel, OnMsgUseUpperTrophy, NotiType.Notification, icon_index: 961060);
            return;
        }

        sceneProtocol.OnSend_R_LEGEND_MANUFACTURE(info);
    }

    void OnMsgUseUpperTrophy(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_LEGEND_MANUFACTURE(realMaterialInfo);
        }
        
        realMaterialInfo = null;
    }

    public void OnClickComplete()
    {
        // Sends nothing if IsValidByMoney returns false for the card's cash count.
        if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, cardInfo.cashCount) == false)
        {
            return;
        }

        // A card in the Manufacture state claims a Trophy reward and any other state a Coin
        // reward; the enum is sent as a byte along with the cash count.
        var rewardType = cardInfo.cardState == Legend.CardState.Manufacture ? Legend.RewardType.Trophy : Legend.RewardType.Coin;
        sceneProtocol.OnSend_R_LEGEND_REWARD(legendUID, (byte)rewardType, cardInfo.cashCount);
    }
}
