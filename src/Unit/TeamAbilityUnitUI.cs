/*
 * Fills a team-ability panel from TeamAbilityData by showing, hiding, labelling, spriting and
 * tinting the widgets held in abilityInfo and addStat. The one-argument Apply serves a single
 * ability: it toggles every widget on whether data exists, hides all rank objects, then picks
 * icon, frame and background sprites by effect category and tints the icon background by grade.
 * The two-argument Apply merges team and enchant data: the team number drives the icon, the
 * enchant level the frame colour, the enchant rank one rank object, and both feed a merged stat
 * list and a joined name. Every setter writes straight into the shared serialized widgets, so a
 * later call overwrites what an earlier one set.
 */
using UnityEngine;

namespace Unit
{
	public class TeamAbilityUnitUI : UIBase
	{
		[SerializeField]
		public Unit.UnitSub.TeamAbilityInfo abilityInfo;

		[SerializeField]
		public Unit.UnitSub.TeamAbilityAddStat[] addStat;

		/// <summary>
		/// Visibility is set before any content, so a null data leaves every widget hidden and
		/// skips all the setters below.
		/// </summary>
		public void Apply(TeamAbilityData data)
		{
			UIUtil.SetActive(abilityInfo.label_Desc, data != null);
			UIUtil.SetActive(abilityInfo.label_Name, data != null);
			UIUtil.SetActive(abilityInfo.sprite_IconBG, data != null);
			UIUtil.SetActive(abilityInfo.sprite_Icon, data != null);
			UIUtil.SetActive(abilityInfo.sprite_Frame, data != null);
			UIUtil.SetActive(abilityInfo.sprite_ActiveBG, data != null);
			for (int i = 0; i < addStat.Length; i++)
			{
				UIUtil.SetActive(addStat[i].label_Addstat, data != null);
			}
			for (int i = 0; i < abilityInfo.go_rank.Length; i++)
			{
				UIUtil.SetActive(abilityInfo.go_rank[i], false);
			}
			if (data != null)
			{
				// This int overload writes data.name into label_Name; the TeamAbilityData overload
				// called last fills the stat lines.
				SetAddStat(data.name);
				SetTeamAbilityDesc(data.desc);
				SetTeamAbilityIcon(data.icon);
				SetTeamAbilityIconBG(data.effCategory, data.grade);
				SetTeamAbilityFrame(data.effCategory, data.isBM);
				SetTeamAbilityActiveBG(data.effCategory);
				SetTeamAbilityBG(data.effCategory);
				SetAddStat(data);
			}
		}

		public void SetAddStat(int stringID)
		{
			if (!(abilityInfo.label_Name == null))
			{
				UIUtil.SetLabel(abilityInfo.label_Name, stringID);
			}
		}

		public void SetTeamAbilityDesc(int stringID)
		{
			if (!(abilityInfo.label_Desc == null))
			{
				UIUtil.SetLabel(abilityInfo.label_Desc, stringID);
			}
		}

		public void SetTeamAbilityIcon(string icon)
		{
			if (!(abilityInfo.sprite_Icon == null))
			{
				// The atlas is assigned first so that the icon name is looked up in the
				// "AbilityIcons" atlas.
				abilityInfo.sprite_Icon.atlas = AppAtlas.Utility.GetUIAtlas("AbilityIcons");
				UIUtil.SetSprite(abilityInfo.sprite_Icon, icon);
			}
		}

		/// <summary>
		/// The shape picks the sprite and the grade picks the tint: grades 1 to 5 map to C, B, A, S
		/// and SS. For example, Square with grade 3 gives "DFAD_Icn01_2" tinted with the grade A
		/// colour. A grade outside 1 to 5 keeps the previous colour, and a category other than the
		/// three shapes gives an empty sprite name.
		/// </summary>
		public void SetTeamAbilityIconBG(TEAM_ABILITY_EFFECT_CATEGORY type, int grade)
		{
			string spriteName = string.Empty;
			if (type == TEAM_ABILITY_EFFECT_CATEGORY.Circle)
			{
				spriteName = "DFAD_Icn01_1";
			}
			else if (type == TEAM_ABILITY_EFFECT_CATEGORY.Square)
			{
				spriteName = "DFAD_Icn01_2";
			}
			else if (type == TEAM_ABILITY_EFFECT_CATEGORY.Hexagon)
			{
				spriteName = "DFAD_Icn01_3";
			}
			switch (grade)
			{
			case 1:
				UIUtil.SetColor(abilityInfo.sprite_IconBG, ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.C));
				break;
			case 2:
				UIUtil.SetColor(abilityInfo.sprite_IconBG, ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.B));
				break;
			case 3:
				UIUtil.SetColor(abilityInfo.sprite_IconBG, ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.A));
				break;
			case 4:
				UIUtil.SetColor(abilityInfo.sprite_IconBG, ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.S));
				break;
			case 5:
				UIUtil.SetColor(abilityInfo.sprite_IconBG, ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.SS));
				break;
			}
			UIUtil.SetSprite(abilityInfo.sprite_IconBG, spriteName);
		}

		public void SetTeamAbilityFrame(TEAM_ABILITY_EFFECT_CATEGORY type, bool isBM)
		{
			string spriteName = string.Empty;
			if (!(abilityInfo.sprite_Frame == null))
			{
				if (type == TEAM_ABILITY_EFFECT_CATEGORY.Circle)
				{
					spriteName = "DFAD_Icn02_1";
				}
				else if (type == TEAM_ABILITY_EFFECT_CATEGORY.Square)
				{
					spriteName = "DFAD_Icn02_2";
				}
				else if (type == TEAM_ABILITY_EFFECT_CATEGORY.Hexagon)
				{
					spriteName = "DFAD_Icn02_3";
				}
				UIUtil.SetSprite(abilityInfo.sprite_Frame, spriteName);
				// The colour ID is 30 when isBM is true and 7 otherwise, read from
				// ContentsColorTBL.
				UIUtil.SetColor(abilityInfo.sprite_Frame, ContentsColorTBL.GetColor((!isBM) ? 7 : 30));
			}
		}

		public void SetTeamAbilityActiveBG(TEAM_ABILITY_EFFECT_CATEGORY type)
		{
			if (abilityInfo.sprite_ActiveBG == null)
			{
				return;
			}
			string effect_BG_Path = string.Empty;
			// The colour ID defaults to 16 for the three shapes, and both pentagon categories
			// switch it to 1002.
			int colorID = 16;
			switch (type)
			{
			case TEAM_ABILITY_EFFECT_CATEGORY.Circle:
				effect_BG_Path = string.Empty;
				break;
			case TEAM_ABILITY_EFFECT_CATEGORY.Square:
				effect_BG_Path = string.Empty;
				break;
			case TEAM_ABILITY_EFFECT_CATEGORY.Hexagon:
				effect_BG_Path = string.Empty;
				break;
			case TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team:
				effect_BG_Path = string.Empty;
				colorID = 1002;
				break;
			case TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Enchant:
				effect_BG_Path = string.Empty;
				colorID = 1002;
				break;
			}
			UIUtil.SetActive(abilityInfo.sprite_ActiveBG, colorID != -1);
			if (colorID != -1)
			{
				UIUtil.SetSprite(abilityInfo.sprite_ActiveBG, effect_BG_Path, false);
				UIUtil.SetColor(abilityInfo.sprite_ActiveBG, ContentsColorTBL.GetColor(colorID));
			}
			if (abilityInfo.texture_ActiveEff != null)
			{
				// The effect texture gets a fixed tint whose red and blue are given as fractions
				// of 255.
				UIUtil.SetColor(abilityInfo.texture_ActiveEff, new UIColor(111f / 255f, 1f, 159f / 255f));
			}
		}

		/// <summary>
		/// Both pentagon categories share the "DFAD_Icn4_4" background, and nothing happens when
		/// sprite_BG is unset.
		/// </summary>
		public void SetTeamAbilityBG(TEAM_ABILITY_EFFECT_CATEGORY type)
		{
			string bgname = string.Empty;
			if (abilityInfo.sprite_BG != null)
			{
				switch (type)
				{
				case TEAM_ABILITY_EFFECT_CATEGORY.Circle:
					bgname = "DFAD_Icn4_1";
					break;
				case TEAM_ABILITY_EFFECT_CATEGORY.Square:
					bgname = "DFAD_Icn4_2";
					break;
				case TEAM_ABILITY_EFFECT_CATEGORY.Hexagon:
					bgname = "DFAD_Icn4_3";
					break;
				case TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team:
				case TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Enchant:
					bgname = "DFAD_Icn4_4";
					break;
				}
				UIUtil.SetSprite(abilityInfo.sprite_BG, bgname);
			}
		}

		/// <summary>
		/// Writes one label per addStat slot from data.addStat at the same index. The loop runs
		/// addStat.Length times, so data.addStat is expected to hold at least that many entries.
		/// </summary>
		public void SetAddStat(TeamAbilityData data)
		{
			int i = 0;
			while (true)
			{
				if (i >= addStat.Length)
				{
					return;
				}
				UIUtil.SetLabel(addStat[i].label_Addstat, TeamAbility.Utility.GetAddStat(data.addStat[i]));
				i++;
			}
		}

		/// <summary>
		/// The order matters: the backgrounds are forced to Pentagon_Team after the team and
		/// enchant parts are applied, and the name is set last so it replaces any earlier label
		/// text.
		/// </summary>
		public void Apply(TeamAbilityData teamData, TeamAbilityData enchantData)
		{
			ApplyTeamData(teamData);
			ApplyEnchantData(enchantData);
			ApplyRankData(enchantData);
			SetTeamAbilityBG(TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team);
			SetTeamAbilityActiveBG(TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team);
			SetAddStat(teamData, enchantData);
			// -1 marks a missing side, which SetTeamAbilityName skips when building the name.
			SetTeamAbilityName((teamData != null) ? teamData.name : (-1), (enchantData != null) ? enchantData.name : (-1), true);
		}

		/// <summary>
		/// The icon background is hidden here, and SetTeamIcon turns it back on for whichever
		/// background it chooses.
		/// </summary>
		public void ApplyTeamData(TeamAbilityData data)
		{
			UIUtil.SetActive(abilityInfo.sprite_Icon, data != null);
			UIUtil.SetActive(abilityInfo.sprite_IconBG, false);
			if (data != null)
			{
				SetTeamIcon(data.deckTeamNo);
			}
		}

		/// <summary>
		/// Team number 0 shows only the white "Card_Img_Team_Over_Back02" background and no icon.
		/// Any other number loads that team's logo from the 64-pixel symbol atlas at 0.8 scale, and
		/// a missing TeamListTBL row gives an empty sprite name.
		/// </summary>
		public void SetTeamIcon(int teamNo)
		{
			UIUtil.SetActive(abilityInfo.sprite_Icon, teamNo != 0);
			UIUtil.SetActive(abilityInfo.sprite_IconBG, false);
			if (teamNo == 0)
			{
				UIUtil.SetActive(abilityInfo.sprite_IconBG, true);
				UIUtil.SetSprite(abilityInfo.sprite_IconBG, "Card_Img_Team_Over_Back02");
				UIUtil.SetColor(abilityInfo.sprite_IconBG, Color.white);
				return;
			}
			TeamListData dataFromTeamNO = TeamListTBL.GetDataFromTeamNO(teamNo);
			abilityInfo.sprite_Icon.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();
			UIUtil.SetSprite(abilityInfo.sprite_Icon, (dataFromTeamNO == null) ? string.Empty : dataFromTeamNO.teamLogo_Temp01);
			abilityInfo.sprite_Icon.transform.localScale = new Vector3(0.8f, 0.8f);
			UIUtil.SetActive(abilityInfo.sprite_IconBG, true);
			UIUtil.SetSprite(abilityInfo.sprite_IconBG, "Card_Img_Team_Over_Back");
		}

		/// <summary>
		/// Enchant levels pick the frame colour by threshold: 10 or more, 7 to 9, 4 to 6, 2 to 3,
		/// and below 2. For example, deckEnchant 5 gives (253, 215, 101).
		/// </summary>
		public void ApplyEnchantData(TeamAbilityData data)
		{
			UIColor frameColor = null;
			UIUtil.SetActive(abilityInfo.sprite_Frame, data != null);
			if (data != null)
			{
				UIUtil.SetSprite(abilityInfo.sprite_Frame, "DFAD_Icn02_4");
				if (data.deckEnchant >= 10)
				{
					frameColor = new UIColor(227, 43, 43);
				}
				else if (data.deckEnchant >= 7)
				{
					frameColor = new UIColor(28, 143, 240);
				}
				else if (data.deckEnchant >= 4)
				{
					frameColor = new UIColor(253, 215, 101);
				}
				else if (data.deckEnchant >= 2)
				{
					frameColor = new UIColor(201, 201, 201);
				}
				else
				{
					frameColor = new UIColor(103, 53, 42);
				}
				UIUtil.SetColor(abilityInfo.sprite_Frame, frameColor);
			}
		}

		/// <summary>
		/// Each rank object is hidden, and any child sprite lacking an atlas or atlas texture gets
		/// the card common atlas. Then only the object at index deckRank - 1 is shown. For example,
		/// deckRank 3 with five objects shows index 2, while deckRank 0 or one past the array shows
		/// none.
		/// </summary>
		public void ApplyRankData(TeamAbilityData data)
		{
			if (abilityInfo.go_rank.Length != 0 && data != null)
			{
				for (int rankIndex = 0; rankIndex < abilityInfo.go_rank.Length; rankIndex++)
				{
					if (null != abilityInfo.go_rank[rankIndex])
					{
						UISprite[] sprites = abilityInfo.go_rank[rankIndex].transform.GetComponentsInChildren<UISprite>();
						for (int i = 0; i < sprites.Length; i++)
						{
							if (sprites[i] != null && (sprites[i].atlas == null || sprites[i].atlas.texture == null))
							{
								sprites[i].atlas = AppAtlas.Utility.GetCardCommonAtlas();
							}
						}
					}
					UIUtil.SetActive(abilityInfo.go_rank[rankIndex], false);
				}
				if (data.deckRank > 0 && data.deckRank - 1 < abilityInfo.go_rank.Length && abilityInfo.go_rank[data.deckRank - 1] != null)
				{
					UIUtil.SetActive(abilityInfo.go_rank[data.deckRank - 1], true);
				}
			}
		}

		/// <summary>
		/// An enchant name alone wins over a deck name alone. When both exist they are joined by
		/// the format, which uses a wide run of spaces when bLineBreak is set, giving for example
		/// "A               B". The label is hidden when the result is empty.
		/// </summary>
		private void SetTeamAbilityName(int deckStringID, int enchantStringID, bool bLineBreak = false)
		{
			string format = "{0} {1}";
			string deckName = string.Empty;
			string enchantName = string.Empty;
			string abilityName = string.Empty;
			if (deckStringID != -1)
			{
				deckName = Manage.Utility.GetString(deckStringID);
			}
			if (enchantStringID != -1)
			{
				enchantName = Manage.Utility.GetString(enchantStringID);
			}
			if (!string.IsNullOrEmpty(enchantName))
			{
				abilityName = enchantName;
			}
			else if (!string.IsNullOrEmpty(deckName))
			{
				abilityName = deckName;
			}
			if (bLineBreak)
			{
				format = "{0}               {1}";
			}
			if (!string.IsNullOrEmpty(deckName) && !string.IsNullOrEmpty(enchantName))
			{
				abilityName = string.Format(format, deckName, enchantName);
			}
			UIUtil.SetActive(abilityInfo.label_Name, !string.IsNullOrEmpty(abilityName));
			UIUtil.SetLabel(abilityInfo.label_Name, abilityName);
		}

		/// <summary>
		/// The team and enchant stats are merged by GetResultAddStat. If the merged list is null or
		/// empty, the labels keep their previous state. Otherwise all labels are hidden, then the
		/// first min(slots, results) are filled, and each is shown only if its text is non-empty;
		/// with three slots and two results, the third stays hidden.
		/// </summary>
		private void SetAddStat(TeamAbilityData teamData, TeamAbilityData enchantData)
		{
			System.Collections.Generic.List<AddStatData> list = TeamAbility.Utility.GetResultAddStat((teamData != null) ? teamData.addStat : null, (enchantData != null) ? enchantData.addStat : null);
			if (list != null && list.Count > 0)
			{
				for (int i = 0; i < addStat.Length; i++)
				{
					UIUtil.SetActive(addStat[i].label_Addstat, false);
				}
				for (int j = 0; j < addStat.Length && list.Count - 1 >= j; j++)
				{
					UIUtil.SetLabel(addStat[j].label_Addstat, TeamAbility.Utility.GetAddStat(list[j]));
					UIUtil.SetActive(addStat[j].label_Addstat, !string.IsNullOrEmpty(TeamAbility.Utility.GetAddStat(list[j])));
				}
			}
		}

		/// <summary>
		/// The effect object is created under this panel only on first use and afterwards just
		/// toggled.
		/// </summary>
		private void SetDeckEffect(bool bActive)
		{
			if (null == abilityInfo.go_EquipEff)
			{
				abilityInfo.go_EquipEff = UIUtil.GetPrefab(base.gameObject, GetDeckEffectUI(), false);
			}
			if (null != abilityInfo.go_EquipEff)
			{
				UIUtil.SetActive(abilityInfo.go_EquipEff, bActive);
			}
		}

		/// <summary>
		/// Returns the loaded GameObject, or null when loading yields none.
		/// </summary>
		private GameObject GetDeckEffectUI()
		{
			GameObject gameObject = AssetLoader.LoadAsset<GameObject>(string.Empty, string.Empty);
			if (null != gameObject)
			{
				return gameObject;
			}
			return null;
		}
	}
}
