/*
 * Fills one label row with either a single formatted value or up to three joined entries taken
 * from game situations or pitcher records. Every Apply first resets the label to empty text in
 * Color_07, then builds and sets its string. Player names are looked up in PlayerTBL and come back
 * empty when no data is found.
 */
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationTextItemUI : UIBase 
{
	[SerializeField]
	UILabel label_Value;


	#region public method
	public override void Init ()
	{
		base.Init ();

		// If the serialized reference is missing, the label is found as a child named
		// Name.LABEL_VALUE.
		if( label_Value == null )
			label_Value = GameObjectUtil.FindChildComponentByName<UILabel>( transform, Name.LABEL_VALUE );
	}
	
	public void Apply( string value )
	{
		ClearLabel();

		// A non-empty value is put through a format string and colored Color_12; an empty value is
		// left empty in Color_07.
		UIUtil.SetLabel( label_Value, value != string.Empty ? Manage.Utility.GetStringFormat(Definitions.String_ID.STRING_MGR_911636, value ) : value, value != string.Empty ? CustomColor.Color_12 : CustomColor.Color_07 );
	}



	public void Apply( Match.GameSituationInfo info_1, Match.GameSituationInfo info_2, Match.GameSituationInfo info_3 )
	{
		ClearLabel();

		string str = string.Empty;

		// The second entry is prefixed with H_LINE and the third with V_LINE; a null entry is
		// dropped along with its separator, so with only entries 1 and 3 the text is record1,
		// V_LINE, record3.
		if( info_1 != null )
			str += GetRecord( info_1 );
		
		if( info_2 != null )
			str += Name.H_LINE + GetRecord( info_2 );
		
		if( info_3 != null )
			str += Name.V_LINE + GetRecord( info_3 );
		
		UIUtil.SetLabel( label_Value, str );
	}

	string GetRecord( Match.GameSituationInfo info )
	{
		string str = string.Empty;

		Match.GameSituationType res = info.situation;
		// Every format gets the player name and inning; HR also passes extraValue, SO uses format
		// 911314, and every other type uses 911312.
		if( res == Match.GameSituationType.HR )
		{
			str = Manage.Utility.GetStringFormat(Definitions.String_ID.STRING_MGR_911313,GetPlayerName(info.playerID), info.inning, info.extraValue );
		}
		else if( res == Match.GameSituationType.SO )
			str = Manage.Utility.GetStringFormat(911314,GetPlayerName(info.playerID), info.inning );
		else
			str = Manage.Utility.GetStringFormat(Definitions.String_ID.STRING_MGR_911312,GetPlayerName(info.playerID), info.inning );

		return str;
	}

	public void Apply(PitcherRecord.Type type, PitcherRecord record_1, PitcherRecord record_2, PitcherRecord record_3)
	{
		ClearLabel();
		
		string str = string.Empty;
		
		if( record_1 != null )
			str += GetRecord( type, record_1 );
		
		if( record_2 != null )
			str += Name.H_LINE + GetRecord( type, record_2 );
		
		if( record_3 != null )
			str += Name.V_LINE + GetRecord( type, record_3 );
		
		
		UIUtil.SetLabel( label_Value, str);
	}

	string GetRecord(PitcherRecord.Type type ,PitcherRecord record)
	{
		string str = string.Empty;

		// Pairs the player named by subID with the record's value for the requested type.
		str = Manage.Utility.GetStringFormat(911314, GetPlayerName(record.subID), record.GetRecord(type) );

		return str;
	}

	#endregion

	void ClearLabel()
	{
		UIUtil.SetLabel( label_Value, string.Empty , CustomColor.Color_07);
	}

	/// <summary>
	/// Returns an empty string when PlayerTBL has no data for the ID.
	/// </summary>
	string GetPlayerName(int playerID)
	{
		PlayerData player = PlayerTBL.GetData(playerID);
		if( player != null)
			return player.name ;

		return string.Empty;
	}
}
