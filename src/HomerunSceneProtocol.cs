/*
 * Routes homerun-mode server replies to the right handler and updates whichever homerun sub-scene
 * is showing. Initialize registers OnRecvMessage as the network receive callback, and Destroy
 * hands receiving back to GlobalProtocol. Each OnSend method forwards a request through
 * Net.GProtocol. The matching OnRecv handler parses the reply with Net.GProtocol, then refreshes
 * UI, writes logs, or changes scene based on the result code. The managers it reads are global
 * singletons, so ticket counts, game settings and homerun state are shared with the sub-scenes.
 */
using UnityEngine;

public class HomerunSceneProtocol: IProtocol
{
	/// <summary>
	/// Caches the global receive delegate the first time Destroy runs, so later Destroy calls reuse
	/// that same delegate instance.
	/// </summary>
	static NetworkCallBack.OnRecvMessage _sOnReadyRecvMessage = null;

	HomerunScene scene { get; set; }
	HomerunSceneUI sceneUI { get { return scene.sceneUI as HomerunSceneUI; } }
	HomerunSceneManager sceneMgr { get { return scene.sceneMgr as HomerunSceneManager; } }
	NetworkManager netMgr { get { return NetworkManager.Inst; } }
	HomerunManager homerunMgr { get { return HomerunManager.Inst; } }
	ItemManager itemMgr { get { return ItemManager.Inst; } }
	UserBase userBase { get { return UserBase.Inst; } }

	/// <summary>
	/// Each sub-scene accessor returns null unless that sub-scene is the scene manager's current
	/// state, so handlers only touch the UI that is showing.
	/// </summary>
	HomerunMainScene mainScene { get { return (HomerunSubScene.Type.HomerunMain == scene.sceneMgr.currentState ? scene.sceneMgr.currentObject as HomerunMainScene : null); } }
	HomerunStartScene startScene { get { return (HomerunSubScene.Type.HomerunStart == scene.sceneMgr.currentState ? scene.sceneMgr.currentObject as HomerunStartScene : null); } }
	HomerunResultScene resultScene { get { return (HomerunSubScene.Type.HomerunResult == scene.sceneMgr.currentState ? scene.sceneMgr.currentObject as HomerunResultScene : null); } }

	//! 인터페이스 구현
	//! Implementation of interface
	public bool Initialize(IScene obj)
	{
		// A non-HomerunScene argument leaves scene null and returns false without registering the
		// callback.
		scene = obj as HomerunScene;
		if(null == scene) { Debug.LogError("invalid arg[ IScene ]"); return false; }

		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		// Restores GlobalProtocol as the receiver once this scene is gone; until then, any type
		// not listed in OnRecvMessage still reaches GlobalProtocol through the default branch.
		netMgr.CallBackRecv((_sOnReadyRecvMessage = _sOnReadyRecvMessage ?? new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		Debug.LogWarning("OnRecvMessage:" + pType.ToString());
		switch(pType)
		{
		case PROTOCOL_TYPE.A_HOMERUNMODE_INFO: OnRecv_A_HOMERUNMODE_INFO(reader); break;

		case PROTOCOL_TYPE.A_HOMERUNMODE_TICKET: OnRecv_A_HOMERUNMODE_TICKET(reader); break;

		case PROTOCOL_TYPE.A_HOMERUNMODE_START: OnRecv_A_HOMERUNMODE_START(reader); break;

		case PROTOCOL_TYPE.A_HOMERUNMODE_END: OnRecv_A_HOMERUNMODE_END(reader); break;

		case PROTOCOL_TYPE.E_HOMERUNMODE_REWARD: OnRecv_E_HOMERUNMODE_REWARD(reader); break;

		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	public void OnSend_R_HOMERUNMODE_INFO()
	{
		Net.GProtocol.OnSend_R_HOMERUNMODE_INFO();
	}
	
	void OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_HOMERUNMODE_INFO(reader);
		// The reply is parsed even when the main sub-scene is not showing, so manager data stays
		// current and only the UI refresh is skipped.
		if(null != mainScene)
		{
			if(n.isOK == true)
			{
				mainScene.ApplyMainUI();
			}
		}
	}

	public void OnSend_R_HOMERUNMODE_TICKET()
	{
		Net.GProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}

	void OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_A_HOMERUNMODE_TICKET(reader);
		// Only one of the two sub-scenes can be current, and whichever is showing refreshes its
		// ticket display on success.
		if(null != mainScene)
		{
			if(n.isOK == true)
			{
				mainScene.UpdateTicketInfo();
			}
		}
		else if(null != startScene)
		{
			if(n.isOK == true)
			{
				startScene.UpdateTicketInfo();
			}
		}
	}

	void OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
	{
		Net.Result n = Net.GProtocol.OnRecv_E_HOMERUNMODE_REWARD(reader);
		if(true != n.isOK) {return;}

		// The money line is added first and ends with a newline, and item lines follow as "itemID
		// = count" pairs; nothing is logged when the weekly info or its reward item info is null.
		Homerun.WeeklyRewardInfo weeklyInfo = homerunMgr.GetWeeklyRewardInfo();
		if(null != weeklyInfo)
		{
			string rewardItemInfo = string.Empty;

			if(null != weeklyInfo.rewardItemInfo)
			{
				if(0 < weeklyInfo.rewardMoney)
				{
					ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
					if(null != data)
					{
						rewardItemInfo += string.Format("{0} = {1}\n", data.uID, weeklyInfo.rewardMoney);
					}
				}

				Homerun.RewardInfo rewardInfo = weeklyInfo.rewardItemInfo;
				int childCount = rewardInfo.GetRewardItemCount();
				for(int i = 0; i < childCount; ++i)
				{
					ItemUnitEx itemInfo = rewardInfo.lstRewardItem[i];
					if(null == itemInfo) {continue;}
					if(rewardItemInfo.Length != 0)
						rewardItemInfo += string.Format("\n{0} = {1}", itemInfo.itemID, itemInfo.itemCount);
					else
						rewardItemInfo += string.Format("{0} = {1}", itemInfo.itemID, itemInfo.itemCount);
				}

				Log.LogSystem.OnSend_HomerunEnd_Log(rewardItemInfo);
			}
		}

		// Runs whenever parsing succeeded, even if no weekly info was available to log.
		MainTopUI.RefreshMyMoney();
		HomerunWeeklyRewardBoxUI.OpenDialog();
	}

	public void OnSend_R_HOMERUNMODE_START()
	{
		Net.GProtocol.OnSend_R_HOMERUNMODE_START(homerunMgr.GetGameSetInfo());
	}

	void OnRecv_A_HOMERUNMODE_START(PacketRead reader)
	{
  		// Unlocks the start request and hides the waiting overlay before parsing, so every result
  		// code, including failures, leaves the UI usable again.
  		Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
		WaitingUI.Active(false);

		Net.Result n = Net.GProtocol.OnRecv_A_HOMERUNMODE_START(reader);

		switch(n.server)
		{
		case GameResultCode.HOMERUN_BUFF_ITEM_NO_EXIST:
			{
				// A missing buff item returns the player to the main sub-scene once they press Ok,
				// while a missing count only shows a notice.
				MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Notification, Manage.Utility.GetString(914000), Manage.Utility.GetString(914045));
				break;
			}

		case GameResultCode.HOMERUN_BUFF_ITEM_NO_COUNT:
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, Manage.Utility.GetString(914000), Manage.Utility.GetString(914043));
				break;
			}

		case GameResultCode.HOMERUN_NO_CURRENCY:
			{
				MessageUI.Active(914044, -1);
				break;
			}

		case GameResultCode.SUCCESS:
			{
				// The server took a free ticket, else a held one: the counts follow.
				System.Collections.Generic.List<ItemData> held;
				if (0 < homerunMgr.GetBaseInfo().freeTicketCount)
					homerunMgr.GetBaseInfo().freeTicketCount--;
				else if (itemMgr.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.HomerunTicket, out held))
					itemMgr.UseItem(held[0].nUniqueID);
				Homerun.GameSetInfo gameinfo = homerunMgr.GetGameSetInfo();
				// The match starts only when game settings exist and MatchStart returns true;
				// otherwise the ticket has already been deducted above and an error box is shown.
				if(null != gameinfo && true == homerunMgr.MatchStart())
				{
					PlayerBase pb = Manage.Utility.FindPlayerCard(gameinfo.selectBatterUniqueID);
					if(null != pb)
					{
						string buffIDs = string.Empty;
						// Gathers the enabled buff types 0 to 3 as 1-based IDs joined by commas;
						// for example, with types 0 and 2 on, buffIDs becomes "1,3".
						for(int i= 0; i < 4; ++i)
						{
							if(true == gameinfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i))
							{
								if(buffIDs.Length != 0)
									buffIDs += string.Format(",{0}", i + 1);
								else
									buffIDs = (i + 1).ToString();
							}
						}

						int id = pb.playerID;
						string overall = pb.overall.ToString();
						Log.LogSystem.OnSend_HomerunMatchStart_Log(id.ToString(), overall, pb.playerEnchant.ToString(), buffIDs);
					}

					// Sets the manager state to Playing and the match mode before the gameplay
					// scene loads, since that scene starts with whatever state is set here.
					homerunMgr.OnStatus(Homerun.HomerunState.Playing);
					GameData.OnMatchMode(Match.GameMode.HomerunMode);
					AppSound.StopBGMSound();
					MainTopUI.Active(false);
					AppScene.Load(SceneType.GamePlayScene);
				}
				else
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(914000), Manage.Utility.GetString(914042));
				}
				MainTopUI.RefreshMyMoney();
				break;
			}

		default:
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(914000), Manage.Utility.GetStringFormat(914046, n));
				break;
			}
		}
	}

	public void OnSend_R_HOMERUNMODE_END(int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int[] specialBallList)
	{
		Net.GProtocol.OnSend_R_HOMERUNMODE_END(recordPoint, recordHomrun, recordCombo, recordDistance, playerInvenUID, specialBallList);
	}

	void OnRecv_A_HOMERUNMODE_END(PacketRead reader)
	{
		Homerun.ResultInfo resultInfo = null;
		Homerun.RewardInfo rewardInfo = null;

		// resultInfo and rewardInfo start as null and are filled in by the parser through ref.
		Net.Result n = Net.GProtocol.OnRecv_A_HOMERUNMODE_END(reader, ref resultInfo, ref rewardInfo);

		switch(n.server)
		{
		default:
			{
				// Every failure code takes the player back to the main sub-scene after Ok; the
				// listed codes only change the dialog's notice type.
				MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Alert, Manage.Utility.GetString(914000), Manage.Utility.GetStringFormat(914046,n.server));
				break;
			}

		case GameResultCode.HOMERUN_BUFF_ITEM_NO_COUNT:
			{
				MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Question, Manage.Utility.GetString(914000), Manage.Utility.GetStringFormat(914046,n.server));
				break;
			}

		case GameResultCode.HOMERUN_NO_CURRENCY:
			{
				MessageBoxUI.Open(MsgType.Ok, OnGoToHomerunMainScene, NotiType.Question, Manage.Utility.GetString(914000), Manage.Utility.GetStringFormat(914046,n.server));
				break;
			}
	
		case GameResultCode.SUCCESS:
			{
				Homerun.GameSetInfo gameinfo = homerunMgr.GetGameSetInfo();
				if(gameinfo != null)
				{
					PlayerBase pb = Manage.Utility.FindPlayerCard(gameinfo.selectBatterUniqueID);
					if(null != pb)
					{
						int id = pb.playerID;
						string overall = pb.overall.ToString();
						string rewardItemInfo = string.Empty;
						// Builds the same newline-separated "itemID = count" list as the weekly
						// reward log, then sends it with the batter's stats and the match record.
						for(int i = 0; i < rewardInfo.GetRewardItemCount(); ++i)
						{
							ItemUnitEx itemInfo = rewardInfo.lstRewardItem[i];
							if(rewardItemInfo.Length == 0)
								rewardItemInfo += string.Format("{0} = {1}", itemInfo.itemID, itemInfo.itemCount);
							else
								rewardItemInfo += string.Format("\n{0} = {1}", itemInfo.itemID, itemInfo.itemCount);
						}
						Log.LogSystem.OnSend_HomerunMatchEnd_Log(id.ToString(), overall, pb.playerEnchant.ToString(),
							 resultInfo.point,
							 resultInfo.hrCount,
							 resultInfo.combo,
							 (int)resultInfo.distance,
							 rewardItemInfo);
					}
				}
				MainTopUI.RefreshMyMoney();
				AppSound.PlayUISound(UIEffectSound.Max, true);
				// Refreshes the result sub-scene through the state-checked accessor.
				resultScene.Refresh();
				break;
			}
		}
	}

	/// <summary>
	/// Message box callback: any button other than Ok leaves the current sub-scene as it is.
	/// </summary>
	public void OnGoToHomerunMainScene(MsgID id)
	{
		if(MsgID.Ok != id) {return;}

		// Sets the manager state to Main before changing the sub-scene.
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true);
	}
}
