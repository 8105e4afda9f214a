/*
 * Fills one player's widgets (name, year, position, enchant, rank, card and team) from a
 * PlayerBase. Each setter does nothing when its widget group is not assigned in the inspector.
 * Apply is the usual entry: it stores the player and calls the setters with sizes and languages
 * taken from each widget's own enum fields, so a prefab chooses its look through its serialized
 * settings. The setters are public so a caller can update one part alone, and the team parts are
 * looked up by team ID in TeamListTBL.
 */
using UnityEngine;
using Manage;

namespace Unit
{
	/// <summary>
	/// Base of the player widgets: name, year, position, enchant, rank, picture and team of one
	/// player, each shown on the widgets wired to it (a missing widget is skipped).
	/// </summary>
	public class PlayerBaseUI : UIBase
	{
		[SerializeField] protected UnitSub.PlayerName name = null;
		[SerializeField] protected UnitSub.PlayerYear year = null;
		[SerializeField] protected UnitSub.PlayerPosition position = null;
		[SerializeField] protected UnitSub.PlayerEnchant enchant = null;
		[SerializeField] protected UnitSub.PlayerRank rank = null;
		[SerializeField] protected UnitSub.PlayerCard card = null;
		[SerializeField] protected UnitSub.TeamBase team = null;

		/// <summary>
		/// Holds the last player given to Apply, and null after Apply(null). It is stored even when
		/// no widgets are wired.
		/// </summary>
		public PlayerBase player { get; private set; }

		/// <summary>
		/// Shows the player on every part; null empties the texts and the picture.
		/// </summary>
		public virtual void Apply(PlayerBase player)
		{
			this.player = player;
			// The null path clears only the name, year, position and overall labels and the
			// picture. Enchant, rank, condition, hands and team widgets keep whatever they showed
			// before.
			if (player == null)
			{
				if (name != null) UIUtil.SetLabel(name.label_Name, string.Empty);
				if (year != null) UIUtil.SetLabel(year.label_Year, string.Empty);
				if (position != null) UIUtil.SetLabel(position.label_Position, string.Empty);
				if (card != null)
				{
					UIUtil.SetLabel(card.label_Overall, string.Empty);
					UIUtil.SetTexture(card.texture_Picture, (Texture)null);
				}
				return;
			}

			// Without a name widget the type defaults to Name_Only. The same type goes to
			// SetPlayerYear, so a Year_Name setting puts year and name into the name label.
			UnitEnum.NameType nameType = name != null ? name.enum_NameType : UnitEnum.NameType.Name_Only;
			SetPlayerName(player, nameType);
			if (year != null)
				SetPlayerYear(player, year.enum_YearSize, false, nameType);
			if (position != null)
				SetPlayerPosition(player.mainPosition, position.enum_Language == UnitEnum.Language.English);
			if (enchant != null)
				SetPlayerEnchant(player, enchant.enum_EnchantSize);
			// Rank is always drawn at Small size, and SetPlayerRank returns at once when no rank
			// widget is wired.
			SetPlayerRank(player, UnitEnum.Size.Small);
			if (card != null)
			{
				SetPlayerOverall(player.overall);
				SetPlayerPicture(card.enum_PictureSize, player);
				UIUtil.SetSprite(card.sprite_Condition, Card.Utility.GetConditionIcon(player.condition));
				UIUtil.SetLabel(card.label_Hands, Card.Utility.GetHandText(player));
			}
			if (team != null)
			{
				SetTeamNameFromTeamID(player.teamID, team.enum_Language, team.enum_TeamName);
				SetTeamSymbolFromTeamID(player.teamID, team.enum_Symbol);
				SetTeamEmblemFromTeamID(player.teamID, team.enum_Emblem);
			}
		}

		public virtual void Apply(Match.Player player)
		{
			// A null match player is passed on as null, which takes the clearing path.
			Apply(player != null ? player.playerBase : null);
		}

		public void SetPlayerName(PlayerBase player, UnitEnum.NameType nameType = UnitEnum.NameType.Name_Only)
		{
			if (name == null || name.label_Name == null || player == null)
				return;
			// Year_Name puts the combined year-and-name text into the label; any other type writes
			// the plain name.
			UIUtil.SetLabel(name.label_Name, nameType == UnitEnum.NameType.Year_Name ? Card.Utility.GetPlayerYearAndName(player) : player.name);
		}

		/// <summary>
		/// The year (on its series background); with the name type Year_Name the name label gets the
		/// year and name too.
		/// </summary>
		public void SetPlayerYear(PlayerBase player, UnitEnum.Size size, bool makePixelPerfect, UnitEnum.NameType nameType = UnitEnum.NameType.Name_Only)
		{
			if (year == null || player == null)
				return;
			UIUtil.SetLabel(year.label_Year, Card.Utility.GetYearText(player.playerData));
			UIUtil.SetSprite(year.sprite_YearBG, Card.Utility.GetYearIcon(player.playerData, size), makePixelPerfect);
			if (nameType == UnitEnum.NameType.Year_Name)
				SetPlayerName(player, nameType);
		}

		public void SetPlayerPosition(PlayerPosition pos, bool isEng = false)
		{
			if (position == null)
				return;
			SetPlayerPosition(isEng ? Manage.Utility.GetPositionNameENG(pos) : Manage.Utility.GetPositionName(pos));
		}

		public void SetPlayerPosition(string text)
		{
			if (position == null)
				return;
			UIUtil.SetLabel(position.label_Position, text);
		}

		/// <summary>
		/// The lineup slot the player stands in: batting order for a batter, the pitcher slot name
		/// for a pitcher.
		/// </summary>
		public void SetPlayerSlotIndex(int slotIndex, bool isPitcher)
		{
			if (position == null)
				return;
			// Batter slots are zero-based on input: slot 0 shows "1" and slot 8 shows "9". Pitcher
			// slots show a name from Manage.Utility.GetLineupPositionPitcherName instead.
			UIUtil.SetLabel(position.label_SlotIndex, isPitcher ? Manage.Utility.GetLineupPositionPitcherName(slotIndex) : (slotIndex + 1).ToString());
		}

		public void SetPlayerEnchant(PlayerBase player, UnitEnum.Size size)
		{
			if (enchant == null || player == null)
				return;
			UIUtil.SetLabel(enchant.label_Enchant, Card.Utility.GetEnchantText(player));
			UIUtil.SetSprite(enchant.sprite_EnchantBG, Card.Utility.GetEnchantBG(player, size));
			UIUtil.SetSprite(enchant.sprite_EnchantBorder, Card.Utility.GetEnchantBorderName(player, size));
		}

		public void SetPlayerRank(PlayerBase player, UnitEnum.Size size)
		{
			if (rank == null || player == null)
				return;
			UIUtil.SetLabel(rank.label_Rank, player.rank.ToString());
			// The star shows only for a rank above 0. Rank 0 shows the label "0" with no star.
			UIUtil.SetActive(rank.sprite_RankStar, 0 < player.rank);
		}

		public void SetPlayerOverall(int overall)
		{
			if (card == null)
				return;
			UIUtil.SetLabel(card.label_Overall, overall.ToString());
		}

		public void SetPlayerPicture(UnitEnum.Size size, int playerID)
		{
			// Draws the photo by player ID; the private overload below draws it from a PlayerBase.
			if (card == null || card.texture_Picture == null)
				return;
			Card.Utility.SetPlayerPhoto(card.texture_Picture, size, playerID);
		}

		void SetPlayerPicture(UnitEnum.Size size, PlayerBase player)
		{
			if (card == null || card.texture_Picture == null)
				return;
			Card.Utility.SetPlayerPhoto(card.texture_Picture, size, player);
		}

		public void SetActiveCondition(bool isActive)
		{
			if (card == null)
				return;
			UIUtil.SetActive(card.sprite_Condition, isActive);
		}

		/// <summary>
		/// The name label's colours, glow and gradient from the label option's colour ids.
		/// </summary>
		public void SetNameOption(LabelOptionInfo labelOption)
		{
			if (name == null || name.label_Name == null || labelOption == null)
				return;
			// Every colour is read from ContentsColorTBL by its id. effectOption is cast straight
			// to UILabel.Effect, so its value must match one of that enum's members.
			name.label_Name.color = ContentsColorTBL.GetColor(labelOption.nameColorID);
			name.label_Name.effectStyle = (UILabel.Effect)labelOption.effectOption;
			name.label_Name.effectColor = ContentsColorTBL.GetColor(labelOption.effColorID);
			name.label_Name.applyGradient = labelOption.isGradation;
			name.label_Name.gradientTop = ContentsColorTBL.GetColor(labelOption.topGradationColorID);
			name.label_Name.gradientBottom = ContentsColorTBL.GetColor(labelOption.botGradationColorID);
		}

		/// <summary>
		/// Tints the picture (grey for a player who cannot be chosen, white for normal).
		/// </summary>
		public void SetTextureColor(Color color)
		{
			if (card == null)
				return;
			UIUtil.SetColor(card.texture_Picture, color);
		}

		public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language = UnitEnum.Language.English, UnitEnum.Length length = UnitEnum.Length.Full)
		{
			if (team == null || team.label_TeamName == null)
				return;
			TeamListData teamList = TeamListTBL.GetData(teamID);
			// An unknown team ID blanks the team name label.
			UIUtil.SetLabel(team.label_TeamName, teamList != null ? teamList.teamName : string.Empty);
		}

		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32)
		{
			if (team == null || team.sprite_TeamSymbol == null)
				return;
			TeamListData teamList = TeamListTBL.GetData(teamID);
			// An unknown team ID leaves the symbol sprite as it was, unlike the emblem below,
			// which is cleared.
			if (teamList == null)
				return;
			// Symbol_64 uses teamLogo_Temp01; every other symbol type uses teamSymbol.
			UIUtil.SetSprite(team.sprite_TeamSymbol, symbolType == UnitEnum.TeamSymbol.Symbol_64 ? teamList.teamLogo_Temp01 : teamList.teamSymbol, true);
		}

		public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
		{
			if (team == null || team.texture_TeamEmblem == null)
				return;
			TeamListData teamList = TeamListTBL.GetData(teamID);
			if (teamList == null)
			{
				UIUtil.SetTexture(team.texture_TeamEmblem, (Texture)null);
				return;
			}
			string emblemName;
			// Emblem_Primart_main uses teamLogo_Temp03 and Emblem_Primart uses teamLogo_Temp02.
			// Any other value, Emblem_Base included, uses teamEmblem.
			switch (emblemType)
			{
				case UnitEnum.TeamEmblem.Emblem_Primart_main: emblemName = teamList.teamLogo_Temp03; break;
				case UnitEnum.TeamEmblem.Emblem_Primart: emblemName = teamList.teamLogo_Temp02; break;
				default: emblemName = teamList.teamEmblem; break;
			}
			UIUtil.SetTexture(team.texture_TeamEmblem, emblemName, false);
		}

		/// <summary>
		/// The team colour behind the symbol, with the given alpha.
		/// </summary>
		public void SetTeamColorFromTeamID(int teamID, float alpha = 1f)
		{
			if (team == null || team.widget_TeamColor == null)
				return;
			// The team ID is turned into a team number before the colour lookup. The given alpha
			// replaces the colour's own, so 0.5 gives a half-transparent backing.
			Color color = Manage.Utility.GetTeamColor(Manage.Utility.GetTeamNoFromTeamID(teamID));
			color.a = alpha;
			UIUtil.SetColor(team.widget_TeamColor, color);
		}

		public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1f)
		{
			if (team == null || team.widget_TeamSubColor == null)
				return;
			// Same steps as SetTeamColorFromTeamID, but using the team's sub colour and the sub
			// colour widget.
			Color color = Manage.Utility.GetTeamSubColor(Manage.Utility.GetTeamNoFromTeamID(teamID));
			color.a = alpha;
			UIUtil.SetColor(team.widget_TeamSubColor, color);
		}
	}
}
