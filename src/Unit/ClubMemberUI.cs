/*
 * Fills one club member row from a Club.User record. Apply hands each field of the record to its
 * own public setter, and each setter can also be called alone to refresh one part of the row.
 * Every setter checks its target widget in the serialized clubMember holder for null, so a row
 * layout may leave fields out.
 */
using UnityEngine;

namespace Unit
{
	public class ClubMemberUI : UIBase
	{
		#region SerializeField 변수
		[SerializeField]
		private UnitSub.ClubMember				clubMember; 
		#endregion

		#region 세팅
		public void Apply( Club.User member )
		{
			if( member == null )
			{
				NullSetting();
			}
			else
			{
				SetUserName( member.userName );
				// Passes false so a full row refresh does not resize the nation sprite with
				// MakePixelPerfect.
				SetUserNation( member.nationNO, false );
				SetTeamSymbolFromTeamNO( member.teamNO );
				SetAuthLevel( member.authLevel );
				SetUserWeekExp( member.weekEXP );
				SetTeamPower( member.teamPower );
			}
		}

		public void SetUserName( string userName )
		{
			if( clubMember != null )
			{
				if( clubMember.label_UserName != null )
				{
					UIUtil.SetLabel( clubMember.label_UserName, userName );
				}
			}
		}

		public void SetUserNation( int nationID, bool bPixelPerfect = true )
		{			
			// The nation is shown only in the CYVERA config. Elsewhere it is forced to 0 before any
			// sprite work.
			if( Config.isCYVERA == false )
			{
				nationID = 0;
			}

			if( clubMember != null )
			{
				if( clubMember.sprite_Nation != null )
				{
					// A nonzero nation first gets the flag layer-mask sprite and a width of 2
					// before SetNationIcon runs; nation 0, including any nation forced to 0 above,
					// goes straight to SetNationIcon.
					if( nationID != 0 )
					{
						UIUtil.SetSprite( clubMember.sprite_Nation, Define.Asset.SPRITE_FLAG_LAYERMASK, true );
						clubMember.sprite_Nation.width = 2;
					}

					Manage.Utility.SetNationIcon( clubMember.sprite_Nation, nationID, true );

					if( bPixelPerfect )
					{
						clubMember.sprite_Nation.MakePixelPerfect();
					}
				}
			}	
		}

		#region 팀심볼

		/// <summary>
		/// Atlas and sprite are picked by separate tests: Symbol_64 selects the 64 atlas, and only
		/// Symbol_32 uses data.teamSymbol, while other types take data.teamLogo_Temp01. A teamID
		/// with no table row still swaps the atlas but leaves the sprite name as it was.
		/// </summary>
		public void SetTeamSymbolFromTeamID( int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true )
		{
			if( clubMember.sprite_TeamSymbol != null)
			{
				if( symbolType == UnitEnum.TeamSymbol.Symbol_64 )
					clubMember.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();
				else
					clubMember.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas();


				TeamListData data = TeamListTBL.GetData( teamID );
				if( data != null )
				{
					if( symbolType == UnitEnum.TeamSymbol.Symbol_32 )
					{
						UIUtil.SetSprite( clubMember.sprite_TeamSymbol, data.teamSymbol, pixelPerfect );
					}
					else
					{
						UIUtil.SetSprite( clubMember.sprite_TeamSymbol, data.teamLogo_Temp01, pixelPerfect );
					}

					clubMember.sprite_TeamSymbol.MarkAsChanged();
				}
			}
		}

		/// <summary>
		/// Maps the byte team number to a team ID through Manage.Utility and forwards the symbol
		/// type and pixel-perfect flag unchanged, so Apply gets the default 32-size symbol.
		/// </summary>
		public void SetTeamSymbolFromTeamNO( byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true )
		{
			int teamID	= Manage.Utility.GetTeamIDFromTeamNO( teamNO );
			SetTeamSymbolFromTeamID( teamID, symbolType, pixelPerfect );
		}

		#endregion

		public void SetUserWeekExp( long weekExp )
		{
			if( clubMember != null )
			{
				if( clubMember.label_WeekExp != null )
				{
					UIUtil.SetLabel( clubMember.label_WeekExp, Manage.Utility.GetMoneyText( weekExp ) );
				}
			}
		}

		/// <summary>
		/// Writes to the same label as SetUserWeekExp, so whichever runs last wins; the week and
		/// accumulated amounts, each formatted by GetMoneyText, fill the localized format string in
		/// that order.
		/// </summary>
		public void SetUserExp( long weekExp, long accExp )
		{
			if( clubMember != null )
			{
				if( clubMember.label_WeekExp != null )
				{
					UIUtil.SetLabel( clubMember.label_WeekExp, string.Format( StringData.GetStringByStrKey( "클럽유저_기여도" ), Manage.Utility.GetMoneyText( weekExp ), Manage.Utility.GetMoneyText( accExp ) ) );
				}
			}		
		}

		public void SetAuthLevel( ClubMemberLevel authLevel )
		{
			if( clubMember != null )
			{
				if( clubMember.sprite_AuthIcon != null )
				{
					Club.Utility.SetAuthImage( clubMember.sprite_AuthIcon, authLevel, false );
				}

				if( clubMember.label_AuthName != null )
				{
					UIUtil.SetLabel( clubMember.label_AuthName, Club.Utility.GetAuthName( authLevel ) );
				}
			}
		}

		public void SetTeamPower( int teamPower )
		{
			if( clubMember != null )
			{
				if( clubMember.label_Overall != null )
				{
					// A power of 0 shows the string fetched with GetString( 970337 ) instead of a
					// number.
					UIUtil.SetLabel( clubMember.label_Overall, ( teamPower != 0 ) ? teamPower.ToString() : Manage.Utility.GetString( 970337 ) );
				}
			}
		}

		private void NullSetting()
		{

		}
		#endregion
	}
}
