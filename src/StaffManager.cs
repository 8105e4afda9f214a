/*
 * Keeps the player's staff cards in one StaffBaseList held by a singleton, and forwards building,
 * removing, lookup and filtered queries to it. Initialize must run before use: it empties the list
 * and loads the inventory count from the common table. isValid reports whether that count is
 * positive, and Destroy undoes both steps. Each filter query passes a predicate from StaffBaseList
 * to its GetStaffs. The predicate's delegate is cached in a static field, so it is created once
 * and shared by every caller.
 */
using System.Collections.Generic;

public class StaffManager : Singleton<StaffManager>
{
	/// <summary>
	/// Created with the field and never reassigned here; Initialize and Destroy only empty it, so a
	/// reference taken from staffs stays the same object across resets.
	/// </summary>
	private StaffBaseList lstStaff = new StaffBaseList(200);

	public StaffBaseList staffs { get { return lstStaff; } }
	/// <summary>
	/// Number of cards now in the list; it is separate from invenCount, which comes from the table
	/// or ResetInvenCount.
	/// </summary>
	public int staffCount { get { return staffs.cardCount; } }
	public int invenCount { get; private set; }

	/// <summary>
	/// True only when invenCount is above zero. It is false before Initialize, after Destroy, and
	/// after ResetInvenCount with zero or a negative value.
	/// </summary>
	public bool isValid { get { return invenCount > 0 ? true : false; } }

	/// <summary>
	/// Clears cards left from an earlier session before reading the default count, then returns
	/// isValid so the caller learns whether the table gave a positive value.
	/// </summary>
	public bool Initialize()
	{
		staffs.CleanUp();
		invenCount = GameCommonTBL.GetData(GameCommonData.TEAMMANAGE_INVENTORY_STAFF_DEFAULT);
		return isValid;
	}

	/// <summary>
	/// Sets invenCount back to zero so isValid stays false until Initialize runs again.
	/// </summary>
	public void Destroy()
	{
		staffs.CleanUp();
		invenCount = 0;
	}

	/// <summary>
	/// Overwrites invenCount with no range check; zero or below makes isValid false.
	/// </summary>
	public void ResetInvenCount(int count) { invenCount = count; }

	//------------------------------------------------------------------------------------------------
	public StaffBase BuildCard(int uniqueID, int staffID) { return staffs.BuildCard(uniqueID, staffID); }
	/// <summary>
	/// Passes 0 as the unique ID; what StaffBaseList does with 0 is decided inside its BuildCard.
	/// </summary>
	public StaffBase BuildCard(int staffID) { return staffs.BuildCard(0, staffID); }
	public StaffBase RemoveCard(int uniqueID) { return staffs.RemoveCard(uniqueID); }

	//------------------------------------------------------------------------------------------------
	public StaffBase FindCard(int uniqueID) { return staffs.FindCard(uniqueID); }
	/// <summary>
	/// Matches on the staff ID rather than the unique ID that FindCard uses; both go straight to
	/// the list.
	/// </summary>
	public StaffBase FindCard2CardID(int staffID) { return staffs.FindCard2CardID(staffID); }

	#region 스텝 & 코치 & 감독 & 선수 필터링
	/// <summary>
	/// Filled on the first call through the ?? assignment, so the IsStaff method group becomes a
	/// delegate once and later calls reuse it. Every cached delegate below follows the same
	/// pattern.
	/// </summary>
	private static StaffBaseList.dgIsEqualCard _dgStaffIsStaff;
	public List<StaffBase> GetStaffs()
	{
		return staffs.GetStaffs(_dgStaffIsStaff ?? ( _dgStaffIsStaff = StaffBaseList.IsStaff ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsManager;
	public List<StaffBase> GetManagers()
	{
		return staffs.GetStaffs(_dgStaffIsManager ?? ( _dgStaffIsManager = StaffBaseList.IsManager ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsCoach;
	public List<StaffBase> GetCoachs()
	{
		return staffs.GetStaffs(_dgStaffIsCoach ?? ( _dgStaffIsCoach = StaffBaseList.IsCoach ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsBatter;
	public List<StaffBase> GetBatters()
	{
		return staffs.GetStaffs(_dgStaffIsBatter ?? ( _dgStaffIsBatter = StaffBaseList.IsBatter ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsPitcher;
	public List<StaffBase> GetPitchers()
	{
		return staffs.GetStaffs(_dgStaffIsPitcher ?? ( _dgStaffIsPitcher = StaffBaseList.IsPitcher ));
	}
	#endregion

	#region 로스터에 있는 스텝 & 코치 & 감독 & 선수 필터링
	private static StaffBaseList.dgIsEqualCard _dgStaffIsRosterStaff;
	public List<StaffBase> GetRosterStaffs()
	{
		return staffs.GetStaffs(_dgStaffIsRosterStaff ?? ( _dgStaffIsRosterStaff = StaffBaseList.IsRosterStaff ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsRosterManager;
	public List<StaffBase> GetRosterManagers()
	{
		return staffs.GetStaffs(_dgStaffIsRosterManager ?? ( _dgStaffIsRosterManager = StaffBaseList.IsRosterManager ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsRosterCoach;
	public List<StaffBase> GetRosterCoachs()
	{
		return staffs.GetStaffs(_dgStaffIsRosterCoach ?? ( _dgStaffIsRosterCoach = StaffBaseList.IsRosterCoach ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsRosterBatter;
	public List<StaffBase> GetRosterBatters()
	{
		return staffs.GetStaffs(_dgStaffIsRosterBatter ?? ( _dgStaffIsRosterBatter = StaffBaseList.IsRosterBatter ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStafftIsRosterPitcher;
	public List<StaffBase> GetRosterPitchers()
	{
		return staffs.GetStaffs(_dgStafftIsRosterPitcher ?? ( _dgStafftIsRosterPitcher = StaffBaseList.IsRosterPitcher ));
	}

	/// <summary>
	/// These overloads reuse the plain role predicates from the first region and add the roster
	/// number with true. They share cached delegates with GetStaffs() through GetPitchers(), so
	/// whichever method runs first fills the field.
	/// </summary>
	public List<StaffBase> GetRosterStaff(int roster) { return staffs.GetStaffs(_dgStaffIsStaff ?? ( _dgStaffIsStaff = StaffBaseList.IsStaff ), roster, true); }
	public List<StaffBase> GetRosterManager(int roster) { return staffs.GetStaffs(_dgStaffIsManager ?? ( _dgStaffIsManager = StaffBaseList.IsManager ), roster, true); }
	public List<StaffBase> GetRosterCoachs(int roster) { return staffs.GetStaffs(_dgStaffIsCoach ?? ( _dgStaffIsCoach = StaffBaseList.IsCoach ), roster, true); }
	public List<StaffBase> GetRosterBatter(int roster) { return staffs.GetStaffs(_dgStaffIsBatter ?? ( _dgStaffIsBatter = StaffBaseList.IsBatter ), roster, true); }
	public List<StaffBase> GetRosterPitcher(int roster) { return staffs.GetStaffs(_dgStaffIsPitcher ?? ( _dgStaffIsPitcher = StaffBaseList.IsPitcher ), roster, true); }
	#endregion

	#region 로스터에 없는 스텝 & 코치 & 감독 & 선수 필터링
	/// <summary>
	/// These parameterless queries use the IsNonAllRoster predicates, which are different methods
	/// from the IsNonRoster ones used by the roster-number overloads further down.
	/// </summary>
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonAllRosterStaff;
	public List<StaffBase> GetNonRosterStaffs()
	{
		return staffs.GetStaffs(_dgStaffIsNonAllRosterStaff ?? ( _dgStaffIsNonAllRosterStaff = StaffBaseList.IsNonAllRosterStaff ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonAllRosterManager;
	public List<StaffBase> GetNonRosterManagers()
	{
		return staffs.GetStaffs(_dgStaffIsNonAllRosterManager ?? ( _dgStaffIsNonAllRosterManager = StaffBaseList.IsNonAllRosterManager ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonAllRosterCoach;
	public List<StaffBase> GetNonRosterCoachs()
	{
		return staffs.GetStaffs(_dgStaffIsNonAllRosterCoach ?? ( _dgStaffIsNonAllRosterCoach = StaffBaseList.IsNonAllRosterCoach ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonAllRosterBatter;
	public List<StaffBase> GetNonRosterBatters()
	{
		return staffs.GetStaffs(_dgStaffIsNonAllRosterBatter ?? ( _dgStaffIsNonAllRosterBatter = StaffBaseList.IsNonAllRosterBatter ));
	}
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonAllRosterPitcher;
	public List<StaffBase> GetNonRosterPitchers()
	{
		return staffs.GetStaffs(_dgStaffIsNonAllRosterPitcher ?? ( _dgStaffIsNonAllRosterPitcher = StaffBaseList.IsNonAllRosterPitcher ));
	}

	/// <summary>
	/// Unlike the roster-number overloads above, these have their own IsNonRoster predicates and
	/// pass false, not true, with the roster number to GetStaffs.
	/// </summary>
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonRosterStaff;
	public List<StaffBase> GetNonRosterStaffs(int roster) { return staffs.GetStaffs(_dgStaffIsNonRosterStaff ?? ( _dgStaffIsNonRosterStaff = StaffBaseList.IsNonRosterStaff ), roster, false); }
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonRosterManager;
	public List<StaffBase> GetNonRosterManagers(int roster) { return staffs.GetStaffs(_dgStaffIsNonRosterManager ?? ( _dgStaffIsNonRosterManager = StaffBaseList.IsNonRosterManager ), roster, false); }
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonRosterCoach;
	public List<StaffBase> GetNonRosterCoachs(int roster) { return staffs.GetStaffs(_dgStaffIsNonRosterCoach ?? ( _dgStaffIsNonRosterCoach = StaffBaseList.IsNonRosterCoach ), roster, false); }
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonRosterBatter;
	public List<StaffBase> GetNonRosterBatters(int roster) { return staffs.GetStaffs(_dgStaffIsNonRosterBatter ?? ( _dgStaffIsNonRosterBatter = StaffBaseList.IsNonRosterBatter ), roster, false); }
	private static StaffBaseList.dgIsEqualCard _dgStaffIsNonRosterPitcher;
	public List<StaffBase> GetNonRosterPitchers(int roster) { return staffs.GetStaffs(_dgStaffIsNonRosterPitcher ?? ( _dgStaffIsNonRosterPitcher = StaffBaseList.IsNonRosterPitcher ), roster, false); }
	#endregion
}
