/*
 * Drives a limited-time shop banner. ApplyLimitShop stores the banner data, sets the title, icon
 * and effect from the item table, and starts a countdown. The countdown is a coroutine that waits,
 * refreshes visibility and the remaining-time label, then starts a new pass that waits one second.
 * It stops rescheduling once the data is null or its timer reports expiry. OnEnable,
 * ApplyLimitShop and Active(true) with live data each start such a chain, and clicking the banner
 * asks the server for the big-sale list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Net;

public class BannerLimitUI : UIBase
{
	#region SerializeField
	[SerializeField] private GameObject group_LimitShop = null;
	[SerializeField] private UILabel label_LimitShopTitle = null;
	[SerializeField] private UILabel label_LimitShopExpire = null;
	[SerializeField] private UISprite sprite_LimitShopIcon = null;
	/// <summary>
	/// Effect objects indexed by the effect type that SetTitle picks; Init and SetEffect hide all
	/// of them first.
	/// </summary>
	[SerializeField] private GameObject[] goEffect = null;
	#endregion
	
	public BannerSpacialData bannerData = null;
	
	public int defDepth 
	{
		get;
		private set;
	}
	
	public override void Init ()
	{
		base.Init ();
		
		if (null != goEffect && 0 < goEffect.Length) {
			for (int i = 0; i < goEffect.Length; i++) {
				UIUtil.SetActive (goEffect[i], false);
			}
		}
	}
	
	void OnEnable()
	{
		UpdateBanner (0f);
	}
	
	/// <summary>
	/// Expiry is checked again after the wait, so the group hides itself on the first pass after
	/// the timer runs out, and no further pass is scheduled.
	/// </summary>
	IEnumerator doUpdateBanner(float fSecond)
	{
		yield return new WaitForSeconds (fSecond);
		
		UIUtil.SetActive (group_LimitShop, (null != bannerData && !(bannerData.expireTimer.isExpire)) );
		if (null != bannerData && false == bannerData.expireTimer.isExpire) {
			UIUtil.SetLabel (label_LimitShopExpire, bannerData.expireTimer.ToString ());
			UpdateBanner (1f);
		}
	}
	
	public void UpdateBanner(float t = 1f)
	{
		StartCoroutine (doUpdateBanner (t));
	}
	
	public void ApplyLimitShop(BannerSpacialData data)
	{
		bannerData = data;
		
		if(null != data && false == data.expireTimer.isExpire) {
			UIUtil.SetActive(group_LimitShop, true);
			
			SetTitle();
			UpdateBanner(1f);
		} else {
			UIUtil.SetActive(group_LimitShop, false);
			
			// Expired or missing data also drops the roster-pack special banner from the manager,
			// not just this view.
			Singleton<BannerManager>.Inst.ClearSpacialBanner( BannerSpacialData.E_BANNER_TYPE.E_ROSTER_PACK );
		}
	}
	
	public void Active(bool bActive)
	{
		if (null != bannerData && false == bannerData.expireTimer.isExpire) {
			UIUtil.SetActive (this.group_LimitShop, bActive);
			if(bActive == true) UpdateBanner(1f);
		}
		else
			UIUtil.SetActive (this.group_LimitShop, false);
	}
	
	void onRefresh()
	{
		Active(true);
	}
	
	void SetTitle()
	{
		string strTitle = string.Empty;
		
		int nIconIndex = 0;
		
		byte effType = 0;
		
		ItemTBLData itemdata = ItemTBL.GetData(bannerData.itemID);
		if( null != itemdata )
		{
			int nMsgID = 0;
			
			// Roster card packs and team-check packs share one title, icon and effect; every other
			// item gets the second set.
			if (itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster ||
			    itemdata.effectCategory == ITEM_EFFECT_CATEGORY.TeamCheckPack)
			{
				//MegaDraft 한정 상품
				nMsgID = 936575;
				nIconIndex = 10;
				effType = 0;
			} else {
				nMsgID = 936576;
				nIconIndex = 11;
				effType = 1;
			}
			
			strTitle = Manage.Utility.GetString( nMsgID );
		}
		
		UIUtil.SetLabel( label_LimitShopTitle, strTitle );
		// Index 10 yields the sprite name M_ICON_010 and index 11 yields M_ICON_011. An item
		// missing from the table keeps an empty title, M_ICON_00 and effect 0.
		UIUtil.SetSprite( sprite_LimitShopIcon, string.Format("M_ICON_0{0}", nIconIndex), true );
		SetEffect( effType );
	}
	void SetEffect(byte effType)
	{
		if (null != goEffect && 0 < goEffect.Length) {
			for (int i = 0; i < goEffect.Length; i++) {
				UIUtil.SetActive (goEffect[i], false);
			}
		}
		
		// An effect type past the end of the array leaves every effect hidden.
		if (goEffect.Length <= effType) {
			return;
		}
		
		UIUtil.SetActive (goEffect [effType], true);
	}
	
	public void OnClickLimitProduct()
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BIGSALE_LIST ( 1 );
	}
}
