/*
 * Draws the capsule machine's state from the scene. Init builds the two button wrappers. SetScene
 * must run before Apply, because Apply reads the scene's ranking, coin and prices. The buttons
 * forward 1 or 10 to CapsuleScene.OnClickTrigger.
 */
using UnityEngine;

/// <summary>
/// The capsule machine's screen: the prize list, the ranking, the coin left, the draw buttons and
/// the draw effect.
/// </summary>
public class CapsuleSceneUI : UIBase
{
    [SerializeField] CapsuleListUI uiCapsuleList;
    [SerializeField] CapsuleRankingUI uiCapsuleRanking;
    [SerializeField] CapsuleEffectUI uiEffect;
    [SerializeField] GameObject go_TriggerOnce;
    [SerializeField] GameObject go_TriggerTen;
    [SerializeField] UILabel label_Coin;

    public CapsuleListUI capsuleListUI { get { return uiCapsuleList; } }
    public CapsuleRankingUI capsuleRankingUI { get { return uiCapsuleRanking; } }
    public CapsuleEffectUI effectUI { get { return uiEffect; } }

    Capsule.TriggerBtnUI triggerOnce;
    Capsule.TriggerBtnUI triggerTen;

    CapsuleScene scene;

    public override void Init()
    {
        base.Init();

        triggerOnce = new Capsule.TriggerBtnUI(go_TriggerOnce);
        triggerTen = new Capsule.TriggerBtnUI(go_TriggerTen);

        uiCapsuleList.Init();
        uiCapsuleRanking.Init();
        uiEffect.Init();
    }

    public void SetScene(CapsuleScene scene)
    {
        this.scene = scene;
        // The effect UI gets the same scene, which lets it act on the scene during a draw.
        uiEffect.SetScene(scene);
    }

    public void Apply()
    {
        uiCapsuleList.Apply();
        uiCapsuleRanking.Apply(scene.lstRanking);

        UIUtil.SetLabel(label_Coin, scene.remainCoin.ToString());

        // The price of one draw; ten draws cost ten times as much.
        bool isEvt = 0 <= scene.eventCoin;
        int originCoin = (int)CapsuleDefineTBL.GetData(Capsule.CapsuleDefine.COST_COIN);
        triggerOnce.ApplyWithEvtAndCash(Capsule.TriggerBtnUI.MoneyType.Coin, Manage.Utility.GetStringFormat(936204, 1), isEvt, originCoin, scene.costCoin);
        triggerTen.ApplyWithEvtAndCash(Capsule.TriggerBtnUI.MoneyType.Coin, Manage.Utility.GetStringFormat(936204, 10), isEvt, originCoin * 10, scene.costCoin * 10);
    }

    public void OnClickTriggerOnce()
    {
        scene.OnClickTrigger(1);
    }

    public void OnClickTriggerTen()
    {
        scene.OnClickTrigger(10);
    }
}
