/*
 * Runs the exchange tab as a sub-scene of the mailbox. On entry it activates the exchange UI,
 * wires its filter and exchange callbacks, registers Apply for item-exchange refreshes and
 * requests the exchange info from the server. The current filter byte picks which manager list is
 * shown.
 */
using UnityEngine;

public class ItemExchangeScene : MailBoxSubScene
{
    ItemExchangeUI uiItemExchange;
    byte itemfilter = ItemExchangeManager.ItemExchangeFilterType.All;

    public ItemExchangeScene(MailBoxScene root) : base(root, MailBoxSubScene.Type.Exchange)
    { }

    public override void Enter()
    {
        base.Enter();

        uiItemExchange = sceneUI.ActiveExchangeUI();
        uiItemExchange.onExchangeAction = OnExchangeAction;
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, "", Manage.Utility.GetString(981052));


        RefreshUI.Register("TabExchange", RefreshType.ItemExchange, Apply);
        
        uiItemExchange.onFilterAction = OnFilterAction;
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_ITEM_EXCHANGE_INFO();
    }

    public override void Exit()
    {
        // The registration is removed before uiItemExchange is cleared, so a later refresh cannot
        // reach Apply with a null UI.
        RefreshUI.Remove("TabExchange");

        uiItemExchange = null;
        sceneUI.InActiveExchangeUI();
        base.Exit();
    }

    public void Apply()
    {
        uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(itemfilter));
    }

    public void Refresh()
    {
        uiItemExchange.Refresh();
    }

    private void OnFilterAction(byte type)
    {
        itemfilter = type;
        uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(itemfilter));
    }

    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        // The single inventory ID is wrapped in a one-element array for the request.
        sceneProtocol.OnSend_R_ITEM_EXCHANGE((byte)data.type, data.ExchangeUID, count, new int[] { data.InvenID });
    }
}
