/*
 * A list row that shows one auction entry in either a registered-item layout or a recruit layout.
 * Apply and ApplyRecruit copy the given info into the row's own object, build a player card from
 * its ID, enchant and rank, switch layouts and fill that layout's card and auction widgets. Each
 * click handler plays a sound, copies the stored registration info into the shared manager's
 * selected entry, then invokes its delegate if one is set.
 */
using UnityEngine;

public class AuctionRecruitRegistListItem : UIBase
{
    [SerializeField]
    private GameObject          goRegist    = null;
    [SerializeField]
    private Unit.PlayerBaseUI   unit_PlayerBase;
    [SerializeField]
    private AuctionDataUI       unit_AuctionData;

    [SerializeField]
    private GameObject          goRecruit    = null;
    [SerializeField]
    private Unit.PlayerBaseUI   recruit_PlayerBase;
    [SerializeField]
    private AuctionDataUI       recruit_AuctionData;

    public dgOnClickRegistRecordBtn onClickSuccess;
    public dgOnClickRegistRecordBtn onClickFail;
    public dgOnClickRegistRecordBtn onClickReregist;
    public dgOnClickRegistRecordBtn onClickEventSell;

    private AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    /// <summary>
    /// Both are created once and cleared and refilled on each Apply call, not replaced.
    /// </summary>
    private Auction.DefaultRegistInfo   registInfo   = new Auction.DefaultRegistInfo();
    private Auction.DefaultInfo         recruitInfo  = new Auction.DefaultInfo();

    public void Apply(Auction.DefaultRegistInfo info) 
    {
        if (info == null)
            return;

        registInfo.Clear();
        registInfo.Copy(info);

        PlayerBase playerInfo = PlayerFactory.BuildNewCard(registInfo.defInfo.playerID, registInfo.defInfo.enchant, registInfo.defInfo.rank);

        // If no card can be built the method returns before the layout switch, so the row keeps
        // showing its previous content.
        if (playerInfo == null)
            return;

        SetActiveRecruit(false);

        unit_PlayerBase.Apply(playerInfo);
        unit_AuctionData.Apply(registInfo);

        // Runs after the widgets are filled so the newly applied card icons get their atlas.
        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    public void ApplyRecruit(Auction.DefaultInfo info)
    {
        if (info == null)
            return;

        recruitInfo.Clear();
        recruitInfo.Copy(info);

        PlayerBase playerInfo = PlayerFactory.BuildNewCard(recruitInfo.playerID, recruitInfo.enchant, recruitInfo.rank);

        if (playerInfo == null)
            return;

        SetActiveRecruit(true);

        recruit_PlayerBase.Apply(playerInfo);
        recruit_AuctionData.ApplyRecruit(recruitInfo);

        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    public void OnClickSuccess()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The selection is written to the manager before the callback runs, so a listener can read
        // it from there.
        auctionMgr.registInfo.selectInfo.Copy(registInfo);
        if (onClickSuccess != null)
        {
            onClickSuccess();
        }
    }

    public void OnClickFail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        auctionMgr.registInfo.selectInfo.Copy(registInfo);
        if (onClickFail != null)
        {
            onClickFail();
        }
    }

    public void OnClickReregist()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        auctionMgr.registInfo.selectInfo.Copy(registInfo);
        if (onClickReregist != null)
        {
            onClickReregist();
        }
    }

    public void OnClickEventSell()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        auctionMgr.registInfo.selectInfo.Copy(registInfo);
        if (onClickEventSell != null)
        {
            onClickEventSell();
        }
    }

    /// <summary>
    /// One flag drives both roots, so exactly one of the two layouts is active after each call.
    /// </summary>
    private void SetActiveRecruit(bool isRecruit)
    {
        UIUtil.SetActive(goRecruit, isRecruit);
        UIUtil.SetActive(goRegist, !isRecruit);
    }
}
