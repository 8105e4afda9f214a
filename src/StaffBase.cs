/*
 * Represents a staff card: one StaffData row looked up from StaffTBL, plus per-card state (a
 * unique ID, a play style, a lock flag, roster membership bits and a 14-slot bonus stat array).
 * Cards are created through the static BuildCard overloads. InitStat fills the stats from
 * StaffStatTBL using position, grade and style, and AddStat adjusts them afterwards. Properties
 * that read from the data row fall back to zero, false or an empty string when no row was found.
 */
using UnityEngine;

public class StaffBase
{
	///////////////////////////////////////////////////////////////////////////
	// interface
	///////////////////////////////////////////////////////////////////////////

	public int uniqueID { get; private set; }
	public StaffData staffData { get; private set; }

	public Staff.Position staffPosition { get{ return (Staff.Position)((staffData != null) ? staffData.position : 0); } }
	public int teamNo { get{ return (staffData != null) ? staffData.teamNo : 0; } }
	public int staffID { get{ return (staffData != null) ? staffData.staffID : 0; } }
	public int staffNO { get{ return (staffData != null) ? staffData.staffNO : 0; } }
	public string shortName { get { return (staffData != null) ? staffData.shortName : string.Empty; } }
	public string fullName { get { return (staffData != null) ? staffData.fullName : string.Empty; } }
	public string firstName { get { return (staffData != null) ? staffData.firstName : string.Empty; } }
	public string lastName { get { return (staffData != null) ? staffData.lastName : string.Empty; } }
	public Staff.TeamEffectType teamEffectType { get { return (Staff.TeamEffectType)((staffData != null) ? staffData.teamEffectType : 0); } }
	public double teamEffectVal { get { return (staffData != null) ? staffData.teamEffectValue : 0; } }
	public int teamEffectNameID { get { return (staffData != null) ? staffData.teamEffectNameID : 0; } }
	public bool isUsable { get { return (staffData != null) ? staffData.usable > 0 : false; } }
	public string photo { get { return (staffData != null) ? staffData.photoPath : string.Empty; } }

	public int[] addStatus { get; private set; }

	public byte grade { get { return (staffData != null) ? staffData.grade : (byte)0; } }
	public PlayStyle staffStyle { get; private set; }
	/// <summary>
	/// Holds one bit per roster number; the roster methods below set, clear and query it.
	/// </summary>
	public Bit32Flag rosterFlag;
	public bool isLock{ get; private set;} = false;

	public bool isGoodCard
	{
		get { return GetIsGoodCard(); }
	}
	///////////////////////////////////////////////////////////////////////////
	// build function
	///////////////////////////////////////////////////////////////////////////

	public void OnActiveRoster( int rosterNo )
	{
		rosterFlag.Active( rosterNo );
	}
	public void OnRemoveRoster( int rosterNo )
	{
		rosterFlag.Remove( rosterNo );
	}
	public void OnClearRoster()
	{
		rosterFlag.Clear();
	}
	public bool IsIncludeToRoster()
	{
		return rosterFlag.isActive;
	}
	public bool IsIncludeToRoster( int rosterNo )
	{
		return rosterFlag[rosterNo];
	}

	/// <summary>
	/// Returns a card even when staffID has no table row; its staffData then stays null, uniqueID
	/// stays 0, and the style is not applied. Grade is read back from staffData, not from the
	/// argument.
	/// </summary>
	public static StaffBase BuildCard( int staffID, byte grade, byte playStyle )
	{
		StaffBase staffCard = new StaffBase();

		StaffData data = StaffTBL.GetData(staffID);
		if( data != null )
		{
			staffCard.staffData = data;

			staffCard.SetPlayStyle( playStyle );
		}
		return staffCard;
	}

	/// <summary>
	/// Returns null when staffID has no table row.
	/// </summary>
	public static StaffBase BuildCard( int uniqueID, int staffID )
	{
		StaffBase staffCard = new StaffBase();
		staffCard.uniqueID = uniqueID;

		StaffData data = StaffTBL.GetData(staffID);
		staffCard.staffData = data;

		return (data != null) ? staffCard : null;
	}

	/// <summary>
	/// Rebuilds the card from the table by ID, then copies the per-card state. The roster bits
	/// start empty. addStatus must already be set by InitStat or AddStat, because it is cloned
	/// directly.
	/// </summary>
	public StaffBase Clone()
	{
		StaffBase cloneCard = StaffBase.BuildCard( uniqueID, staffID );
		if( cloneCard != null )
		{
			cloneCard.addStatus = addStatus.Clone() as int[];
			cloneCard.staffStyle = staffStyle;
			cloneCard.isLock = isLock;
		}
		return cloneCard;
	}

	/// <summary>
	/// Only styles 1 to 4 are applied; any other value, including 0, logs an error and keeps the
	/// current style.
	/// </summary>
	public void SetPlayStyle( byte style )
	{
		if( 0 < style && 4 >= style )
		{
			staffStyle = (PlayStyle)style;
		}
		else
		{
			Debug.LogErrorFormat( "SetPlayStyle 값 확인이 필요합니다. {0}", style );
		}
	}

	public void SetLock(byte btIsLock)
	{
		this.isLock = (0 < btIsLock) ? true : false;
	}

	public void SetLock(bool isLock)
	{
		this.isLock = isLock;
	}

	public void InitStat()
	{
		// Starts from fourteen zeros so that a missing stat row leaves every bonus at 0.
		// staffStyle should be set first, because it is part of the lookup key.
		addStatus = new int[14];
		StaffStatData data = StaffStatTBL.GetData((byte)staffPosition, grade, (byte)staffStyle);
		if( data != null )
		{
			addStatus = data.addStat.Clone() as int[];
		}
	}

	public void AddStat( PlayerAddStat statType, int statValue )
	{
		if( addStatus == null )
		{
			addStatus = new int[14];
		}

		if( 0 <= (int)statType && (int)statType < 14 )
		{
			// The value is cast to a byte before it is added, so 300 adds 44 and -1 adds 255.
			addStatus[(int)statType] += (byte)statValue;
		}

		// Left and right contact are kept equal: after either one changes, the other is
		// overwritten with its value.
		if( statType == PlayerAddStat.B_LContact )
		{
			addStatus[(int)PlayerAddStat.B_RContact] = addStatus[(int)PlayerAddStat.B_LContact];
		}
		else if( statType == PlayerAddStat.B_RContact )
		{
			addStatus[(int)PlayerAddStat.B_LContact] = addStatus[(int)PlayerAddStat.B_RContact];
		}
	}

	public void AddStat( int type, int statValue )
	{
		this.AddStat( (PlayerAddStat)type, statValue );
	}

	public int GetStatValue( PlayerAddStat type )
	{
		// The loop returns the same value as indexing addStatus by type, and gives 0 for a type
		// outside the array.
		for( int i = 0; i < addStatus.Length; i++ )
		{
			if( (int)type == i )
			{
				return addStatus[i];
			}
		}

		return 0;
	}

	public bool GetIsGoodCard()
	{
		// A card counts as good once its grade reaches the configured threshold; for example, a
		// threshold of 4 with grade 4 gives true, and grade 3 gives false.
		int max = GameCommonTBL.GetData(GameCommonData.CARDDRAFT_STAFF_RANK);
		if(max <= grade)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
