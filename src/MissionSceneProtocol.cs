/*
 * Routes packets received while the mission scene is active to handlers for the lobby, daily
 * missions, achievements, collections, club missions and trophies, and passes every other packet
 * type on to GlobalProtocol. Most handlers parse the packet through GProtocol, then refresh the
 * matching sub-scene found through scene.sceneMgr, open reward or notice dialogs, refresh the top
 * currency bar and send logs. Initialize must succeed before any packet arrives, because it stores
 * the scene the handlers dereference and registers OnRecvMessage as the receive callback; Destroy
 * clears the scene and hands the callback back to GlobalProtocol. The OnSend methods pass straight
 * through to GProtocol, and their answers arrive through the matching OnRecv handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using System;
using Club;

public class MissionSceneProtocol : IProtocol
{
    /// <summary>
    /// Set by Initialize and cleared by Destroy; every handler reaches sub-scenes through it.
    /// </summary>
    MissionScene scene { get; set; }

    NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }

    UserBase userBase
    {
        get { return Singleton<UserBase>.Inst; }
    }

    /// <summary>
    /// Returns the current sub-scene only while the active sub-scene type is ClubMission, otherwise
    /// null, so a club reply that arrives after the player has moved elsewhere touches no UI.
    /// </summary>
    ClubMission clubMissionScene
    {
        get { 
            if(scene.sceneMgr.currentScene == MissionSubScene.Type.ClubMission)
            {
                return scene.sceneMgr.currentObject as ClubMission;
            }

            return null;
        }
    }
    /// <summary>
    /// Returns false and logs an error when obj is not a MissionScene; in that case the receive
    /// callback is never registered, so packets keep going to whichever handler was registered
    /// before.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as MissionScene;
        if (scene == null)
        {
            Debug.LogError("scene == null");
			return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    /// <summary>
    /// Clears the scene, then puts GlobalProtocol back as the receive callback, so packets arriving
    /// afterwards are no longer routed through the scene-specific handlers.
    /// </summary>
    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    /// <summary>
    /// Chooses a handler by packet type; E_GOOGLE_ACHIEVEMENT is consumed here by an empty handler
    /// and so never reaches GlobalProtocol.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {

            case PROTOCOL_TYPE.A_MISSION_LOBBY_INFO:
                OnRecv_A_MISSION_LOBBY_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_INFO:
                OnRecv_A_DAILY_MISSION_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_REWARD:
                OnRecv_A_DAILY_MISSION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD:
                OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader);
                break;
            case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT:
                OnRecv_E_GOOGLE_ACHIEVEMENT(reader);
                break;
            case PROTOCOL_TYPE.A_ACHIEVEMENT_INFO:
                OnRecv_A_ACHIEVEMENT_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD:
                OnRecv_A_ACHIEVEMENT_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_COLLECTION_REWARD:
                OnRecv_A_COLLECTION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_TROPHY_RANKING_LIST:
                OnRecv_A_TROPHY_RANKING_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_TROPHY_INFO:
                OnRecv_A_TROPHY_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_MISSION_INFO:
                OnRecv_A_CLUB_MISSION_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_MISSION_REWARD:
                OnRecv_A_CLUB_MISSION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_WEEKLY_MISSION_REWARD:
                OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(reader);
                break;
            // Anything this scene does not handle still gets the shared processing, because this
            // callback replaces the global one while the scene is open.
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    #region Recv
    #region Lobby
    public void OnSend_A_MISSION_LOBBY_INFO()
    {
        GProtocol.OnSend_A_MISSION_LOBBY_INFO();
    }

    public void OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader)
    {
        int dayRemainCount, weekendRemainCount;
        int point;

        // The three counts come out of the packet and go unchanged into the lobby sub-scene's
        // Refresh.
        GProtocol.OnRecv_A_MISSION_LOBBY_INFO(reader, out dayRemainCount, out weekendRemainCount, out point);

        MissionLobby missionLobbyScene = scene.sceneMgr.Find(MissionSubScene.Type.Lobby) as MissionLobby;
        missionLobbyScene.Refresh(dayRemainCount, weekendRemainCount, point);
    }
    #endregion
    #region Daily
    public void OnSend_R_DAILY_MISSION_INFO()
    {
        GProtocol.OnSend_R_DAILY_MISSION_INFO();
    }

    void OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_DAILY_MISSION_INFO(reader);
        // Only a successful reply makes the daily sub-scene re-read its data; a failed one is
        // dropped without a log.
        if (result.isOK)
        {
            DailyMission dailyMissionScene = scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
            dailyMissionScene.RecvInfo();
        }
    }

    public void OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
    {
        GProtocol.OnSend_R_DAILY_MISSION_REWARD(nMissionUID);		
    }

    void OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader)
    {
        Result result;

        List<MissionDailyData> infos = null;
        // GProtocol fills infos through the ref parameter with one entry per mission whose reward
        // was granted.
        result = GProtocol.OnRecv_A_DAILY_MISSION_REWARD(reader, ref infos);

       
        if (result.isOK)
        {
            DailyMission dailyMissionScene = scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
            dailyMissionScene.RecvInfo();
			
			// Builds one ItemUnitEx per rewarded mission from its reward item and count, so
			// claiming three missions shows a three-entry list in a single dialog.
			List<ItemUnitEx> rewardItem = new List<ItemUnitEx> ();

			for (int i = 0; i < infos.Count; ++i) 
			{
				rewardItem.Add (new ItemUnitEx (infos [i].m_data.nReward_Item, infos [i].m_data.nReward_Count));
			}

			MessageItemBoxUI.OpenDialog (rewardItem, new List<PlayerBase> (), MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString (952003));

			MainTopUI.RefreshMyMoney ();

			// The log goes out per mission after the dialog is open, each entry sending the
			// mission UID, its reward item and count.
			for (int i = 0; i < infos.Count; ++i)
			{
				Log.LogSystem.OnSend_ItemGet_DailyMission_Log (infos [i].m_data.nUID , "Mission_DailyMission", infos [i].m_data.nReward_Item, infos [i].m_data.nReward_Count);
			}
        }
        else
            Debug.LogErrorFormat("[MissionSceneProtocol:OnRecv_A_DAILY_MISSION_REWARD]Result Code : {0}", result.ToString());

    }

    public void OnSend_R_DAILY_MISSION_EVENT_REWARD()
    {
        GProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();		
    }

    void OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader)
    {
        Result result;

        ItemUnitEx eventReward = null;
        // eventReward is filled through ref and used only on success.
        result = GProtocol.OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader, ref eventReward);

        
        if (result.isOK)
        {
            DailyMission dailyMissionScene = scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
            dailyMissionScene.RecvInfo();

            MessageItemBoxUI.OpenDialog (MessageItemBoxUI.TYPE.Item ,eventReward.itemID, eventReward.itemCount ,MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString (952003));

            MainTopUI.RefreshMyMoney();
        }
        else
            Debug.LogErrorFormat("[MissionSceneProtocol:OnRecv_A_DAILY_MISSION_REWARD]Result Code : {0}", result.ToString());

    }
    #endregion

    #region Achievement
    public void OnSend_R_ACHIEVEMENT_INFO()
    {
        GProtocol.OnSend_R_ACHIEVEMENT_INFO();
    }

    void OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
    {
        var ret = GProtocol.OnRecv_A_ACHIEVEMENT_INFO(reader);
        if (ret.isOK)
        {
            Achievement achievementScene = scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement;
            achievementScene.Refresh();
        }

    }

    public void OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
    {
        GProtocol.OnSend_R_ACHIEVEMENT_REWARD(nAchieveUID, btLevel);		
    }

    void OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader)
    {
        Result result;

        List<AchievementData> achievementRewardData = null;
        result = GProtocol.OnRecv_A_ACHIEVEMENT_REWARD(reader, ref achievementRewardData);
		
        if (result.isOK)
        {
            // The 1 is just the starting capacity; the list grows with each reward added.
            List<ItemUnitEx> rewardItem = new List<ItemUnitEx>(1);
				for (int i = 0; i < achievementRewardData.Count; ++i)
				{
                if (achievementRewardData[0].missionAchieveData == null)
                    continue;

               // Subtracts one from the clear level to get an array index and clamps it below at
               // 0, so clear level 3 reads slot 2 and clear level 0 reads slot 0.
               int index = Mathf.Clamp(achievementRewardData[i].nClearLevel - 1, 0, MissionAchievementData.maxLevel);
        
                   rewardItem.Add(new ItemUnitEx(achievementRewardData[i].missionAchieveData.nReward_Item[index], achievementRewardData[i].missionAchieveData.nReward_Count[index]));
				}

                // Server codes 1 and 2 show their own notice and return, which skips the reward
                // dialog, the achievement refresh and the currency refresh.
                ushort server = result.server;
                if (server == 1)
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952005);
                    return;
                }
                else if (server == 2)
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952006);
                    return;
                }

				// Only the first reward is shown, with text built from the first entry's mission
				// name and the condition value for its clear level.
				if( rewardItem.Count > 0 )
				{
                var missionData = achievementRewardData[0].missionAchieveData;
                int index = achievementRewardData[0].nClearLevel - 1;
                string str = string.Format(StringData.GetStringByStrKey("FORMAT_ACHIEVE_CLEAR"), Manage.Utility.GetString(missionData.szMission_Small_Name), Manage.Utility.GetStringFormat(missionData.szMission_Text, new object[] { missionData.nMission_Condition[index].ToString() }));
				MessageItemBoxExUI.OpenDialog( rewardItem[0].itemID, rewardItem[0].itemCount,MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString (952003),str, Manage.Utility.GetString (991060));
				}



            // Refreshing after the dialog is opened updates the achievement list behind it.
            Achievement achievementScene = scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement;
            achievementScene.Refresh();

            MainTopUI.RefreshMyMoney();
        }

        else
            Debug.LogErrorFormat("[MissionSceneProtocol:OnRecv_A_ACHIEVEMENT_REWARD]Result Code : {0}", result.ToString());

    }
    #endregion
    #region Collection
    public void OnSend_R_COLLECTION_REWARD(int InputCollectionID)
    {
        GProtocol.OnSend_R_COLLECTION_REWARD(InputCollectionID);
    }

    void OnRecv_A_COLLECTION_REWARD(PacketRead reader)
    {
        int CollectionID = 0;

        // The collection ID comes back through ref and is used only for the success log.
        Result result = GProtocol.OnRecv_A_COLLECTION_REWARD(reader, ref CollectionID);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953002);

            Collection collectionScene = scene.sceneMgr.Find(MissionSubScene.Type.Collection) as Collection;
            collectionScene.Refresh();

            // Called after the collection refresh on every successful reward.
            userBase.InitPrevExchange();

            Log.LogSystem.OnSend_Collection_Log(CollectionID);
        }
        else
        {
            // Failure codes 1 and 2 each show their own notice; any other code is only logged.
            ushort server = result.server;

            if (server == 1)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953003);
                return;
            }

            if (server == 2)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953009);
                return;
            }

            Debug.LogErrorFormat("[MissionSceneProtocol:OnRecv_A_DAILY_MISSION_REWARD]Result Code : {0}", result.ToString());
        }
    }
    #endregion


    #region Google-Achievement
    /// <summary>
    /// Consumes the packet without reading it.
    /// </summary>
    void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader) { }
    #endregion
    #region Club-Daily
    public void OnSend_R_CLUB_MISSION_INFO()
    {
        GProtocol.OnSend_R_CLUB_MISSION_INFO();
    }

    void OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_MISSION_INFO(reader);

        ushort server = result.server;


        // Server codes other than 0 send the player back to the lobby, code 1 with its own notice; 0
        // is success and reapplies the club mission UI.
        if (server > 1)
        {
			// Leaving for the lobby comes before the notice, and the server code is formatted into
			// string 970093 so the player sees the number.
			scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);

			string str = Manage.Utility.GetStringFormat(970093,result.server);
			MessageUI.Active(str, -1, true, false);
        }
        else if (server == 1)
        {
			scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
			MessageUI.Active(970234, -1, true, false);
        }
        else
        {
            //Success
            if (clubMissionScene != null)
            {
                // Reapplies the club mission UI from the data GProtocol has just parsed, also when
                // this reply follows a reward claim.
                clubMissionScene.ui.Apply();
            }
        }
    }
    public void OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
    {
        GProtocol.OnSend_R_CLUB_MISSION_REWARD(dailyUIDs);
    }

    void OnRecv_A_CLUB_MISSION_REWARD(PacketRead reader)
    {

		List<ItemUnitEx> items = null;
		List<int> missionUIDs;
		List<Club.MissionReward> missions;
		List<Club.MissionReward> addMissions;
		int exp;
		int level;

		// The three lists are parallel: missions[i] and addMissions[i] are the rewards for
		// missionUIDs[i], and exp is the same for every mission in the reply.
		Result result = GProtocol.OnResv_A_CLUB_MISSION_REWARD (reader, out missionUIDs , out missions ,out addMissions, out exp, out level);
	

		ushort server = result.server;

		// Only code 0 creates the item list and goes on; codes 1, 2 and others each show a notice
		// and return before any mission state changes, and code 1 also returns to the lobby.
		switch (server) {

		case 0:	
			items = new List<ItemUnitEx> ();
			break;
		
		case 1:			
			MessageUI.Active (970234, -1, true, false);
			scene.sceneMgr.Change (MissionSubScene.Type.Lobby, false);
			return;

		case 2:
			MessageUI.Active (953004, -1, true, false);
			return;

		default:
			MessageUI.Active (Manage.Utility.GetStringFormat (970093, result.server), -1, true, false);
			return;
		}

		for (int i = 0; i < missionUIDs.Count; i++) {

			MissionClubData data = MissionClubDailyTBL.GetData (missionUIDs [i]);

			Club.MissionReward addMission = missions [i];
			Club.MissionReward addAddMission = addMissions [i];
			// Both rewards must be present for a mission to add items, the additional reward
			// first; two missions with both rewards give four dialog entries.
			if (addMission != null && addAddMission != null) {
				items.Add(new ItemUnitEx(addAddMission.item.uID ,addAddMission.count));
				items.Add(new ItemUnitEx(addMission.item.uID ,addMission.count));
			}


			// Updates the mission's state in the daily list even when the table lookup failed; a
			// missing table row skips only the log below.
			Singleton<ClubManager>.Inst.mission.RefreshState (missionUIDs[i] , true , Singleton<ClubManager>.Inst.mission.lstDailyMission);

			if (data == null)
				continue;
				
			Log.LogSystem.OnSend_ClubMission_Log (Singleton<ClubManager>.Inst.userClub.clubBase.clubKey, missionUIDs [i], exp, data.expCount, Singleton<ClubManager>.Inst.userClub.clubBase.clubPoint, Singleton<ClubManager>.Inst.userClub.clubBase.actionPoint);
		
		}

		// Sorting waits until every claimed mission has its state updated, so the lists are
		// re-sorted once per reply.
		Singleton<ClubManager>.Inst.mission.SortDailyMission();
		Singleton<ClubManager>.Inst.mission.SortWeeklyMission();



		MessageItemBoxUI.OpenDialog (items, null, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString (955001));

		MainTopUI.RefreshMyMoney ();

		// Asks for fresh club mission info; its reply is handled by OnRecv_A_CLUB_MISSION_INFO,
		// which reapplies the club UI.
		OnSend_R_CLUB_MISSION_INFO ();

    }

    #endregion

    #region Club-Weekly
    public void OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
    {
        GProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(weeklyUIDs);
    }

    void OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader)
    {
		List<ItemUnitEx> items = null;
		List<int> missionUIDs;
		List<Club.MissionReward> missions;
		List<Club.MissionReward> addMissions;
		int exp;
		int level;

		// Same flow as the daily club reward, but it updates the weekly list and reads exp from
		// the weekly table's defaultData.
		Result result = GProtocol.OnResv_A_CLUB_WEEKLY_MISSION_REWARD (reader, out missionUIDs , out missions ,out addMissions, out exp, out level);

		switch (result.server) {

		case 0:
			items = new List<ItemUnitEx> ();
			break;

		case 1:
			MessageUI.Active (970234, -1, true, false);
			scene.sceneMgr.Change (MissionSubScene.Type.Lobby, false);
			return;	

		case 2:
			MessageUI.Active (953004, -1, true, false);
			return;

		default:
			MessageUI.Active (Manage.Utility.GetStringFormat (970093, result.server), -1, true, false);
			return;
		}
		

		// Indexes the three lists by i, so they must be the same length as missionUIDs.
		for (int i = 0; i < missionUIDs.Count; i++) {

			MissionClubWeeklyData data = MissionClubWeeklyTBL.GetData (missionUIDs [i]);

			Club.MissionReward addMission = missions [i];
			Club.MissionReward addAddMission = addMissions [i];
			if (addMission != null && addAddMission != null) {
				items.Add(new ItemUnitEx(addAddMission.item.uID ,addAddMission.count));
				items.Add(new ItemUnitEx(addMission.item.uID ,addMission.count));
			}



			// The weekly list is passed by its own field name as it stands.
			Singleton<ClubManager>.Inst.mission.RefreshState (missionUIDs[i] , true , Singleton<ClubManager>.Inst.mission.lstWeeklyMisiion);

			if (data == null)
				continue;

			Log.LogSystem.OnSend_ClubMission_Log (Singleton<ClubManager>.Inst.userClub.clubBase.clubKey, missionUIDs [i], exp, data.defaultData.expCount, Singleton<ClubManager>.Inst.userClub.clubBase.clubPoint, Singleton<ClubManager>.Inst.userClub.clubBase.actionPoint);

		}

		// Unlike the daily handler, the dialog and currency refresh come before the sort; both
		// list sorts run here as well.
		MessageItemBoxUI.OpenDialog (items, null, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString (955001));
		MainTopUI.RefreshMyMoney ();
		Singleton<ClubManager>.Inst.mission.SortDailyMission();
		Singleton<ClubManager>.Inst.mission.SortWeeklyMission();

		// The same info request as after a daily claim, so both club lists are reapplied from the
		// server.
		OnSend_R_CLUB_MISSION_INFO ();
    }

    #endregion

    #region Trophy
    public void OnSend_R_TROPHY_INFO()
    {
        GProtocol.OnSend_R_TROPHY_INFO();
    }

    void OnRecv_A_TROPHY_INFO(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_TROPHY_INFO(reader);

        // On success the trophy room sub-scene applies the trophy data parsed by GProtocol;
        // failures are ignored.
        if (result.isOK)
        {
            TrophyRoom trohyScene = scene.sceneMgr.Find(MissionSubScene.Type.TrophyRoom) as TrophyRoom;
            trohyScene.Apply();
        }
    }

    public void OnSend_R_TROPHY_RANKING_LIST(int trophyUID)
    {
        GProtocol.OnSend_R_TROPHY_RANKING_LIST(trophyUID);
    }

    void OnRecv_A_TROPHY_RANKING_LIST(PacketRead reader)
    {
        int trophyUID = 0;
        List<Trophy.TrophyRoomRankData> ranks;

        // trophyUID is read back through ref and ranks through out; both go to the ranking popup
        // only when the result is OK.
        Result result = GProtocol.OnRecv_A_TROPHY_RANKING_LIST(reader, ref trophyUID, out ranks);

        if (result.isOK)
        {
            TrophyRoomBoxUI.Open(trophyUID, ranks);
        }

    }
    #endregion
    #endregion
}
