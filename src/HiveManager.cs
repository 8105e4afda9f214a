using System;
using System.Collections.Generic;
using UnityEngine;
using hive;

/// <summary>
/// The game's side of the HIVE SDK: keeps the signed-in account, runs the sign-in for the login
/// scene, the store set-up and the push consent, and receives the SDK's view callbacks.
/// </summary>
public static class HiveManager
{
	/// <summary>
	/// Result codes handed on in Garlania.Result.errorCode; the SDK's own codes come first.
	/// </summary>
	public enum RESULT_CODE
	{
		SUCCESS = 0,
		NOT_PAID,
		USER_CANCELED,
	}

	/// <summary>
	/// The store: remembers whether it was set up, knows the market's products, and buys what the
	/// server asks for.
	/// </summary>
	public class HiveIAP : Garlania.IAP.IIAP
	{
		private bool isInitialized = false;
		private List<Garlania.IAP.Product> lstProduct = new List<Garlania.IAP.Product>();

		public void SetInitialiedIAP(bool isSuccess)	{ isInitialized = isSuccess; }
		public bool IsInitializedIAP()					{ return isInitialized; }

		public void Initialize(Garlania.IAP.IAP.OnInitialize onInitialize)
		{
			IAP.initialize((result) =>
			{
				if (onInitialize != null)
					onInitialize(ToResult(result));
			});
		}

		/// <summary>
		/// The market's products with their prices; ProductInfo answers from the last list received.
		/// </summary>
		public void GetProducts(Garlania.IAP.IAP.OnGetProducts onGetProducts)
		{
			IAP.getProductInfo((result, productList) =>
			{
				if (IsSuccess(result))
					lstProduct = productList.ConvertAll(ToProduct);
				if (onGetProducts != null)
					onGetProducts(ToResult(result), lstProduct);
			});
		}

		public Garlania.IAP.Product ProductInfo(string PID)
		{
			return lstProduct.Find(x => x.PID == PID);
		}

		public void Purchase(string PID, Garlania.IAP.IAP.OnPurchase onPurchase)
		{
			PurchaseServer(PID, onPurchase == null ? null : new Action<Garlania.Result>(onPurchase));
		}

		/// <summary>
		/// Purchases the store holds as paid but the server has not given yet go to the server again.
		/// </summary>
		public void Remain(Garlania.IAP.IAP.OnRemain onRemain)
		{
			IAP.restore((result, receiptList) =>
			{
				if (IsSuccess(result))
				{
					foreach (IAPReceipt receipt in receiptList)
						Singleton<DataGlobalProtocol>.Inst.OnSend_R_Verify(Singleton<ServiceModule>.Inst.GetPID(), receipt.product.gamePid, true);
				}
				if (onRemain != null)
					onRemain(ToResult(result));
			});
		}

		static Garlania.IAP.Product ToProduct(IAPProduct product)
		{
			Garlania.IAP.Product info = new Garlania.IAP.Product();
			info.PID = product.gamePid;
			info.currency = product.currency;
			info.price = product.price;
			info.displayPrice = product.displayPrice;
			return info;
		}

		/// <summary>
		/// purchases is the product the server has prepared the purchase for.
		/// </summary>
		public void PurchaseServer(string purchases, Action<Garlania.Result> onPurchase)
		{
			IAP.purchase(purchases, string.Empty, (result, receipt) =>
			{
				if (onPurchase != null)
					onPurchase(ToResult(result));
			});
		}
	}

	/// <summary>
	/// Google Play sign-in, for achievements. Off the device there is no Google Play service: the
	/// player stays signed out, a sign-in answers false and a report is not sent.
	/// </summary>
	public class GooglePlay : Garlania.Social.ISocial
	{
		public bool IsAuthenticated()								{ return false; }
		public void Authenticate(Action<bool> onAuthenticate)		{ if (onAuthenticate != null) onAuthenticate(false); }
		public void SignOut()										{ }
		public void ShowAchievementsUI()							{ }
		public void ReportProgress(string achievementID, double progress, Action<bool> onReportProgress)
		{
			if (onReportProgress != null)
				onReportProgress(false);
		}
	}

	public static bool				isHive					{ get { return true; } }
	public static HiveIAP			iap						{ get; private set; } = new HiveIAP();

	public static string			account_vid				{ get; private set; }
	public static string			account_uid				{ get; private set; }
	public static string			account_did				{ get; private set; }
	public static string			account_accessToken		{ get; private set; }
	public static LoginType			loginType				{ get; private set; }

	private static AuthInitResult		authInitResult	= null;
	private static LoginSceneUI			loginSceneUI	= null;
	private static LoginStateHiveLogin	hiveLoginState	= null;
	private static Dictionary<int, string> dicLocalPush	= new Dictionary<int, string>();

	public static bool IsSuccess(ResultAPI result)
	{
		return result != null && result.isSuccess();
	}

	public static Garlania.Result ToResult(ResultAPI result)
	{
		return new Garlania.Result((int)result.errorCode, result.message);
	}

	public static string FindStringISO639_1(GameSetting.LANGUAGE language)
	{
		switch (language)
		{
		case GameSetting.LANGUAGE.KOR: return "ko";
		case GameSetting.LANGUAGE.JPN: return "ja";
		case GameSetting.LANGUAGE.CHI: return "zh";
		case GameSetting.LANGUAGE.SPA: return "es";
		}
		return "en";
	}

	public static void SetAuthInitResult(AuthInitResult result)	{ authInitResult = result; }
	public static void SetLoginSceneUI(LoginSceneUI ui)				{ loginSceneUI = ui; }
	public static void SetHiveLoginState(LoginStateHiveLogin state)	{ hiveLoginState = state; }

	/// <summary>
	/// Sets the store up and gives it to the goods; the result comes back as a Garlania.Result.
	/// </summary>
	public static void Initialize(Action<Garlania.Result> onInit)
	{
		Singleton<GoodsManager>.Inst.InitIAP(iap);
		iap.Initialize((result) =>
		{
			if (onInit != null)
				onInit(result);
		});
	}

	/// <summary>
	/// Signs in through the service module; OnAuthLogin moves the login scene on.
	/// </summary>
	public static void Auth_Login()
	{
		Singleton<ServiceModule>.Inst.HiveLogin();
	}

	/// <summary>
	/// After signing out, the game starts again from the logos.
	/// </summary>
	public static void Auth_Logout()
	{
		Auth.logout((result) =>
		{
			Debug.LogFormat("[HiveManager] Auth_Logout : {0}", result.toString());
			if (IsSuccess(result))
			{
				account_vid = null;
				account_uid = null;
				account_did = null;
				account_accessToken = null;
				AppMaster.ForceRestart();
			}
		});
	}

	public static void OnAuthLogin(ResultAPI result, LoginType type, AuthAccount account)
	{
		Debug.LogFormat("[HiveManager] OnAuthLogin : {0} {1}", result.toString(), type);
		if (IsSuccess(result) == false || account == null)
		{
			if (hiveLoginState != null)
				hiveLoginState.ChangeState(LoginSceneSeq.Error, true);
			return;
		}

		loginType = type;
		account_vid = account.vid;
		account_uid = account.uid;
		account_did = account.did;
		account_accessToken = account.accessToken;

		if (hiveLoginState != null)
			hiveLoginState.ChangeState(LoginSceneSeq.AccountLogin, false);
	}

	public static void UpdatePush()
	{
		Push.updateRemotePush(new RemotePush(GameSetting.IsPushAll, GameSetting.IsPushNight), (result, remotePush) =>
		{
			Debug.LogFormat("[HiveManager] UpdatePush : {0}", result.toString());
		});
	}

	/// <summary>
	/// Keeps the local notices asked for by id; this build shows them on no device tray.
	/// </summary>
	public static void RegistLocalPush(int id, string title, string msg, int sec)
	{
		dicLocalPush[id] = title;
		Debug.LogFormat("[HiveManager] Local push {0} '{1}' in {2} s", id, title, sec);
	}

	public static void UnRegistLocalPush(int id)
	{
		dicLocalPush.Remove(id);
	}

	/// <summary>
	/// The exit view's exit button quits the game.
	/// </summary>
	public static void OnPromotionExit(ResultAPI result, PromotionEventType type)
	{
		if (IsSuccess(result) && type == PromotionEventType.EXIT)
			AppMaster.ForceQuit();
	}

	public static void OnShowPromotionBanner(ResultAPI result, PromotionEventType type)	{ LogView("OnShowPromotionBanner", result, type); }
	public static void OnPromotionEvent(ResultAPI result, PromotionEventType type)			{ LogView("OnPromotionEvent", result, type); }
	public static void OnShowDirectBanner(ResultAPI result, PromotionEventType type)		{ LogView("OnShowDirectBanner", result, type); }
	public static void onPromotionViewCB(ResultAPI result, PromotionEventType type)			{ LogView("onPromotionViewCB", result, type); }

	public static void OnShowHiveDialog(ResultAPI result)
	{
		Debug.LogFormat("[HiveManager] OnShowHiveDialog : {0}", result.toString());
	}

	public static void OnAuthShowTerms(ResultAPI result)
	{
		Debug.LogFormat("[HiveManager] OnAuthShowTerms : {0}", result.toString());
	}

	public static void OnEngagement(ResultAPI result, EngagementEventType type, EngagementEventState state, JSONObject param)
	{
		Debug.LogFormat("[HiveManager] OnEngagement : {0} {1} {2}", result.toString(), type, state);
	}

	private static void LogView(string name, ResultAPI result, PromotionEventType type)
	{
		Debug.LogFormat("[HiveManager] {0} : {1} {2}", name, result.toString(), type);
	}
}
