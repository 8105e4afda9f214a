/*
 * Shows one game-situation entry as a player card slot plus a colored result label. Apply builds a
 * card from the info's player ID, enchant and rank through PlayerFactory, and falls back to an
 * index-only slot when no card is produced. SetSituation then colors the main sprite by outcome
 * category, paints the line sprite a fixed white, and sets the result text from Unit.Utility. Null
 * info is treated as GameSituationType.Max with extra value 0, which matches no color case and so
 * ends up white.
 */
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationInfoUI : UIBase 
{
#region SerializeField
	[SerializeField]
	Unit.PlayerBaseUI uiPlayerBase;

	[SerializeField]
	Situation situation = null;	
#endregion

#region public method
	public void Apply( Match.GameSituationInfo info )
	{
		PlayerData player = null;
		if( info != null && 0 < info.playerID )
			player = PlayerTBL.GetData( info.playerID );

		SetPlayerInfo( info );

		// With null info, Max and 0 are passed, so the main sprite gets the default white and the
		// label gets whatever text Unit.Utility returns for Max.
		SetSituation( info == null ? Match.GameSituationType.Max : info.situation , info == null ? 0 : info.extraValue );
	}

	void SetPlayerInfo( Match.GameSituationInfo info )
	{
		// Enchant is narrowed to a byte to match BuildNewCard's parameter.
		PlayerBase p = info == null ? null : PlayerFactory.BuildNewCard( info.playerID, (byte)info.enchant, info.rank );
		if( p == null )
		{
			// No card was built, so the slot is shown by position instead: the info's index, or 0
			// when info is null, with false as the second argument.
			uiPlayerBase.SetPlayerSlotIndex( info == null ? 0 : info.index , false);
			return;
		}
		else
			uiPlayerBase.Apply( p );
	}

	public void SetSituation( Match.GameSituationType _res , int extraValue )
	{
		// Each widget in situation is optional; any that is unassigned is skipped while the rest
		// still update.
		if( situation != null )
		{
			if( situation.sprite_Color != null )
				UIUtil.SetColor( situation.sprite_Color , GetColorFromSituationType( _res, extraValue ) );
			if( situation.sprite_Line != null )
				UIUtil.SetColor( situation.sprite_Line, GetLineColorFromSituationType( _res, extraValue ) );
			if( situation.label_Result != null )
				UIUtil.SetLabel( situation.label_Result , GetResultFromSituationType( _res , extraValue ) );
		}
	}

	/// <summary>
	/// Unlike SetSituation, this dereferences situation and its widgets without null checks, so
	/// they must be assigned before calling it.
	/// </summary>
	public void Reset()
	{
		string str = Name.NULL;
		UIUtil.SetLabel( situation.label_Result , str );
		UIUtil.SetColor( situation.sprite_Line , SituationColor.Main_White );
		UIUtil.SetColor( situation.sprite_Color , SituationColor.Line_White );
	}

	string GetResultFromSituationType( Match.GameSituationType res , int extraValue )
	{
		return Unit.Utility.GetResultFromSituationType( res , extraValue );
	}

	Color GetColorFromSituationType( Match.GameSituationType res ,int extraValue )
	{
		// Outcomes are grouped into colors, and for some the extra value decides: HIT with
		// extraValue 1 gives yellow but with 0 gives blue, and SAC with 1 gives yellow but with 0
		// gives red.
		switch( res )
		{
		case Match.GameSituationType.HIT:
		case Match.GameSituationType.HIT_2B:
		case Match.GameSituationType.HIT_3B:
		case Match.GameSituationType.BB:
		case Match.GameSituationType.HBP:
			if( 0 < extraValue )
				return  SituationColor.Main_Yellow;
			else
				return SituationColor.Main_Blue;
		case Match.GameSituationType.HR:
		case Match.GameSituationType.SF:
			return SituationColor.Main_Yellow;
		case Match.GameSituationType.SAC:
			if( 0 < extraValue )
				return  SituationColor.Main_Yellow;
			else
				return SituationColor.Main_Red;
		case Match.GameSituationType.E:
			return SituationColor.Main_Blue;
		case Match.GameSituationType.SB:
			return SituationColor.Main_Green;
		case Match.GameSituationType.CS:
		case Match.GameSituationType.OOB:
		case Match.GameSituationType.PKO:
		case Match.GameSituationType.SO:
		case Match.GameSituationType.GO:
		case Match.GameSituationType.G_RO:
		case Match.GameSituationType.AO:
		case Match.GameSituationType.GDP:
		case Match.GameSituationType.TP:
			return SituationColor.Main_Red;
		case Match.GameSituationType.CHANGE_IN:
		case Match.GameSituationType.CHANGE_OUT:
				return SituationColor.Main_Gray;
		}

		// Any type without a case, including Max, falls through to white.
		return SituationColor.Main_White; 
	}

	Color GetLineColorFromSituationType( Match.GameSituationType res ,int extraValue )
	{
		// Both arguments are ignored, so every outcome gets the same line color.
		return SituationColor.Line_White;
	}

	/// <summary>
	/// Two overloads cover two different position enums; this one accepts P, SP, RP and CP.
	/// </summary>
	bool IsPitcherPosition( PlayerPosition _pos )
	{
		return _pos == PlayerPosition.P || _pos == PlayerPosition.SP || _pos == PlayerPosition.RP || _pos == PlayerPosition.CP;
	}

	bool IsPitcherPosition( E_PLAYER_POSITION _pos )
	{
		return ( _pos == E_PLAYER_POSITION.ePP_P );
	}

	#endregion

	#region inner class

	/// <summary>
	/// Marked serializable so Unity can show the three widgets as one group in the inspector.
	/// </summary>
	[System.Serializable]
	public class Situation
	{
		[SerializeField]
		public UISprite sprite_Color;
		[SerializeField]
		public UISprite sprite_Line;
		[SerializeField]
		public UILabel label_Result;
	}

	/// <summary>
	/// The Main_ colors are the fills chosen by GetColorFromSituationType, and the Line_ colors
	/// belong to the line sprite.
	/// </summary>
	class SituationColor
	{
		public static UIColor Main_Blue = new UIColor(6, 17, 131);
		public static UIColor Main_Red = new UIColor(86, 0, 0);
		public static UIColor Main_Yellow = new UIColor(122, 93, 0);
		public static UIColor Main_Green = new UIColor(57, 92, 0);
		public static UIColor Main_White = CustomColor.Color_06;
		public static UIColor Main_Gray = new UIColor(60, 60, 60);

		public static UIColor Line_Blue = new UIColor(155, 209, 254);
		public static UIColor Line_Red = new UIColor(247, 94, 94);
		public static UIColor Line_Yellow = new UIColor(254, 224, 117);
		public static UIColor Line_Green = new UIColor(110, 250, 155);
		public static UIColor Line_White = CustomColor.Color_07;
		public static UIColor Line_Gray = CustomColor.Color_11;
	}
	#endregion
}
