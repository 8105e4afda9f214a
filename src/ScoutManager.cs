/*
 * Keeps the client-side scouter state: a list of scouter records keyed by btScoutKind, a separate
 * lobby list, the current selection (kind index, player index and Scouter record), the chosen
 * option ids, and a ScoutEventInfo that supplies discounts and free events. Initialize has to run
 * first, because most methods index lstScouter, selectedScouterOptionState or the event arrays
 * without a null check. SetSelectScouter sets the selected kind, and the name, icon, overall, sale
 * and free-event getters then read selectedScouterIndex. Event arrays are indexed by kind minus
 * one and the all-kind checks loop over kinds 1 to 4, so a selected index of 0 means no scouter.
 */
using System;
using System.Collections.Generic;

public class ScoutManager :Singleton<ScoutManager> {
	/// <summary>
	/// Three slots, one per SCOUTER_OPTION_TYPE cast to int; a value of 0 means the option is not
	/// chosen, and the cost check skips it.
	/// </summary>
	public int[] selectedScouterOptionState;

	public DateTime[] m_EnterSceneTime;
	public DateTime[] m_EnterLobbySceneTime;

	public List<Scouter> lstScouter { get; set; }
	public List<Scouter> lstLobbyScouter { get; set; }
	public SCOUT_STATE sceneState { get; private set; }
	public Scouter selectedScouter { get; set; }
	public int selectedScouterIndex { get; set; }
	public int selectedPlayerIndex { get; set; }
	public ScoutEventInfo scoutEventInfo { get; set; }
	public bool isLoaded_ScoutPacket { get; set; }

	/// <summary>
	/// Creates only the objects that are still null, so calling this again keeps the existing
	/// lists, option choices and event info. It always resets both indexes and the loaded flag.
	/// </summary>
	public void Initialize() {
		if(lstScouter == null) {
			lstScouter = new List<Scouter>();
		}

		if (lstLobbyScouter == null)
		{
			lstLobbyScouter = new List<Scouter>();
		}

		selectedScouterIndex = 0;
		selectedPlayerIndex = 0;
		if(selectedScouter == null) {
			selectedScouter = new Scouter();
		}

		if(selectedScouterOptionState == null) {
			selectedScouterOptionState = new int[3];
			for(int i = 0; i < 3; i++) {
				selectedScouterOptionState[i] = 0;
			}
		}

		if(scoutEventInfo == null) {
			scoutEventInfo = new ScoutEventInfo();
		}

		isLoaded_ScoutPacket = false;
	}

	/// <summary>
	/// Sets lstScouter to null, so Initialize must run again before any method that loops over it.
	/// The lobby list is emptied but the list object is kept.
	/// </summary>
	public void Destroy() {
		if(lstScouter != null) {
			lstScouter.Clear();
			lstScouter = null;
		}
		if(lstLobbyScouter != null) {
			lstLobbyScouter.Clear();
		}
		scoutEventInfo = null;
		selectedScouter = null;
	}

	public void Cleanup() {
		lstScouter.Clear();
	}

	public void OnStatus(SCOUT_STATE state) {
		sceneState = state;
	}

	/// <summary>
	/// The index is stored even when no record matches. In that case selectedScouter becomes null,
	/// so IsEnableScoutBySelectedScouter returns false and GetSelectedScoutPlayer returns null.
	/// </summary>
	public void SetSelectScouter(byte scouterKind) {
		selectedScouterIndex = scouterKind;
		for(int i = 0; i < lstScouter.Count; i++) {
			if(lstScouter[i].btScoutKind == scouterKind) {
				selectedScouter = lstScouter[i];
				return;
			}
		}
		selectedScouter = null;
	}

	/// <summary>
	/// Matches btPlayerIndex against selectedPlayerIndex, not the player's position in
	/// lstPlayerData.
	/// </summary>
	public ScouterPlayer GetSelectedScoutPlayer() {
		if(selectedScouter == null) {
			return null;
		}

		foreach(ScouterPlayer player in selectedScouter.lstPlayerData) {
			if(player.btPlayerIndex == selectedPlayerIndex) {
				return player;
			}
		}
		return null;
	}

	public string GetSelectedScouterName() {
		string strName = string.Empty;
		// Any index without a case, such as 0 when nothing is selected, returns the empty string.
		switch(selectedScouterIndex) {
			case (int)SCOUTER_KIND.AMATEUR:
				strName = Manage.Utility.GetString(931003);
				break;
			case (int)SCOUTER_KIND.EXPERT:
				strName = Manage.Utility.GetString(931004);
				break;
			case (int)SCOUTER_KIND.ELITE:
				strName = Manage.Utility.GetString(931001);
				break;
			case (int)SCOUTER_KIND.LEGENDARY:
				strName = Manage.Utility.GetString(931002);
				break;
		}
		return strName;
	}

	/// <summary>
	/// Adds the event bonus to the range from the first table row with the selected kind. For
	/// example, a row of 60–70 with an event min of 5 and max of 3 formats as 65 and 73. Returns an
	/// empty string when no row matches.
	/// </summary>
	public string GetSelectedScouterOverall() {
		List<ManageScoutSendData> lstData = ManageScoutSendTBL.GetDataList();
		int nOverallMin = 0;
		int nOverallMax = 0;

		foreach(ManageScoutSendData data in lstData) {
			if(data.nScoutKind == selectedScouterIndex) {
				if(scoutEventInfo != null) {
					nOverallMin = scoutEventInfo.GetEventScoutOverallMinByType((byte)selectedScouterIndex);
					nOverallMax = scoutEventInfo.GetEventScoutOverallMaxByType((byte)selectedScouterIndex);
				}
				return string.Format(StringData.GetStringByStrKey("overall 넘버즈"), data.nOverallMin + nOverallMin, data.nOverallMax + nOverallMax);
			}
		}
		return string.Empty;
	}

	public string GetSelectedScoutIconName() {
		string iconName = string.Empty;
		switch(selectedScouterIndex) {
			case (int)SCOUTER_KIND.AMATEUR:
				iconName = "icon_scout_1";
				break;
			case (int)SCOUTER_KIND.EXPERT:
				iconName = "icon_scout_2";
				break;
			case (int)SCOUTER_KIND.ELITE:
				iconName = "icon_scout_3";
				break;
			case (int)SCOUTER_KIND.LEGENDARY:
				iconName = "icon_scout_4";
				break;
		}
		return iconName;
	}

	public bool IsEnableScoutBySelectedScouter() {
		if(selectedScouter == null) {
			return false;
		}
		// A scout is possible only while the selected scouter's nExpireSecond is above zero.
		if(0 < selectedScouter.nExpireSecond) {
			return true;
		} else {
			return false;
		}
	}

	public void SetSelectedScouterOptionStateByType(SCOUTER_OPTION_TYPE type, int id) {
		// Writes are ignored while no scouter is selected; passing id 0 clears the option.
		if(selectedScouterIndex == 0) {
			return;
		}
		selectedScouterOptionState[(int)type] = id;
	}

	public int[] GetSelectedScouterOptionState() {
		return selectedScouterOptionState;
	}

	public int GetSelectedScouterOptionState(SCOUTER_OPTION_TYPE type) {
		if(selectedScouterIndex == 0) {
			return 0;
		}
		return selectedScouterOptionState[(int)type];
	}

	/// <summary>
	/// Adds each chosen option's discounted cost to the caller's running totals instead of
	/// resetting them. Cost type 1 goes to gameMoney and any other type goes to cash. Returns false
	/// and adds nothing when no scouter is selected.
	/// </summary>
	public bool CheckSelectedScouterOptionCostAll(ref int gameMoney, ref int cash) {
		int nOption = 0;
		int nCostType = 0;
		int nOptionCost = 0;
		byte optionSale = 0;
		if(selectedScouterIndex == 0) {
			return false;
		}
		for(nOption = 0; nOption < 3; nOption++) {
			if(selectedScouterOptionState[nOption] == 0) {
				continue;
			}
			nCostType = 0;
			nOptionCost = ManageScoutOptionTBL.GetOptionCostByType((SCOUTER_OPTION_TYPE)nOption, out nCostType);
			// Reset for each option so that one option's sale is not applied to the next when the
			// event lookup leaves the value unchanged.
			optionSale = 0;
			// With no event info the ?. skips the call and the sale stays 0, so the full cost is
			// charged.
			scoutEventInfo?.IsActiveOptionEventByType((SCOUTER_OPTION_TYPE)nOption, ref optionSale);
			if(nCostType == 1) {
				// The discount is truncated toward zero: a cost of 999 at 15% gives 149.85, which
				// becomes 149, so 850 is charged.
				gameMoney += nOptionCost - (int)(nOptionCost * (optionSale / 100f));
			} else {
				cash += nOptionCost - (int)(nOptionCost * (optionSale / 100f));
			}
		}
		return true;
	}

	public void ResetSelectedScouterOptionState() {
		for(int i = 0; i < 3; i++) {
			selectedScouterOptionState[i] = 0;
		}
	}

	public ScoutFreeEvent GetSelectedScoutFreeEvent() {
		return GetScoutFreeEvent((byte)selectedScouterIndex);
	}

	public bool IsActiveSelectedScoutFreeEvent() {
		return IsScoutFreeEvent((byte)selectedScouterIndex);
	}

	public byte GetSelectedScoutDispatchSale() {
		return GetScoutDispatchSaleByKind((byte)selectedScouterIndex);
	}

	public byte GetSelectedScoutOptionEventSale(SCOUTER_OPTION_TYPE type) {
		return GetScoutOptionEventSaleByType(type);
	}

	/// <summary>
	/// Replaces the record with the same kind or appends a new one, so the list holds one record
	/// per kind. Does nothing if Destroy has already nulled the list.
	/// </summary>
	public void AddScouterInfo(Scouter info) {
		if(lstScouter == null) {
			return;
		}
		for(int i = 0; i < lstScouter.Count; i++) {
			if(lstScouter[i].btScoutKind == info.btScoutKind) {
				lstScouter[i] = info;
				return;
			}
		}
		lstScouter.Add(info);
	}

	/// <summary>
	/// Replaces a matching record and also makes it the selection. When no record matches, neither
	/// the list nor the selection changes.
	/// </summary>
	public void RefreshScouterInfo(Scouter info) {
		for(int i = 0; i < lstScouter.Count; i++) {
			if(lstScouter[i].btScoutKind == info.btScoutKind) {
				selectedScouter = info;
				lstScouter[i] = info;
				break;
			}
				
		}
	}

	public int GetScouterCount() {
		if(lstScouter == null) {
			return 0;
		}
		return lstScouter.Count;
	}

	public Scouter GetScouterByKind(byte scoutKind) {
		foreach(Scouter scouter in lstScouter) {
			if(scouter.btScoutKind == scoutKind) {
				return scouter;
			}
		}
		return null;
	}

	/// <summary>
	/// Marks every player in that kind whose btPlayerIndex matches and selects that kind's scouter.
	/// btScoutCount is then set on whichever scouter is selected after the loop.
	/// </summary>
	public void CompleteScoutPlayer(byte scoutKind, byte playerIndex) {
		int nPlayerIndex;
		for( int i = 0; i< lstScouter.Count; i++) {
			if(lstScouter[i].btScoutKind == scoutKind) {
				for(nPlayerIndex = 0; nPlayerIndex < lstScouter[i].lstPlayerData.Count; nPlayerIndex ++) {
					if(lstScouter[i].lstPlayerData[nPlayerIndex].btPlayerIndex == playerIndex) {
						lstScouter[i].lstPlayerData[nPlayerIndex].IsScoutComplete = 1;
						selectedScouter = lstScouter[i];
					}
				}
			}
		}
		selectedScouter.btScoutCount = 1;
	}

	public void SetScoutListBreak(byte scoutKind) {
		// The index is cleared before removal, but selectedScouter still refers to the old record.
		selectedScouterIndex = 0;
		for(int i = 0; i < lstScouter.Count; i++) {
			if(scoutKind == lstScouter[i].btScoutKind) {
				if( i < lstScouter.Count ) {
					lstScouter.Remove(lstScouter[i]);
					return;
				}
			}
		}
	}

	/// <summary>
	/// The new info replaces the old one only when an object already exists, which in practice
	/// means after Initialize.
	/// </summary>
	public void AddScoutEventInfo(ScoutEventInfo info) {
		if(scoutEventInfo == null) {
			return;
		}
		scoutEventInfo = info;
	}

	public ScoutEventInfo GetEventInfo() {
		if(scoutEventInfo == null) {
			return null;
		}
		return scoutEventInfo;
	}

	public void SetScouterEventInfo(byte scoutKind, ScouterEvent eventData) {
		if(scoutEventInfo == null) {
			return;
		}
		if(scoutEventInfo.lstEvent == null) {
			return;
		}
		// Kinds start at 1, so kind 1 writes slot 0.
		scoutEventInfo.lstEvent[scoutKind - 1] = eventData;
	}

	public ScouterEvent GetScouterEventInfo(byte scoutKind) {
		if(scoutEventInfo == null) {
			return null;
		}
		if(scoutEventInfo.lstEvent == null) {
			return null;
		}
		return scoutEventInfo.lstEvent[scoutKind - 1];
	}

	/// <summary>
	/// Each missing layer gives 0, meaning no discount, so callers can compare the result with zero
	/// directly.
	/// </summary>
	public byte GetScoutDispatchSaleByKind(byte scoutKind) {
		ScouterEvent scouterEvent = null;
		if(scoutEventInfo == null) {
			return 0;
		}
		if(scoutEventInfo.lstEvent == null) {
			return 0;
		}
		scouterEvent = GetScouterEventInfo(scoutKind);
		if(scouterEvent == null) {
			return 0;
		}
		return scouterEvent.dispatchSalePer;
	}

	/// <summary>
	/// Checks kinds 1 to 4, the same range the event arrays are indexed by.
	/// </summary>
	public bool IsActiveScoutDispatchSaleByAllKind() {
		for(int i = 0; i < 4; i++) {
			if( 0 < GetScoutDispatchSaleByKind((byte)(i + 1)) ) {
				return true;
			}
		}
		return false;
	}

	public ScouterOptionEvent GetScoutOptionEventByType(SCOUTER_OPTION_TYPE type) {
		if(scoutEventInfo == null) {
			return null;
		}
		if(scoutEventInfo.lstOptionEvent == null) {
			return null;
		}
		// The option type's integer value is the slot index in lstOptionEvent.
		return scoutEventInfo.lstOptionEvent[(int)type];
	}

	public void AddScoutOptionEventInfo(SCOUTER_OPTION_TYPE type, byte optionSale) {
		if(scoutEventInfo == null) {
			return;
		}
		if(scoutEventInfo.lstOptionEvent == null) {
			return;
		}
		// Only an existing event slot gets its sale updated; an empty slot stays empty.
		if(scoutEventInfo.lstOptionEvent[(int)type] == null) {
			return;
		}
		scoutEventInfo.lstOptionEvent[(int)type].optionSale = optionSale;
	}

	public byte GetScoutOptionEventSaleByType(SCOUTER_OPTION_TYPE type) {
		ScouterOptionEvent scouterOptionEvent = GetScoutOptionEventByType(type);
		if(scouterOptionEvent == null) {
			return 0;
		}
		return scouterOptionEvent.optionSale;
	}

	public bool IsActiveScoutOptionEvent() {
		for(int i = 0; i < 3; i++) {
			if( 0 < scoutEventInfo.lstOptionEvent[i].optionSale ) {
				return true;
			}
		}
		return false;
	}

	public void SetScoutFreeEvent(byte scoutKind, ScoutFreeEvent freeEvent) {
		if(scoutEventInfo == null) {
			return;
		}
		// Only a slot that already holds an event is overwritten, so a null slot is never filled
		// here.
		if(scoutEventInfo.lstFreeEvent[scoutKind - 1] == null ) {
			return;
		}
		scoutEventInfo.lstFreeEvent[ scoutKind - 1 ] = freeEvent;
	}

	public ScoutFreeEvent GetScoutFreeEvent(byte scoutKind) {
		if(scoutEventInfo == null) {
			return null;
		}
		return scoutEventInfo.lstFreeEvent[ scoutKind - 1 ];
	}

	/// <summary>
	/// A kind counts as active when it is flagged free or still has nonzero remaining time, even if
	/// the flag is false.
	/// </summary>
	public bool IsScoutFreeEvent(byte scoutKind) {
		if(scoutEventInfo == null) {
			return false;
		}
		if(scoutEventInfo.lstFreeEvent[ scoutKind - 1 ] == null ) {
			return false;
		}
		if(scoutEventInfo.lstFreeEvent[ scoutKind - 1 ].isFreeEvent == true ) {
			return true;
		} else if(scoutEventInfo.lstFreeEvent[ scoutKind - 1 ].eventRemainTime != 0 ) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsActiveFreeEventByAllKind() {
		int nScoutKind = 0;
		for( nScoutKind = 0; nScoutKind < 4; nScoutKind++) {
			if(IsScoutFreeEvent((byte)(nScoutKind + 1)) == true ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same replace-or-append rule as AddScouterInfo, but for the lobby list.
	/// </summary>
	public void RefreshLobbyScouterInfo(Scouter info) {
		if(lstLobbyScouter == null) {
			return;
		}
		for(int i = 0; i < lstLobbyScouter.Count; i++) {
			if(lstLobbyScouter[i].btScoutKind == info.btScoutKind) {
				lstLobbyScouter[i] = info;
				return;
			}
		}
		lstLobbyScouter.Add(info);
	}

	public int GetLobbyScouterCount() {
		if(lstLobbyScouter == null) {
			return 0;
		}
		return lstLobbyScouter.Count;
	}

	public Scouter GetLobbyScouterByKind(byte scoutKind) {
		foreach(Scouter scouter in lstLobbyScouter) {
			if(scouter.btScoutKind == scoutKind) {
				return scouter;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes only the first record with that kind.
	/// </summary>
	public void RemoveLobbyScouterInfo(byte scoutKind)
	{
		for (int i = 0; i < lstLobbyScouter.Count; i++)
		{
			if (lstLobbyScouter[i].btScoutKind == scoutKind)
			{
				Scouter scouter = lstLobbyScouter[i];                   
				lstLobbyScouter.Remove(scouter);                                  
				return;
			}
		}
	}

	/// <summary>
	/// Has the Comparison&lt;Scouter&gt; shape, so it can be passed to List.Sort to order records
	/// by ascending kind.
	/// </summary>
	public int CompareByScoutKind(Scouter left, Scouter right) {
		if(left.btScoutKind < right.btScoutKind) {
			return -1;
		}
		else if(left.btScoutKind > right.btScoutKind) {
			return 1;
		}
		else {
			return 0;
		}                                       
	}                           
}
