/*
 * Fills the widgets of a team-info panel (team name, symbol sprite, emblem texture, three color
 * widgets, user name, nation flag, user-team marker and uniform icon) from one of three kinds of
 * team record, and separately shows rank badges for player records. FindUIs looks up a few widgets
 * by child name; the rest keep their serialized references. Each Apply overload passes the team ID
 * to the Set helpers, and most of these return early when their widget reference is null. Color
 * setters turn the ID into a team number, read the table color and apply a caller-chosen alpha.
 * TitleHolderUI passes one rank record to each TitleHolderUnitUI, which shows, labels and colors
 * its badge by ranking.
 */
using UnityEngine;
using Manage;

namespace Unit
{
	[System.Serializable]
	public class TeamInfoUI : UIBase {
		/// <summary>
		/// Besides widget references, teamBase holds the language, name length, symbol size and
		/// emblem kind that the Apply overloads pass to the setters.
		/// </summary>
		[SerializeField]	protected Unit.UnitSub.TeamBase	teamBase;	// 팀 기본 정보
		[SerializeField]	protected Unit.UnitSub.UserBase	userBase;	// 유저 기본 정보
		[SerializeField]	protected Unit.UnitSub.TeamUniform	teamUniform;

		public TeamInfoUI() : base()
		{
		}

		/// <summary>
		/// 위젯 찾기
		/// </summary>
		public void FindUIs()
		{
			// FindUIs fills only these five references; the sub-color, symbol-color, nation,
			// user-team and uniform widgets keep whatever was serialized.
			teamBase.label_TeamName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "TeamNameLabel");
			teamBase.sprite_TeamSymbol = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "TeamSymbol");
			teamBase.texture_TeamEmblem = GameObjectUtil.FindChildComponentByName<UITexture>(transform, "TeamEmblem");

			teamBase.widget_TeamColor = GameObjectUtil.FindChildComponentByName<UIWidget>(transform, "widget_TeamColor");

			// The user name label is the child named "txt_ClubName".
			userBase.label_UserName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "txt_ClubName");
		}

		/// <summary>
		/// 시즌팀으로 기본 정보 세팅
		/// </summary>
		public void Apply(Season.Team team)
		{
			string strTeamName = string.Empty;

			SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);
			SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
			SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID);
			SetTeamSubColorFromTeamID(team.teamID);

			// Name, nation and user-team marker are set only when the user name label exists, so
			// panels without that label also skip the nation and marker.
			if (null != userBase.label_UserName)
			{
				// For season teams the user name label shows the team's own full Korean name, and
				// the nation is 0, which SetUserNation draws as "KR".
				strTeamName = Manage.Utility.GetTeamNameFromID(team.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
				SetUserName(strTeamName);
				SetUserNation(0);
				SetIsUserTeam(team.isUserTeam);
			}
		}

		/// <summary>
		/// Match팀으로 정보 세팅
		/// </summary>
		public void Apply(Versus.MatchTeam team)
		{
			// Match teams show their team name as the user name and set the uniform icon, but set
			// no nation, user-team marker or symbol color.
			SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);

			SetUserName(team.teamName);
			SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
			SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID);
			SetTeamSubColorFromTeamID(team.teamID);

			SetTeamUniIcon(team.teamUniformID);
		}

		/// <summary>
		/// TeamInfo ( 단판 대전 TeamInfo ) 로 세팅
		/// </summary>
		public void Apply(Match.TeamInfo team)
		{
			// Of the three overloads, only this one passes a real country code and sets the symbol
			// color.
			SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);

			SetUserName(team.teamName);
			SetUserNation(team.countryCode);
			SetIsUserTeam(team.isUserTeam);

			SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
			SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID);
			SetTeamSubColorFromTeamID(team.teamID);
			SetTeamSymbolColorFromTeamID(team.teamID);

			SetTeamUniIcon(team.teamUniformID);
		}

		/// <summary>
		/// 팀이름 세팅 ( ID )
		/// </summary>
		public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
		{
			// Both the language and the length of the name come from the caller, not from
			// teamBase.
			string strTeamName = Manage.Utility.GetTeamNameFromID(teamID, language, length);

			UIUtil.SetLabel(teamBase.label_TeamName, strTeamName);
		}

		/// <summary>
		/// 팀 이름 세팅 ( NO )
		/// </summary>
		public void SetTeamNameFromTeamNO(byte teamNo, UnitEnum.Language language, UnitEnum.Length length)
		{
			string strTeamName = Manage.Utility.GetTeamName(teamNo, language, length);

			UIUtil.SetLabel(teamBase.label_TeamName, strTeamName);
		}

		/// <summary>
		/// 팀이름 Color 세팅 
		/// </summary>
		public void SetTeamNameColor(Color color)
		{
			// Unlike the team name setters, this one checks the label for null before coloring.
			if (null != teamBase.label_TeamName)
			{
				UIUtil.SetColor(teamBase.label_TeamName, color);
			}
		}

		/// <summary>
		/// 팀 색상 세팅 ( ID )
		/// </summary>
		public void SetTeamColorFromTeamID(int teamID, float alpha = 1f)
		{
			// The early return skips the ID-to-number lookup when there is no color widget. The
			// same check is repeated in every entry point, so each one can be called on its own.
			if (null == teamBase.widget_TeamColor)
			{
				return;
			}

			SetTeamColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀 색상 세팅 ( NO )
		/// </summary>
		public void SetTeamColorFromTeamNO(byte teamNo, float alpha = 1f)
		{
			if (null == teamBase.widget_TeamColor)
			{
				return;
			}

			//set color
			Color teamColor = new Color();
			teamColor = Manage.Utility.GetTeamColor(teamNo);
			// The alpha argument replaces the table color's alpha. For example, alpha 0.5 keeps
			// the team's RGB at half opacity, and the default 1 makes it opaque.
			teamColor.a = alpha;

			SetTeamColor(teamColor);
		}

		/// <summary>
		/// 팀 색상 세팅
		/// </summary>
		public void SetTeamColor(Color color)
		{
			if (null == teamBase.widget_TeamColor)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamColor, color);
		}

		/// <summary>
		/// 팀 보조 색상 세팅 ( ID )
		/// </summary>
		public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1f)
		{
			if (null == teamBase.widget_TeamSubColor)
			{
				return;
			}

			// Same ID to number to color path as the main team color, but for the sub-color
			// widget.
			SetTeamSubColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀 보조 색상 세팅 ( NO )
		/// </summary>
		public void SetTeamSubColorFromTeamNO(byte teamNo, float alpha = 1f)
		{
			if (null == teamBase.widget_TeamSubColor)
			{
				return;
			}

			//set color
			Color teamSubColor = Manage.Utility.GetTeamSubColor(teamNo);
			teamSubColor.a = alpha;

			SetTeamSubColor(teamSubColor);
		}

		/// <summary>
		/// 팀 보조 색상 세팅
		/// </summary>
		public void SetTeamSubColor(Color color)
		{
			if (null == teamBase.widget_TeamSubColor)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamSubColor, color);
		}

		/// <summary>
		/// 팀 심볼 색상 세팅 ( ID )
		/// </summary>
		public void SetTeamSymbolColorFromTeamID(int teamID, float alpha = 1f)
		{
			if (null == teamBase.widget_TeamSymbolColor)
			{
				return;
			}

			// Only Apply(Match.TeamInfo) calls this, so the other overloads leave the symbol color
			// as it was.
			SetTeamSymbolColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀 심볼 색상 세팅 ( NO )
		/// </summary>
		public void SetTeamSymbolColorFromTeamNO(byte teamNo, float alpha = 1f)
		{
			if (null == teamBase.widget_TeamSymbolColor)
			{
				return;
			}

			//set color
			Color teamSymbolColor = Manage.Utility.GetTeamSymbolColor(teamNo);
			teamSymbolColor.a = alpha;

			SetTeamSymbolColor(teamSymbolColor);
		}

		/// <summary>
		/// 팀 심볼 색상 세팅
		/// </summary>
		public void SetTeamSymbolColor(Color color)
		{
			if (null == teamBase.widget_TeamSymbolColor)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamSymbolColor, color);
		}
		/// <summary>
		/// 팀 심볼 세팅
		/// </summary>
		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			if (null == teamBase.sprite_TeamSymbol)
			{
				return;
			}

			// An ID not found in the team table leaves the previous symbol sprite in place.
			TeamListData teamListData = TeamListTBL.GetData(teamID);
			if (null == teamListData)
			{
				return;
			}

			// Symbol_32 takes teamSymbol from the symbol atlas, and Symbol_64 takes
			// teamLogo_Temp01 from the 64 atlas. Any other value changes nothing except the
			// MarkAsChanged call below.
			if (symbolType == UnitEnum.TeamSymbol.Symbol_32)
			{
				teamBase.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas();
				UIUtil.SetSprite(teamBase.sprite_TeamSymbol, teamListData.teamSymbol, pixelPerfect);
			}
			else if (symbolType == UnitEnum.TeamSymbol.Symbol_64)
			{
				// 머리 64에 사용할 이미지는 현제 임시입니다.
				teamBase.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();
				UIUtil.SetSprite(teamBase.sprite_TeamSymbol, teamListData.teamLogo_Temp01, pixelPerfect);
			}

			// MarkAsChanged asks NGUI to rebuild the sprite after its atlas or sprite name
			// changed.
			teamBase.sprite_TeamSymbol.MarkAsChanged();
		}

		/// <summary>
		/// 팀 심본 세팅 ( TeamNO )
		/// </summary>
		public void SetTeamSymbolFromTeamNO(byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			// Converts the team number to an ID and reuses the ID path, so both paths share the
			// same table lookup and atlas choice.
			SetTeamSymbolFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), symbolType, pixelPerfect);
		}

		/// <summary>
		/// 팀 이미블 세팅 ( TeamID )
		/// </summary>
		public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
		{
			if (null == teamBase.texture_TeamEmblem)
			{
				return;
			}
            // The texture is cleared before the lookup, so an unknown team ID leaves the emblem
            // blank rather than showing the previous team's emblem.
            UIUtil.SetTexture(teamBase.texture_TeamEmblem, (Texture)null);
            TeamListData teamListData = TeamListTBL.GetData(teamID);
            Texture2D emblemTexture = null;
            string emblemKey = null;

            if(teamListData != null)
            {
				// Base maps to teamEmblem, Middle to teamLogo_Temp01, Primart to teamLogo_Temp02,
				// Primart_main to teamLogo_Temp03 and Small to teamSymbol. Any other value leaves
				// emblemKey null before the texture lookup.
				switch(emblemType)
				{
				case UnitEnum.TeamEmblem.Emblem_Base:
		                emblemKey = teamListData.teamEmblem;
					break;
				case UnitEnum.TeamEmblem.Emblem_Middle:
					emblemKey = teamListData.teamLogo_Temp01;
					break;
				case UnitEnum.TeamEmblem.Emblem_Primart:
					emblemKey = teamListData.teamLogo_Temp02;
					break;
				case UnitEnum.TeamEmblem.Emblem_Primart_main:
					emblemKey = teamListData.teamLogo_Temp03;
					break;
				case UnitEnum.TeamEmblem.Emblem_Small:
					emblemKey = teamListData.teamSymbol;
					break;
				}
                emblemTexture = Manage.Utility.GetTeamEmblemTexture(emblemKey);
            }
            else
            {
                return;
            }

            UIUtil.SetTexture(teamBase.texture_TeamEmblem, emblemTexture);
		}

		/// <summary>
		/// 팀 엠블 세팅 ( TeamNO )
		/// </summary>
		public void SetTeamEmblemFromTeamNO(byte teamNO, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
		{
			// Converts the number to an ID, so an unknown number ends like an unknown ID, with the
			// emblem cleared.
			SetTeamEmblemFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), emblemType);
		}

		/// <summary>
		/// 유저 이름 세팅
		/// </summary>
		public void SetUserName(string userName)
		{
			// No null check here; a missing label is handed to UIUtil.SetLabel as is.
			UIUtil.SetLabel(userBase.label_UserName, userName);
		}

		/// <summary>
		/// 유저 이름 Color 세팅 
		/// </summary>
		public void SetUserNameColor(Color color)
		{
			if (null != userBase.label_UserName)
			{
				UIUtil.SetColor(userBase.label_UserName, color);
			}
		}

		/// <summary>
		/// 유저 나라 정보 세팅
		/// </summary>
		public void SetUserNation(int nationID, bool bPixelPerfect = true)
		{
			// When Config.isCYVERA is false, every nation ID becomes 0, so the "KR" branch below
			// is always taken.
			if(!Config.isCYVERA)
			{
				// 국가 코드 아이콘이 모두 준비되지 않아 "KR" 값으로 통일
				nationID = 0;
			}

			if(null == userBase.sprite_Nation)
			{
				return;
			}

			// ID 0 sets the "KR" sprite and then forces its width to 2. bPixelPerfect has no
			// effect on this branch.
			if(0 == nationID)
			{
				UIUtil.SetSprite(userBase.sprite_Nation, "KR", true);
				userBase.sprite_Nation.width = 2;
				return;
			}

			// Non-zero IDs use the shared nation icon helper; MakePixelPerfect then resizes the
			// sprite to its source image size.
			Manage.Utility.SetNationIcon(userBase.sprite_Nation, nationID, true);

			if(bPixelPerfect)
			{
				userBase.sprite_Nation.MakePixelPerfect();
			}
		}

		/// <summary>
		/// UserTeam 여부 세팅
		/// </summary>
		public void SetIsUserTeam(bool bUserTeam)
		{
			if (null != userBase.object_IsUserTeam)
			{
				UIUtil.SetActive(userBase.object_IsUserTeam, bUserTeam);
			}
		}

		/// <summary>
		/// 유저 Active 여부 세팅
		/// </summary>
		public void SetActiveUserName(bool bActive)
		{
			UIUtil.SetActive(userBase.label_UserName, bActive);
		}

		/// <summary>
		/// 유니폼 아이콘 세팅 , 해당 아이콘이 있으면 보이게 구현
		/// </summary>
		public void SetTeamUniIcon(int uniformSpecID)
		{
			// The icon is shown only for positive uniform spec IDs; 0 or a negative ID hides it.
			UIUtil.SetActive(this.teamUniform.sp_Uniformicon, (uniformSpecID > 0));
		}
	};

	[System.Serializable]
	public class TitleHolderUnitUI
	{
		/// <summary>
		/// enum_Type selects which player record this badge reads from the rank data.
		/// </summary>
		public UnitEnum.PlayerRecord enum_Type;
		public GameObject gameObject;
		public UILabel label_Rank;
		public UISprite sprite_Rank;
		public void Apply(PlayerRecRank rank)
		{
			// A ranking of 0 or less hides the badge object. The label and color are still set, so
			// the label is formatted from string 900414 even when it is hidden.
			int ranking = rank.GetRanking( this.enum_Type );

			// object active
			if(gameObject!= null)
				UIUtil.SetActive(gameObject, (ranking > 0));

			// label label
			if(label_Rank != null)
				UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(900414,ranking));

			// sprite sprite
			if(sprite_Rank != null)
				UIUtil.SetColor(sprite_Rank,GetColorByRanking((ranking)));
		}

		/// <summary>
		/// 랭킹에 따른 아이콘 색상 설정
		/// </summary>
		Color GetColorByRanking(int ranking)
		{
			// Rank 1 gives (224,169,77)/255 and rank 2 gives (192,210,226)/255. Rank 3 gives
			// (152,109,75)/255, and ranks 4 and 5 share (153,157,165)/255. Every other value,
			// including 0, falls through to opaque black.
			switch (ranking)
			{
			case 1: //1등은 금색
				return new Color(224f / 255f, 169f / 255f, 77f / 255f);
			case 2: //2등은 은색
				return new Color(192f / 255f, 210f / 255f, 226f / 255f);
			case 3: //3등은 동색
				return new Color(152f / 255f, 109f / 255f, 75f / 255f);
			case 4: //4등은 무색
				return new Color(153f / 255f, 157f / 255f, 165f / 255f);
			case 5: //5등은 무색
				return new Color(153f / 255f, 157f / 255f, 165f / 255f);
			}
			return new Color(0,0,0);
		}
	};

	/// <summary>
	/// TitleHolder UI
	/// </summary>
	[System.Serializable]
	public class TitleHolderUI : UIBase {

		/// <summary>
		/// Each entry is one record type's badge; all of them receive the same rank record.
		/// </summary>
		[SerializeField] 	private TitleHolderUnitUI[] titleHolders;

		public void Apply (PlayerRecRank rank)
		{
			// A null or empty array does nothing. Entries are used without a null check.
			if (null != this.titleHolders)
			{
				if (this.titleHolders.Length > 0)
				{
					for (int i = 0; i < this.titleHolders.Length; ++i)
					{
						this.titleHolders[i].Apply(rank);
					}
				}
			}
		}
	}

}
