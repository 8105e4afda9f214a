/*
 * Builds localized season labels by mapping rounds, series, innings, result ranks and lineup slots
 * to string-table IDs, which Manage.Utility.GetString or GetStringFormat then resolves. Several
 * methods branch on Config flags (isCYVERA, isSYVIZO, isCPBL), which decide whether a league name
 * is prefixed and which format is used. GetPostSeasonSeriseResultName is built on both overloads
 * of GetPostSeasonSeriseTypeNameID: the bool overload gives a raw ID, and the int league overload
 * gives a finished string. Inputs that match no case fall back to a Module1 value, to 0 or to an
 * empty string.
 */
namespace Season.App
{
	using UnityEngine;

	using System.Text;

	using Match;
	using Manage;

	static class Utility
	{
		/// <summary>라운드 이름 문자열 반환, TZ용</summary>
		public static string GetSeasonRoundName(int noRound)
		{
			// ex) N 라운드
			return Manage.Utility.GetStringFormat(911621, noRound);
		}

		/// <summary>시리즈 이름 문자열 반환, TZ용</summary>
		public static string GetSeasonSeriesName(SeasonSeries series)
		{
			// PennantRace and the four post-season tiers each map to their own string ID.
			switch (series)
			{
				case SeasonSeries.PennantRace:		return Manage.Utility.GetString(911038);
				case SeasonSeries.PostSeason_C:		return Manage.Utility.GetString(911039);
				case SeasonSeries.PostSeason_B:		return Manage.Utility.GetString(911040);
				case SeasonSeries.PostSeason_A:		return Manage.Utility.GetString(911041);
				case SeasonSeries.PostSeason_S:		return Manage.Utility.GetString(911042);
			}

			// Any series value that the switch does not handle returns the string from Module1.kf
			// instead.
			return Module1.kf<string>(1790575046u);
		}

		/// <summary>공수 이름 문자열 반환, TZ용</summary>
		public static string GetSeasonInningTypeName(int inning, InningType inningType)
		{
			// An inningType equal to 0 picks string 910020, and any other value picks 910021; that
			// label and inning fill format 911043. For example, inning 3 with type 0 formats
			// 911043 with 3 and string 910020.
			return Manage.Utility.GetStringFormat(911043, inning, (inningType == 0) ? Manage.Utility.GetString(910020) : Manage.Utility.GetString(910021));
		}

		/// <summary>포스트시즌 시리즈 이름 문자열 얻기</summary>
		public static int GetPostSeasonSeriseTypeNameID(SeasonSeries type, bool isShortName)
		{
			// Short names use the 9004xx IDs. Long names use the 9110xx IDs, which are the same
			// ones GetSeasonSeriesName uses for these tiers; for example, PostSeason_A gives
			// 900418 short and 911041 long.
			if (isShortName == true)
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_A:		return 900418;
					case SeasonSeries.PostSeason_B:		return 900417;
					case SeasonSeries.PostSeason_C:		return 900416;
					case SeasonSeries.PostSeason_S:		return 900419;
				}
			}
			else
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_A:		return 911041;
					case SeasonSeries.PostSeason_B:		return 911040;
					case SeasonSeries.PostSeason_C:		return 911039;
					case SeasonSeries.PostSeason_S:		return 911042;
				}
			}

			// PennantRace, or any other series that is not a post-season tier, gives 0 in either
			// mode.
			return 0;
		}

		/// <summary>
		/// Shares its name with the overload above, but passing an int league instead of a bool
		/// returns the finished display string rather than an ID.
		/// </summary>
		public static string GetPostSeasonSeriseTypeNameID(SeasonSeries type, int league)
		{
			// Stays empty in the non-CYVERA branch, so Concat there adds no prefix.
			string str_post_season = string.Empty;

			if (Config.isCYVERA == false)
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_C: return string.Concat(str_post_season, Manage.Utility.GetString(900416));
					case SeasonSeries.PostSeason_B: return string.Concat(str_post_season, Manage.Utility.GetString(900417));
					case SeasonSeries.PostSeason_A: return string.Concat(str_post_season, Manage.Utility.GetString(900418));
					case SeasonSeries.PostSeason_S: return Manage.Utility.GetString(900419);
				}
			}
			else
			{
				// League 1 picks prefix 900402 and any other value picks 900403; the prefix goes
				// before tiers C, B and A, while tier S gets no prefix in either branch.
				str_post_season = Manage.Utility.GetString(league == 1 ? 900402 : 900403);

				switch (type)
				{
					case SeasonSeries.PostSeason_C: return string.Concat(str_post_season, Manage.Utility.GetString(900416));
					case SeasonSeries.PostSeason_B: return string.Concat(str_post_season, Manage.Utility.GetString(900417));
					case SeasonSeries.PostSeason_A: return string.Concat(str_post_season, Manage.Utility.GetString(900418));
					case SeasonSeries.PostSeason_S: return Manage.Utility.GetString(900419);
				}
			}

			// Series that are not post-season tiers fall through to an empty string.
			return string.Empty;
		}

		/// <summary>결과 타이틀 이름 반환, TZ용</summary>
		public static string GetSeasonResultTitle(SeasonSeries type, int userLeague)
		{
			// Every series whose enum value is greater than PennantResult gets the fixed title
			// 900423, so the league logic below only runs for PennantResult and lower values.
			if (SeasonSeries.PennantResult < type)
				return Manage.Utility.GetString(900423);

			int leagueLocaKey = 0;
			string titleName = string.Empty;

			if (userLeague == 1) leagueLocaKey = 900402;
			else leagueLocaKey = 900403;

			// Only non-CYVERA titles get the league prefix. userLeague 1 selects one league key and
			// any other value the other.
			if (Config.isCYVERA == false)
			{
				// The format string from Module1.kg joins the league name with string 900422.
				titleName = string.Format(Module1.kg<string>(3177152641u), Manage.Utility.GetString(leagueLocaKey), Manage.Utility.GetString(900422));
			}
			else
			{
				titleName = Manage.Utility.GetString(900422);
			}

			return titleName;
		}

		/// <summary>포스트시즌 시리즈 결과 이름 문자열 얻기</summary>
		public static string GetPostSeasonSeriseResultName(int rank, int league)
		{
			// Stays empty when rank matches no case, or when no Config flag in that case applies.
			string resultName = string.Empty;

			// rank is cast straight to SeasonSeries, so callers pass the enum's integer value.
			switch ((SeasonSeries)rank)
			{
				case SeasonSeries.PostSeason_C:
					// CYVERA inserts the league-prefixed series name into 911205, SYVIZO formats
					// 900414 with a fixed number (5 here, 4 for B, 3 for A), and any other config
					// leaves the result empty.
					if (Config.isCYVERA) resultName = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					else if (Config.isSYVIZO) resultName = Manage.Utility.GetStringFormat(900414, 5);
					break;
				case SeasonSeries.PostSeason_B:
					if (Config.isCYVERA) resultName = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					else if (Config.isSYVIZO) resultName = Manage.Utility.GetStringFormat(900414, 4);
					break;
				case SeasonSeries.PostSeason_A:
					// rank - 1 names the series whose enum value is one below the current tier,
					// and that name is inserted into 911204.
					if (Config.isCYVERA) resultName = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					else if (Config.isSYVIZO) resultName = Manage.Utility.GetStringFormat(900414, 3);
					break;
				case SeasonSeries.PostSeason_S:
					// Outside CYVERA, the format joins the long S name
					// (GetPostSeasonSeriseTypeNameID(S, false) gives 911042) with 911726;
					// SeriesResult builds the same pair with 911725.
					if (Config.isCYVERA) resultName = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					else if (Config.isSYVIZO || Config.isCPBL) resultName = string.Format(Module1.kf<string>(4264849468u), Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911726));
					break;
				case SeasonSeries.SeriesResult:
					// Every non-CYVERA config takes the else branch here, not only SYVIZO and CPBL.
					if (Config.isCYVERA) resultName = Manage.Utility.GetStringFormat(911203, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, league));
					else resultName = string.Format(Module1.kf<string>(4264849468u), Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911725));
					break;
			}

			return resultName;
		}

		/// <summary>라인업 포지션 이름 문자열 얻기</summary>
		public static string GetLineupItemPitcherName(int slotIndex)
		{
			// Slots 0 to 4 share ID 900026, slots 5 to 9 each have their own ID, and slot 10 uses
			// 900028.
			switch (slotIndex)
			{
				case 0: return Manage.Utility.GetString(900026);
				case 1: return Manage.Utility.GetString(900026);
				case 2: return Manage.Utility.GetString(900026);
				case 3: return Manage.Utility.GetString(900026);
				case 4: return Manage.Utility.GetString(900026);
				case 5: return Manage.Utility.GetString(900034);
				case 6: return Manage.Utility.GetString(900035);
				case 7: return Manage.Utility.GetString(900036);
				case 8: return Manage.Utility.GetString(900037);
				case 9: return Manage.Utility.GetString(900038);
				case 10: return Manage.Utility.GetString(900028);
			}

			// Any slot outside 0 to 10 returns the Module1.ke value.
			return Module1.ke<string>(3985263314u);
		}
	}
}
