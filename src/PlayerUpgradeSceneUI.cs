/*
 * Drives a three-tab player upgrade screen whose tabs are the enchant, training and rank-up
 * panels. Initialize stores the owning scene, sets the tab labels and hides every panel through
 * Init, then opens one tab chosen from the app's stored sub-scene type, optionally preselecting a
 * player handed over through TeamManage.App.Utility. Each tab method follows one pattern: hide and
 * clear the other two panels, show and initialize the chosen one with the scene, check its toggle
 * and pass a sub-scene number to the scene. The enchant-restore flow opens a popup and, on
 * confirmation, checks cash before sending a restore request through the scene's protocol.
 */
using Manage;
using Net;
using System;
using System.Text;
using TeamManage.Upgrade;
using TeamManage.Upgrade.Enchant;
using TeamManage.Upgrade.RankUp;
using TeamManage.Upgrade.Training;
using UnityEngine;

public class PlayerUpgradeSceneUI : UIBase
{
    [SerializeField,Header("Enchant")]
    UIToggle toggle_Enchant;
    [SerializeField]
    UILabel label_TogEnchant;
    [SerializeField,Header("Training")]
    UIToggle toggle_Training;
    [SerializeField]
    UILabel label_TogTraining;

    [SerializeField,Header("RankUp")]
    UIToggle toggle_RankUp;
    [SerializeField]
    UILabel label_TogRankUp;

    [SerializeField, Header("Tap UI")]
    public PlayerEnchantUI uiPlayerEnchant;
    [SerializeField]
    public PlayerTrainingUI uiPlayerTraining;
    [SerializeField]
    public PlayerRankUpUI uiPlayerRankUp;

    public const float BASE_PERCENTILE = 100000000f;

	public PlayerUpgradeScene scene;

    /// <summary>
    /// Opens the tab of the stored sub-scene type (training, rank-up, else the enchant). When another
    /// screen has already chosen a player, that tab opens with the player selected.
    /// </summary>
    public void Initialize(PlayerUpgradeScene scene)
    {
		// The scene must be stored before any tab opens, because the tab methods pass it to the
		// panel's Initialize and call SetSubSceneType on it.
		this.scene = scene;

		Init();

        if(TeamManage.App.Utility.isSelPlayer)
        {
            TeamManageSubScene.Type subSceneType = (TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType;

            if(subSceneType == TeamManageSubScene.Type.PlayerEnchant)
            {
                OnEnchant();

                int rosterNo = TeamManage.App.Utility.rosterNo;
                // Roster numbers 0, 1 and 2 map to NonRoster, RosterA and RosterB; any other value
                // applies no list, but the stored player is still clicked below.
                if (rosterNo == 0)
                    uiPlayerEnchant.ApplyPlayerList(Category.NonRoster, TeamManage.Upgrade.Enchant.Sort.HighPrice);
                else if (rosterNo == 1)
                    uiPlayerEnchant.ApplyPlayerList(Category.RosterA, TeamManage.Upgrade.Enchant.Sort.HighPrice);
                else if (rosterNo == 2)
                    uiPlayerEnchant.ApplyPlayerList(Category.RosterB, TeamManage.Upgrade.Enchant.Sort.HighPrice);

                uiPlayerEnchant.OnClickCardItem(TeamManage.App.Utility.selectUID);
            }
            else if (subSceneType == TeamManageSubScene.Type.PlayerTraining)
            {
                OnTraining();

                int rosterNo = TeamManage.App.Utility.rosterNo;
                if (rosterNo == 0)
                    uiPlayerTraining.ApplyPlayerList(Category.NonRoster, TeamManage.Upgrade.Training.Sort.Position);
                else if (rosterNo == 1)
                    uiPlayerTraining.ApplyPlayerList(Category.RosterA, TeamManage.Upgrade.Training.Sort.Position);
                else if (rosterNo == 2)
                    uiPlayerTraining.ApplyPlayerList(Category.RosterB, TeamManage.Upgrade.Training.Sort.Position);

                uiPlayerTraining.OnClickCardItem(TeamManage.App.Utility.selectUID);
            }
            else if (subSceneType == TeamManageSubScene.Type.PlayerRankUp)
            {
                OnRankUp();

                int rosterNo = TeamManage.App.Utility.rosterNo;
                // OnRankUp has just shown the RosterA list, so this call replaces it with the list
                // for the stored roster.
                if (rosterNo == 0)
                    uiPlayerRankUp.ShowTargetPlayerList(Category.NonRoster, TeamManage.Upgrade.RankUp.Sort.HighPrice);
                else if (rosterNo == 1)
                    uiPlayerRankUp.ShowTargetPlayerList(Category.RosterA, TeamManage.Upgrade.RankUp.Sort.HighPrice);
                else if (rosterNo == 2)
                    uiPlayerRankUp.ShowTargetPlayerList(Category.RosterB, TeamManage.Upgrade.RankUp.Sort.HighPrice);

                uiPlayerRankUp.OnSelectTargetPlayer(TeamManage.App.Utility.selectUID);
            }

            // Clearing the hand-off means a later Initialize takes the plain branches below and
            // opens the tab without a preselected player.
            TeamManage.App.Utility.ClearSelPlayer();
        }
        else if ((TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType == TeamManageSubScene.Type.PlayerTraining)
        {
            OnTraining();
        }
        else if ((TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType == TeamManageSubScene.Type.PlayerRankUp)
        {
            OnRankUp();
        }
        else
        {
            OnEnchant();
        }
    }

    protected void Init()
    {
        base.Init();

        // Any exception while setting labels or hiding panels is logged and AppMaster.OnBack is
        // called instead of leaving the screen half set up.
        try
        {
            UIUtil.SetLabel(label_TogEnchant, 880005); //"선수강화"
            UIUtil.SetLabel(label_TogTraining, 925640); //"선수육성"
            UIUtil.SetLabel(label_TogRankUp, 925561); //"선수승급"

            // All three panels start hidden so that the activeSelf check in the first tab method
            // passes and that tab runs its full open path.
            uiPlayerEnchant.SetActive(false);
            uiPlayerTraining.SetActive(false);
            uiPlayerRankUp.SetActive(false);
        }
        catch(Exception e)
        {
            Debug.LogError(e.ToString());

            AppMaster.OnBack();
        }
    }

    public override void Clear()
    {
        // Each panel is cleared before the base class's Clear runs.
        uiPlayerEnchant.Clear();
        uiPlayerTraining.Clear();
        uiPlayerRankUp.Clear();

        base.Clear();
    }

    public void OnEnchant()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Clicking the tab that is already open only plays the sound; the panel is not
        // reinitialized.
        if (!uiPlayerEnchant.gameObject.activeSelf)
        {
            // The other panels are hidden and cleared first so that only one panel holds state at
            // a time.
            uiPlayerTraining.SetActive(false);
            uiPlayerTraining.Clear();
            uiPlayerRankUp.SetActive(false);
            uiPlayerRankUp.Clear();

            uiPlayerEnchant.SetActive(true);
            uiPlayerEnchant.Initialize(scene);

            // toggle UI 셋팅
            UIUtil.SetToggle(toggle_Enchant, true, true);

            if (scene != null)
                scene.SetSubSceneType(5);
        }
    }
    
    public void OnTraining()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (!uiPlayerTraining.gameObject.activeSelf)
        {
            uiPlayerEnchant.SetActive(false);
            uiPlayerEnchant.Clear();
            uiPlayerRankUp.SetActive(false);
            uiPlayerRankUp.Clear();

            uiPlayerTraining.SetActive(true);
            uiPlayerTraining.Initialize(scene);

            // toggle UI 셋팅
            UIUtil.SetToggle(toggle_Training, true, true);

            if (scene != null)
                scene.SetSubSceneType(6);
        }
    }

    public void OnRankUp()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (!uiPlayerRankUp.gameObject.activeSelf)
        {
            uiPlayerEnchant.SetActive(false);
            uiPlayerEnchant.Clear();
            uiPlayerTraining.SetActive(false);
            uiPlayerTraining.Clear();

            uiPlayerRankUp.SetActive(true);
            uiPlayerRankUp.Initialize(scene);

            // toggle UI 셋팅
            UIUtil.SetToggle(toggle_RankUp, true, true);

            if (scene != null)
                scene.SetSubSceneType(7);

            // Opening rank-up always starts on the RosterA list sorted by high price.
            uiPlayerRankUp.ShowTargetPlayerList(Category.RosterA, TeamManage.Upgrade.RankUp.Sort.HighPrice);
        }
    }
    public void OnEnchantAction_MoveTraining()
    {
        OnTraining();
        // Switches to training and selects the player held in EffectPlayerEnchant.curPlayer.
        uiPlayerTraining.OnClickCardItem(EffectPlayerEnchant.curPlayer.uniqueID);
    }

    public void OnEnchantAction_Restore()
    {
        // Returns early without a scene, because the popup below takes a scene callback.
        if (scene == null)
            return;
        // Returns without a popup when no restore row matches EffectPlayerEnchant.restorePrice;
        // otherwise the row's cash cost and the lobby event rate are passed to the popup.
        EnchantRestoreData data;
        // 복구 데이터 check
        if(!ManageEnchantRestoreTBL.TryGetData(EffectPlayerEnchant.restorePrice,out data))
            return;
        // 팝업 연출 
        TeamManage.Upgrade.Enchant.PlayerEnchantRestorePopupUI.Open(
            EffectPlayerEnchant.curPlayer,
            EffectPlayerEnchant.prevPlayer,
            OnAction_RestorePopupOk,
            data.costCash, Net.MANAGE_LOBBY_INFO.enchantRestoreEvtRate, scene.OnOpen_TeamAbilityDeckCheckBox);
    }

    void OnAction_RestorePopupOk()
    {
        EnchantRestoreData data = null;
        // The restore row is looked up again on confirmation, so a missing row ends the flow with
        // the popup still open.
        if (!ManageEnchantRestoreTBL.TryGetData(EffectPlayerEnchant.restorePrice, out data))
            return;
        var uid = uiPlayerEnchant.targetPlayerUid;
        PlayerBase player = Singleton<CardManager>.Inst.FindCard(uid);
        // If the target card is not found, nothing is sent and the popup stays open.
        if (player != null)
        {
            int cost = data.GetCost(Net.MANAGE_LOBBY_INFO.enchantRestoreEvtRate);
            // With too little cash, a yes/no message offers the shop callback and the popup stays
            // open; otherwise the request carries the player's unique ID, current enchant and the
            // event-adjusted cost, and the popup closes.
            if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < cost)
            {
                MessageBoxUI.Open(MsgType.YESNO, Manage.App.CallBackMsg.OnChangeDiaShopScene, NotiType.Alert, 
                    Manage.Utility.GetString(925808), Manage.Utility.GetString(900305));
            }
            else
            {
                scene.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_RESTORE(player.uniqueID, player.playerEnchant, cost);
                PlayerEnchantRestorePopupUI.Close();
            }

        }
    }

    /// <summary>
    /// Static, so it needs no instance; an unknown ID opens nothing.
    /// </summary>
    public static void OnClickPlayerDetail(int uID)
    {
        PlayerBase player = Singleton<CardManager>.Inst.FindCard(uID);

        if (player != null)
        {
            PlayerDetailBoxUI ui = PlayerDetailBoxUI.OpenDetail(player, PlayerDetailBoxUI.Type.Defalut, 63);
        }
    }
}
