/*
 * Adapts the hive SDK to the game's IModule interface: most Show methods pick fixed SDK arguments
 * and forward them to Promotion, SocialHive or Auth, and the result is delivered to a static
 * handler on HiveManager. The callback delegates live in static fields. Each one is created on
 * first use and reused afterwards, so all instances of the class share them. Account queries read
 * HiveManager's static account fields, and local push calls are forwarded to HiveManager
 * unchanged.
 */
using UnityEngine;
using Manage;
using hive;
using LitJson;

public class HiveModule : IModule {	
	/// <summary>
	/// Each of these static fields caches one delegate and keeps it referenced for later calls.
	/// Some fields wrap the same HiveManager handler but are still kept apart: ShowInquire and
	/// ShowHive both use OnShowHiveDialog, and ShowReview's two branches and ShowOfferwall all use
	/// onPromotionViewCB.
	/// </summary>
	private static Promotion.onPromotionView onPromotionBannerCB;
	private static Promotion.onPromotionView onPromotionEventCB;
	private static Promotion.onPromotionView onDirectBannerCB;
	private static SocialHive.onShowHiveDialog onShowHiveDialogCB;
	private static Auth.onAuthShowTerms onAuthShowTermsCB;
	private static Auth.onAuthLogin onAuthLoginCB;
	private static SocialHive.onShowHiveDialog onShowMyHiveDialogCB;
	private static Promotion.onPromotionView onPromotionViewCB1;
	private static Promotion.onPromotionView onPromotionViewCB2;
	private static Promotion.onPromotionView onPromotionViewCB3;

	public void ShowEvent() {
	}
	public void ShowPromotion() {
		PromotionType promotionType = PromotionType.PROMOTION;
		// The banner promotion passes isTop false, while ShowNotice passes true. The two also
		// report to different HiveManager handlers.
		bool isTop = false;
		if (onPromotionBannerCB == null) {
			onPromotionBannerCB = new Promotion.onPromotionView (HiveManager.OnShowPromotionBanner);
		}
		Promotion.showPromotion (promotionType, isTop, onPromotionBannerCB);
	}
	public void ShowNotice() {
		PromotionType promotionType = PromotionType.NOTICE;
		bool isTop = true;
		if (onPromotionEventCB == null) {
			onPromotionEventCB = new Promotion.onPromotionView (HiveManager.OnPromotionEvent);
		}
		Promotion.showPromotion (promotionType, isTop, onPromotionEventCB);
	}
	public void ShowDirectBanner(int eventID) {
		PromotionCustomType type = PromotionCustomType.DIRECTBANNER;
		// The event ID is not handed to the SDK directly. It is first turned into a string by
		// Utility.GetString, and that string is the parameter showCustomContents receives.
		string param = Utility.GetString(eventID);
		if (onDirectBannerCB == null) {
			onDirectBannerCB = new Promotion.onPromotionView(HiveManager.OnShowDirectBanner);
		}
		Promotion.showCustomContents (type, param, onDirectBannerCB);
	}
	public void ShowInquire() {
		HiveDialogType type = HiveDialogType.TYPE_CALL_CENTER;
		// Both hive dialogs identify the user by HiveManager.account_vid as it stands at call
		// time.
		string param = HiveManager.account_vid;
		if (onShowHiveDialogCB == null) {
			onShowHiveDialogCB = new SocialHive.onShowHiveDialog (HiveManager.OnShowHiveDialog);
		}
		SocialHive.showHiveDialog (type, param, onShowHiveDialogCB);
	}
	public void ShowPrivacy() {
		if (onAuthShowTermsCB == null) {
			onAuthShowTermsCB = new Auth.onAuthShowTerms (HiveManager.OnAuthShowTerms);
		}
		Auth.showTerms (onAuthShowTermsCB);
	}
	public void ShowCommunity() {
		// The URL is a string fetched from Utility.GetString by a fixed ID and opened with Unity's
		// Application.OpenURL, bypassing the hive SDK.
		string url = Utility.GetString(991067);
		Application.OpenURL(url);
	}
	public void ShowCoupon() {
	}
	public void HiveLogin() {		
		LoginType loginType = LoginType.ACCOUNT;
		
		if (onAuthLoginCB == null) {
			onAuthLoginCB = new Auth.onAuthLogin (HiveManager.OnAuthLogin);
		}
		Auth.login (loginType, onAuthLoginCB);
	}
	public void ShowHive() {
		HiveDialogType type = HiveDialogType.TYPE_MY;
		string param = HiveManager.account_vid;
		if (onShowMyHiveDialogCB == null) {
			onShowMyHiveDialogCB = new SocialHive.onShowHiveDialog (HiveManager.OnShowHiveDialog);
		}
		SocialHive.showHiveDialog (type, param, onShowMyHiveDialogCB);
	}
	/// <summary>
	/// These getters return HiveManager's static account values as they are at the moment of the
	/// call. Nothing here triggers or waits for a login.
	/// </summary>
	public string GetPID() {
		return HiveManager.account_vid;
	}
	public string GetUID() {
		return HiveManager.account_uid;
	}
	public string GetGameToken() {
		return HiveManager.account_accessToken;
	}
	public bool IsAccount() {
		return HiveManager.loginType == LoginType.ACCOUNT;
	}
	public bool IsGuest() {
		return HiveManager.loginType == LoginType.GUEST;
	}
	public void AccountAlert(MsgID id) {
	}
	public void ShowReview(int market) {
		// Only positive market values can reach a review. Market 100 always shows one. Any other
		// value shows one only when it equals BuildConfig.buildMarket cast to int; for example,
		// market 3 with buildMarket 3 shows it. Zero, negatives and mismatches do nothing.
		if (market > 0) {
			Debug.LogErrorFormat("Wrong Market: {0}", market);
			if (market == 100) {
				if (onPromotionViewCB1 == null)
					onPromotionViewCB1 = new Promotion.onPromotionView (HiveManager.onPromotionViewCB);
				Promotion.showReview (onPromotionViewCB1);
			} else if ((int)BuildConfig.buildMarket == market) {
				if (onPromotionViewCB2 == null)
					onPromotionViewCB2 = new Promotion.onPromotionView (HiveManager.onPromotionViewCB);
				Promotion.showReview (onPromotionViewCB2);
			}
		}
	}
	public void SendLocalPush(int id, string title, string msg, int sec) {
		HiveManager.RegistLocalPush(id, title, msg, sec);
	}
	public void CancelLocalPush(int id) {
		HiveManager.UnRegistLocalPush(id);
	}
	public bool GetOfferwallState() {
		OfferwallState state = Promotion.getOfferwallState ();
		// Any state other than NONE counts as an available offerwall.
		if (state != OfferwallState.NONE)
		    return true;
		return false;
	}
	public void ShowOfferwall() {
		if (onPromotionViewCB3 == null) {
			onPromotionViewCB3 = new Promotion.onPromotionView (HiveManager.onPromotionViewCB);
		}
		Promotion.showOfferwall (onPromotionViewCB3);
	}
}
