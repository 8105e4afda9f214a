/*
 * Static lookup helpers that turn table rows into display values: grade strings for numeric
 * values, textures loaded from fixed asset paths, truncated percentage text, player-name search
 * results, and legend player lists filtered by team, position or launch index. The legend checks
 * chain together: the FilterType overload of CheckLegendMaterialRegist picks a list through one of
 * the three GetLegendPlayerTBLDataBy methods, then calls the int overload on each entry and stops
 * at the first true. The name search fills separate match buckets and joins them in a fixed
 * priority order without duplicates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Legend;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// Returns the grade string of the pitch color table row for the value, or an empty string
		/// when no row exists, so callers can display the result without a null check.
		/// </summary>
		public static string GetGradeRating(int value)
		{
			PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(value);
			string result;
			if (data != null)
			{
				result = data.grade;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Same pattern as GetGradeRating but reads the position color table; an unknown value
		/// gives an empty string.
		/// </summary>
		public static string GetPositionGrade(int value)
		{
			PlayerDefinePositionGradeData data = PlayerDefinePositionColorTBL.GetData(value);
			string result;
			if (data != null)
			{
				result = data.grade;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Returns null when the item table has no row for the UID; otherwise loads the row's icon
		/// through the string overload.
		/// </summary>
		public static Texture2D GetItemIcon(int nItemUID)
		{
			ItemTBLData data = ItemTBL.GetData(nItemUID);
			Texture2D result;
			if (data != null)
			{
				result = Utility.GetItemIcon(data.itemIcon);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// The asset path is a fixed prefix plus the icon name; what comes back for an unknown name
		/// depends on AssetLoader.
		/// </summary>
		public static Texture2D GetItemIcon(string strIconName)
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/Item/Icon/" + strIconName);
		}

		public static Texture2D GetTrophyIcon(string strTrophyName)
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/Trophy/" + strTrophyName);
		}

		public static string GetPercentString(float value, int precision = 0)
		{
			string text;
			string result = string.Empty;
			// Truncates rather than rounds, e.g. value 0.12345 with precision 1 gives 123.45,
			// truncated to 123, times 0.1 is 12.3, formatted as "12.3%"; 0.9999 with precision 0
			// gives "99%".
			float scaled = value * (float)Math.Pow(10.0, precision) * 100f;
			int truncated = (int)scaled;
			double scale = Math.Pow(10.0, -precision);
			double percent = truncated * scale;
			// The format string's decimal count matches the precision, so the digits kept by
			// truncation are all printed.
			text = "{0:F" + precision.ToString() + "}%";
			result = string.Format(text, percent);
			return result;
		}

		public static string GetPercentString(int minValue, int maxValue, int precision = 0)
		{
			// The ratio is clamped to 0..1, so the text runs from 0% to 100%; e.g. 3 of 8 with
			// precision 1 gives 0.375, 375, then "37.5%".
			double ratio = Mathf.Clamp01((float)minValue / (float)maxValue);
			int truncated = (int)(ratio * Math.Pow(10.0, precision) * 100.0);
			double scale = Math.Pow(10.0, -precision);
			double percent = truncated * scale;
			string str = "{0:F" + precision.ToString() + "}%";
			return string.Format(str, percent);
		}

		public static Texture2D GetEventDaily7DBGTexture()
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/UIScene/MainMenuScene/daily7_info_bg");
		}

		public static Texture2D GetEventDailyBGTexture()
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/UIScene/MainScene/BTN/T_MainMenu_Event_BG");
		}

		/// <summary>
		/// Input with a space is matched only against full names, blank-stripped on both sides.
		/// Input without a space fills three buckets: matches that succeed only after blanks are
		/// removed (when Name_Language is 0), first-name matches and last-name matches. The result
		/// lists full-name hits first, then those buckets in that order, each sorted with
		/// CompareString, and each name appears once.
		/// </summary>
		public static List<string> GetPlayerListByInputString(string name)
		{
			List<string> list = new List<string>();
			List<string> lastNameMatches = new List<string>();
			List<string> firstNameMatches = new List<string>();
			List<string> blankOnlyMatches = new List<string>();
			bool contains = name.Contains(" ");
			Dictionary<int, PlayerData> playerDataList = PlayerTBL.GetPlayerDataList();
			foreach (PlayerData player in playerDataList.Values)
			{
				if (!contains)
				{
					// The last condition keeps this bucket to names that match only once blanks
					// are stripped, not as typed.
					if (0 == GameSetting.Name_Language && Utility.ReplaceBlank(player.fullName).Contains(Utility.ReplaceBlank(name)) && !player.fullName.Contains(name))
					{
						if (!blankOnlyMatches.Contains(player.fullName))
						{
							blankOnlyMatches.Add(player.fullName);
						}
						// Sorting after each addition keeps the bucket ordered at every step; the
						// final order is the same as sorting once.
						blankOnlyMatches.Sort(Utility.CompareString);
					}
					if (Utility.ReplaceBlank(player.firstName).Contains(Utility.ReplaceBlank(name)))
					{
						if (!firstNameMatches.Contains(player.fullName))
						{
							firstNameMatches.Add(player.fullName);
						}
						firstNameMatches.Sort(Utility.CompareString);
					}
					if (Utility.ReplaceBlank(player.lastName).Contains(Utility.ReplaceBlank(name)))
					{
						if (!lastNameMatches.Contains(player.fullName))
						{
							lastNameMatches.Add(player.fullName);
						}
						lastNameMatches.Sort(Utility.CompareString);
					}
				}
				else
				{
					if (Utility.ReplaceBlank(player.fullName).Contains(Utility.ReplaceBlank(name)))
					{
						if (!list.Contains(player.fullName))
						{
							list.Add(player.fullName);
						}
						list.Sort(Utility.CompareString);
					}
				}
			}
			// Appending the buckets in this order sets the priority: blank-only matches, then
			// first names, then last names; a name already listed keeps its earlier place.
			foreach (string fullName in blankOnlyMatches)
			{
				if (!list.Contains(fullName))
				{
					list.Add(fullName);
				}
			}
			foreach (string fullName in firstNameMatches)
			{
				if (!list.Contains(fullName))
				{
					list.Add(fullName);
				}
			}
			foreach (string fullName in lastNameMatches)
			{
				if (!list.Contains(fullName))
				{
					list.Add(fullName);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the IDs of every player whose blank-stripped full name contains the
		/// blank-stripped input, or an empty list when none match.
		/// </summary>
		public static List<int> GetPlayerListByFullName(string name)
		{
			List<int> list = new List<int>();
			Dictionary<int, PlayerData> playerDataList = PlayerTBL.GetPlayerDataList();
			foreach (PlayerData playerData in playerDataList.Values)
			{
				if (Utility.ReplaceBlank(playerData.fullName).Contains(Utility.ReplaceBlank(name)))
				{
					list.Add(playerData.playerID);
				}
			}
			return list;
		}

		/// <summary>
		/// Entries whose playerID has no player table row are skipped instead of failing.
		/// </summary>
		public static List<LegendPlayerTBLData> GetLegendPlayerTBLDataByTeamNo(int teamNo)
		{
			List<LegendPlayerTBLData> dataList = LegendPlayerListTBL.GetDataList();
			List<LegendPlayerTBLData> list = new List<LegendPlayerTBLData>();
			foreach (LegendPlayerTBLData legendPlayerTBLData in dataList)
			{
				PlayerData data = PlayerTBL.GetData(legendPlayerTBLData.playerID);
				if (data != null)
				{
					if (teamNo == data.teamNo)
					{
						list.Add(legendPlayerTBLData);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Matches only on the player's main position, so players who can also play that position
		/// are not included.
		/// </summary>
		public static List<LegendPlayerTBLData> GetLegendPlayerTBLDataByPosNo(int positionNo)
		{
			List<LegendPlayerTBLData> dataList = LegendPlayerListTBL.GetDataList();
			List<LegendPlayerTBLData> list = new List<LegendPlayerTBLData>();
			foreach (LegendPlayerTBLData legendPlayerTBLData in dataList)
			{
				PlayerData data = PlayerTBL.GetData(legendPlayerTBLData.playerID);
				if (data != null)
				{
					if (positionNo == data.mainPosition)
					{
						list.Add(legendPlayerTBLData);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns null when no launch row exists at the index; otherwise returns the legend
		/// entries whose release number equals that row's launchNo.
		/// </summary>
		public static List<LegendPlayerTBLData> GetLegendPlayerTBLDataByIndex(int index)
		{
			LegendLaunchTBLData dataListByIndex = LegendLaunchTBL.GetDataListByIndex(index);
			List<LegendPlayerTBLData> result;
			if (dataListByIndex == null)
			{
				result = null;
			}
			else
			{
				result = LegendPlayerListTBL.GetDataListByReleaseNo(dataListByIndex.launchNo);
			}
			return result;
		}

		/// <summary>
		/// For Position and Team the index is a position or team number; any other filter type
		/// treats it as a launch index. The result is false for a null or empty list, and true as
		/// soon as one entry has registrable material.
		/// </summary>
		public static bool CheckLegendMaterialRegist(Legend.FilterType type, int index)
		{
			List<LegendPlayerTBLData> list = new List<LegendPlayerTBLData>();
			bool result = false;
			if (type == Legend.FilterType.Position)
			{
				list = Utility.GetLegendPlayerTBLDataByPosNo(index);
			}
			else
			{
				if (type == Legend.FilterType.Team)
				{
					list = Utility.GetLegendPlayerTBLDataByTeamNo(index);
				}
				else
				{
					list = Utility.GetLegendPlayerTBLDataByIndex(index);
				}
			}
			if (list == null)
			{
				return result;
			}
			foreach (LegendPlayerTBLData legendPlayerTBLData in list)
			{
				if (Utility.CheckLegendMaterialRegist(legendPlayerTBLData.legendUID))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// False when there is no material entry, no player list, or no card, or when the card is
		/// already FinalComplete. Otherwise true if any material that is not FixEnchant is Possible.
		/// </summary>
		public static bool CheckLegendMaterialRegist(int legendUID)
		{
			CardInfo cardInfo = Singleton<LegendManager>.Inst.FindCard(legendUID);
			MaterialInfo materialInfo = Singleton<LegendManager>.Inst.FindMaterial(legendUID);
			bool result;
			if (materialInfo == null)
			{
				result = false;
			}
			else
			{
				List<PlayerMaterial> lstPlayer = materialInfo.lstPlayer;
				if (lstPlayer == null)
				{
					result = false;
				}
				else
				{
					if (cardInfo == null)
					{
						result = false;
					}
					else
					{
						if (cardInfo.cardState == CardState.FinalComplete)
						{
							result = false;
						}
						else
						{
							bool anyPossible = false;
							foreach (PlayerMaterial current in lstPlayer)
							{
								if (current.cardType != CardType.FixEnchant)
								{
									if (current.registerState == RegisterState.Possible)
									{
										anyPossible = true;
									}
								}
							}
							result = anyPossible;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Contact maps to B_LContact, and the C_ types map to their B_ counterparts; any type not
		/// listed gives PlayerAddStat.Max.
		/// </summary>
		public static PlayerAddStat GetPlayerAddState(AddStatType statType)
		{
			switch (statType)
			{
			case AddStatType.B_Contact:
			{
				return PlayerAddStat.B_LContact;
			}
			case AddStatType.B_Power:
			{
				return PlayerAddStat.B_Power;
			}
			case AddStatType.B_BattingEye:
			{
				return PlayerAddStat.B_Eye;
			}
			case AddStatType.C_Speed:
			{
				return PlayerAddStat.B_Speed;
			}
			case AddStatType.C_Defense:
			{
				return PlayerAddStat.B_Defense;
			}
			case AddStatType.C_Throw:
			{
				return PlayerAddStat.B_Throw;
			}
			case AddStatType.P_Control:
			{
				return PlayerAddStat.P_Control;
			}
			case AddStatType.P_Movement:
			{
				return PlayerAddStat.P_Movement;
			}
			case AddStatType.P_Power:
			{
				return PlayerAddStat.P_Power;
			}
			case AddStatType.P_Speed:
			{
				return PlayerAddStat.P_Speed;
			}
			case AddStatType.P_Stamina:
			{
				return PlayerAddStat.P_Stamina;
			}
			case AddStatType.P_Spirits:
			{
				return PlayerAddStat.P_Spirits;
			}
			case AddStatType.P_Recovery:
			{
				return PlayerAddStat.P_Recovery;
			}
			default:
			{
				return PlayerAddStat.Max;
			}
			}
		}
	}
}
