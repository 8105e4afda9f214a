/*
 * Handlers for message box results. Each acts only when the user pressed Ok, loading a scene or
 * opening a shop or recharge window.
 */
using Net;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Manage.App
{
	internal static class CallBackMsg
	{
		public static void OnExtendPlayerInven(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				AppScene.Load(SceneType.TeamManageScene);
			}
		}

		public static void OnChangeItemShopScene(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				ShopPopUp.Open(3, 0);
			}
		}

		public static void OnChangeGoldShopScene(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				ShopPopUp.Open(6, 1);
			}
		}

		public static void OnChangeDiaShopScene(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				RechargeCashBoxUI.Open();
			}
		}

		public static void OnCheckCDNDownLoad(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				AppScene.Load(SceneType.LogoScene, true);
			}
			else
			{
				// Any answer other than Ok to the download check quits the app rather than going
				// on without it.
				AppMaster.ForceQuit();
			}
		}
	}
}
