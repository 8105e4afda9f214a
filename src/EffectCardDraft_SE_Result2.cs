/*
 * Reveals a list of drafted players one card at a time. Each card goes into the pitcher or batter
 * grid, and a running price total for that role is updated. ApplyData resets the state and starts
 * the chain. UpdateCard adds one card and then schedules itself through doUpdateCard after 0.2
 * seconds until every player is shown. The last step shows the total price and the close button,
 * plays a sound and calls onFinish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EffectCardDraft_SE_Result2 : MonoBehaviour
{
    public Action onFinish;

    List<PlayerBase> draftList;
    ItemTBLData itemData;


    bool bInit;

    int idx;
    long pitcherPrice;
    long batterPrice;
    long totalPrice;



    GameObjectPool goPool_CardList;
    [SerializeField]
    GameObject element_Card;

    [SerializeField]
    UIGrid grid_Pitcher;
    [SerializeField]
    UIGrid grid_Batter;

    [SerializeField]
    UITweenNumber label_PitcherPrice;
    [SerializeField]
    UITweenNumber label_BatterPrice;
    [SerializeField]
    GameObject goTotalPrice;
    [SerializeField]
    GameObject goClose;
    [SerializeField]
    UITweenNumber label_TotalPrice;
    [SerializeField]
    UILabel label_titleFinalSelectCard;
    [SerializeField]
    UILabel label_titleTotalPrice;
    [SerializeField]
    UILabel label_titlePitcherPrice;
    [SerializeField]
    UILabel label_titleBatterPrice;

    [SerializeField]
    UILabel label_close;

    /// <summary>
    /// Restarts the reveal from the first card; the price totals are reset here, so they start
    /// from zero for each run.
    /// </summary>
    public void ApplyData(ItemTBLData data, List<PlayerBase> list, Action finish)
    {
        StopAllCoroutines();
        idx = 0;
        bInit = false;
        pitcherPrice = 0;
        batterPrice = 0;
        totalPrice = 0;

        itemData = data;
        draftList = list;
        onFinish = finish;

        // The pool is created only on the first call and kept afterwards, so later ApplyData runs
        // reuse it.
        if (goPool_CardList == null)
            goPool_CardList = GameObjectPool.MakeComponent(gameObject, element_Card, 25, 5);

        // Title
        UIUtil.SetLabel(label_titleFinalSelectCard, 936546);
        UIUtil.SetLabel(label_titleTotalPrice, 925542);
        UIUtil.SetLabel(label_titlePitcherPrice, 936547);
        UIUtil.SetLabel(label_titleBatterPrice, 936548);
        UIUtil.SetLabel(label_close, 900081);

        UIUtil.SetActive(goClose, false);
        UIUtil.SetActive(goTotalPrice, false);

        goPool_CardList.Remove(grid_Pitcher.gameObject);
        goPool_CardList.Remove(grid_Batter.gameObject);

        UpdateCard();
    }

    IEnumerator doUpdateCard()
    {
        // UpdateCard sets bInit to true just before starting this coroutine, so each started run
        // waits 0.2 seconds and then adds the next card; ApplyData stops any pending run first.
        if(bInit)
        {
            yield return new WaitForSeconds(0.2f);

            UpdateCard();
        }
    }

    void UpdateCard()
    {
        // Once idx passes the last player the reveal ends; with an empty list this branch runs
        // straight from ApplyData.
        if(idx >= draftList.Count)
        {
            bInit = false;
            UIUtil.SetActive(goTotalPrice, true);

            label_PitcherPrice.SetForce(pitcherPrice);
            label_BatterPrice.SetForce(batterPrice);

            // The total is the sum of both role totals, e.g. pitchers 300 and batters 500 show
            // 800.
            label_TotalPrice.Set(pitcherPrice + batterPrice, true);

            AppSound.PlayUISound(UIEffectSound.Card_Draft_Open);
            UIUtil.SetActive(goClose, true);

            // onFinish is cleared after the call, so one ApplyData leads to at most one call.
            if(onFinish != null)
            {
                onFinish();
                onFinish = null;
            }
            return;
        }

        bInit = true;

        PlayerBase player = draftList[idx];
        // isPitcher picks both the parent grid here and the running total that the player's price
        // is added to below.
        GameObject go = goPool_CardList.AddChild(player.isPitcher ? grid_Pitcher.gameObject : grid_Batter.gameObject);



        EffectDraftCardItem item = go.GetComponent<EffectDraftCardItem>();
        // The roster rule row is looked up by the item's effect value and the card's place in the
        // draft order, and it supplies the slot index and position shown on the card.
        RuleRosterData rdata = RuleRosterTBL.GetData(itemData.itemEffectValue, idx);


        item.Apply(player, rdata.lineupIndex, rdata.lineupPosition);


        if(player.isPitcher)
        {
            pitcherPrice += player.price;
            grid_Pitcher.Reposition();
        }
        else
        {
            batterPrice += player.price;
            grid_Batter.Reposition();
        }

        label_PitcherPrice.Set(pitcherPrice, true);
        label_BatterPrice.Set(batterPrice, true);

        // idx moves forward before the coroutine starts, so the delayed UpdateCard handles the
        // following player.
        idx++;

        StartCoroutine(doUpdateCard());
    }
}
