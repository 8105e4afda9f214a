// Stands in for Unity's engine API: [SerializeField] and the scene/prefab wiring it implies.
// The scenes and prefabs are not here, so when a component is created each of its serialized fields
// (public, or [SerializeField]) of a GameObject or Component type that is still null gets a blank child
// object named after the field (a field that names a prefab gets it as the prefab's asset: it never wakes, its
// copies do); serialized arrays and lists get empty ones, and an array or list the script
// sized itself gets a blank (or, of a plain class, a new instance) in each empty slot, inside a plain class
// too. A serialized field of a plain class (non-abstract, [Serializable], not an engine object) that is
// still null gets a new instance, as Unity makes it, and that instance's own reference fields (or those of
// an instance the script made itself) get blanks in turn; plain classes inside it get instances too, each
// type once along the chain (so classes that refer to each other do not loop). A component type
// that is already being filled further up the chain gets no blank objects again, so field types that refer
// to each other do not loop; the depth is limited too. A serialized [Serializable] struct of the game's own gets its
// own fields filled as such a class's. A field that the prefab holds inside another field's object gets its blank
// there (PrefabParents). An array the script leaves unsized that its prefab
// sizes gets the prefab's slots (PrefabSlots), and so a blank or an instance in each, with the values the
// prefab gives their own fields (PrefabSlotValues), as a blank for a single field gets its prefab's.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Unity puts no usage limit on it; the game also marks properties with it (which serializes nothing).
	public sealed class SerializeField : Attribute
	{
	}

	internal static class SerializedReferences
	{
		const int MaxDepth = 8;
		static int s_Depth;
		static readonly List<Type> s_Filling = new List<Type>();

		internal static bool IsCoreType(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static bool IsReferenceType(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		internal static void Fill(Component c)
		{
			Assembly engine = typeof(Object).Assembly;
			if (c.GetType().Assembly == engine) return;
			// Past MaxDepth, or inside a component of the same type, only the plain parts are filled (inline
			// classes, empty arrays): no more blank objects.
			bool shallow = s_Depth >= MaxDepth || s_Filling.Contains(c.GetType());
			s_Depth++;
			s_Filling.Add(c.GetType());
			try
			{
				for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsSerialized(f) || f.IsInitOnly) continue;
						try
						{
							SizeAsPrefab(f, c);
							// An array or list the script sized itself (as its prefab would) gets a blank in each empty slot.
							if (SlotType(f.GetValue(c)) != null)
							{
								if (shallow) continue;
								FillSlots((System.Collections.IList)f.GetValue(c), f.Name, c);
								SetSlotValues(f, (System.Collections.IList)f.GetValue(c));
								continue;
							}
							Array sized = f.GetValue(c) as Array;
							// A sized array of a plain class gets an instance in each empty slot, as Unity makes them.
							if (sized != null && sized.Rank == 1 && IsPlainSerializable(sized.GetType().GetElementType()))
							{
								for (int i = 0; i < sized.Length; i++)
									if (sized.GetValue(i) == null) sized.SetValue(shallow ? NewInstance(sized.GetType().GetElementType()) : NewPlain(sized.GetType().GetElementType(), c), i);
								continue;
							}
							// A plain class the script made itself gets its reference fields as Unity fills it.
							object made = f.GetValue(c);
							if (made != null && !shallow && IsPlainSerializable(made.GetType())) { FillMade(made, c); f.SetValue(c, made); }
							if (f.GetValue(c) != null) continue;
							if (shallow && (IsReferenceType(f.FieldType) || f.FieldType.IsAbstract)) continue;

							object blank = IsPlainSerializable(f.FieldType) ? (shallow ? NewInstance(f.FieldType) : NewPlain(f.FieldType, c)) : Blank(f.FieldType, f.Name, PrefabParent(f, c));
							if (blank != null) { f.SetValue(c, blank); SetSlotValues(f, new[] { blank }); }
						}
						catch (Exception e) { Debug.LogException(e); }
					}
				}
			}
			finally { s_Depth--; s_Filling.RemoveAt(s_Filling.Count - 1); }
		}

		// A class or struct of the game's own that Unity serializes inline: not the runtime's or the engine's.
		internal static bool IsPlainSerializable(Type t)
		{
			return (t.IsClass || t.IsValueType && !t.IsEnum) && !t.IsArray && !t.IsAbstract && !t.ContainsGenericParameters && !typeof(Delegate).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0
				&& !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Object).Assembly;
		}

		// Unity makes a serialized class without calling a constructor that takes arguments.
		static object NewInstance(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		// The plain types being made, along the chain.
		static readonly List<Type> s_Plain = new List<Type>();

		static object NewPlain(Type type, Component owner)
		{
			s_Plain.Add(type);
			try { return FillPlain(NewInstance(type), type, owner); }
			finally { s_Plain.RemoveAt(s_Plain.Count - 1); }
		}

		static void FillMade(object plain, Component owner)
		{
			s_Plain.Add(plain.GetType());
			try { FillPlain(plain, plain.GetType(), owner); }
			finally { s_Plain.RemoveAt(s_Plain.Count - 1); }
		}

		// The plain class's own serialized reference fields that are still null get blanks under the owner; a
		// plain class inside it (a field, or a sized array's empty slots) gets an instance in turn, each type
		// once along the chain, so classes that refer to each other do not loop.
		static object FillPlain(object plain, Type type, Component owner)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.IsInitOnly) continue;
					SizeAsPrefab(f, plain);
					if (IsPlainSerializable(f.FieldType))
					{
						if (f.GetValue(plain) == null && !s_Plain.Contains(f.FieldType)) f.SetValue(plain, NewPlain(f.FieldType, owner));
						else if (f.GetValue(plain) != null && !s_Plain.Contains(f.GetValue(plain).GetType())) { object made = f.GetValue(plain); FillMade(made, owner); f.SetValue(plain, made); }
						continue;
					}
					if (SlotType(f.GetValue(plain)) != null) FillSlots((System.Collections.IList)f.GetValue(plain), f.Name, owner);
					Array sized = f.GetValue(plain) as Array;
					if (sized != null && sized.Rank == 1 && IsPlainSerializable(sized.GetType().GetElementType()) && !s_Plain.Contains(sized.GetType().GetElementType()))
						for (int i = 0; i < sized.Length; i++)
							if (sized.GetValue(i) == null) sized.SetValue(NewPlain(sized.GetType().GetElementType(), owner), i);
					if (f.GetValue(plain) != null) continue;
					object blank = Blank(f.FieldType, f.Name, owner);
					if (blank != null) f.SetValue(plain, blank);
				}
			}
			return plain;
		}

		// The slots that a screen's prefab holds in an array its script leaves unsized, by the field's class
		// (nested classes joined by '+') and name: as many as the code and its tables index.
		static readonly Dictionary<string, int> PrefabSlots = new Dictionary<string, int>
		{
			{ "SeasonActionPointInfoUI.uxRewardItems", 3 },		// the steps of a level's SeasonActionPointReward row
			{ "SeasonActionPointInfoUI.uxRewardStepSlots", 3 },
			{ "SeasonActionPointInfoUI.uxActionPointInfo", 3 },	// the SeasonActionPoint rows
			{ "SeasonInitUI.uxRewardItems", 3 },
			{ "SeasonResultFinalPageUI+RewardGroupUI.uxRewardItems", 3 },
			{ "SeasonResultPennantRacePageUI+RewardGroupUI.unit_Item", 3 },	// the items of a SeasonPennantRaceReward row
			{ "SeasonResultMVPAwardPageUI.uxRewardItem", 2 },	// the award's item and its points
			{ "HomerunUserInfoUI.uxItemUnits", 4 },		// three reward items and the kept one
			{ "HomerunRankRewardListItem.uxRewardItems", 3 },	// HomerunRankRewardListItem.IconType.Max
			{ "HomerunRankRewardInfoUI.uxItemUnits", 4 },
			{ "MatchOffenceLineupUI.item_lineupPlayers", 9 },	// the batters
			{ "MatchOffenceLineupUI.go_Staffs", 3 },		// the manager and the two coaches
			{ "MatchOffenceLineupUI.label_Empty", 3 },
			{ "MatchDefenceLineupUI.go_Staffs", 3 },
			{ "MatchDefenceLineupUI.label_Empty", 3 },
			{ "GameSimulToolTipItem.go_Staffs", 3 },
			{ "GameSimulToolTipItem.label_Empty", 3 },
			{ "GameInningInfoUI.toggle_Balls", 3 },		// the count's lamps
			{ "GameInningInfoUI.toggle_Strikes", 2 },
			{ "GameInningInfoUI.toggle_Outs", 2 },
			{ "GameUI.MinimapUI.item_MinimapItem", 4 },	// a runner on each base and the batter (Match.BaseType.Max)
			{ "PlayerRecruitLobbySelectUI.uiItems", 3 },	// PlayerRecruitLobbySceneUI.ButtonType.Max
			{ "PlayerRecruitLobbyItemUI.label_DescTitle", 4 },	// a row for each scouter kind (1 to 4)
			{ "PlayerRecruitLobbyItemUI.label_Desc", 4 },
			{ "PlayerDetailBoxUI.TogglePlayer", 3 },		// PlayerDetailBoxUI.ToggleType
			{ "StaffTradeBoxUI.button_Increase", 3 },
			{ "StaffTradeBoxUI.label_Button", 3 },
			{ "GameHRModeBuffUI.item_Buffs", 4 },
			{ "GameHRModeHitResultUI.item_HitResults", 6 },	// each Match.HRGameResult the homerun mode shows (Hit to BullsEye)
			{ "VersusHistoryRankTabUI.uiToggleTab", 5 },		// Versus.eRankKind.Max
			{ "VersusHistoryRankTabUI.uiToggleTitle", 5 },
			{ "VersusHistoryRankInfoUI.uiItemSlot", 4 },		// the rank icon, the money and two items (SetReward)
			{ "MainMenuSceneUI.label", 19 },			// the lobby's captions, label[0] to label[18]
			{ "Unit.PlayerStatUI.stats", 7 },			// PlayerBuffStatUI sets slots 0 to 6
			{ "Unit.PlayerRecordUI.records", 10 },		// SeasonPlayerRecordListItem sets slots 0 to 9
			{ "Unit.TeamAbilityUnitUI.addStat", 5 },		// TeamAbilityTBL.statCount
			{ "Event7DayDailyCheckUI.elements", 7 },		// the week's days, EventGift's week rows
			{ "Event7DayDailyCheckUI.label_Day", 7 },
			{ "ClubWarUserRankingInfoUI.uxItemUnits", 3 },	// a ClubBattleRankingReward row's RewardItem
			{ "ClubWarRankingRewardItemUI.uxItemUnits", 3 },
			{ "ClubWarContributionUserRankInfoUI.uxItemUnits", 3 },	// a ClubBattlePointReward row's RewardItem
			{ "ClubWarContributionRewardItemUI.uxItemUnits", 3 },
			{ "GamePlayerChangeViewItem.toggle_Runners", 3 },	// first, second and third base
			{ "MatchMinimapUI.item_MinimapItem", 4 },		// a runner on each base and the batter (SetRunnerPosition 0 to 3)
			{ "MatchMinimapUI.label_Speed", 4 },
			{ "ClubMyInfoListUI.toggle_Marks", 3 },		// ClubMyInfoListUI.Type.Max
			{ "TeamManagePlayerStatCompareUI.label_StatName", 7 },	// its pitcherStats and batterStats rows
			{ "TeamManagePlayerStatCompareUI.label_StatValue", 7 },
			{ "TeamManagePlayerStatCompareUI.label_StatDiff", 7 },
			{ "MatchActionScoreBoardUI+InningInfo.toggle_Balls", 3 },	// the count's lamps
			{ "MatchActionScoreBoardUI+InningInfo.toggle_Strikes", 2 },
			{ "MatchActionScoreBoardUI+InningInfo.toggle_Outs", 2 },
			{ "MatchBatterPointUI.sprite_PowerPoints", 5 },	// a star for each power band
			{ "MatchTeamOverallUI.label", 4 },			// label[0] to label[3]
			{ "MatchTeamOverallUI.label_PlayerName", 2 },	// the away and the home team
			{ "MatchTeamOverallUI.label_PitcherPower", 2 },
			{ "MatchTeamOverallUI.label_BatterPower", 2 },
			{ "MatchTeamOverallUI.label_TeamPower", 2 },
			{ "MatchTeamOverallUI.sprite_Nation", 2 },
			{ "MatchPlayMiddleScoreboardUI.label_teamScore", 2 },	// the away and the home team
			{ "MatchPlayMiddleScoreboardUI.label_Field", 2 },
			{ "MatchPlayMiddleScoreboardUI.label_teamName", 2 },
			{ "MatchPlayMiddleScoreboardUI.sprite_teamlogo", 2 },
			{ "MatchPlayMiddleScoreboardUI.sprite_teamColor", 2 },
			{ "MatchEndMiddleScoreboardUI.label_teamScore", 2 },
			{ "MatchEndMiddleScoreboardUI.label_Field", 2 },
			{ "MatchEndMiddleScoreboardUI.label_teamName", 2 },
			{ "MatchEndMiddleScoreboardUI.sprite_teamlogo", 2 },
			{ "MatchEndMiddleScoreboardUI.sprite_teamColor", 2 },
			{ "TurnVersusHistoryBoxUI.label", 4 },		// label[0] to label[3]
			{ "TurnVersusHistoryBoxUI.toggle", 4 },		// TurnVersusHistoryBoxUI.Page
			{ "MatchPitchGaugeUI+ResultGroup.object_Result", 4 },	// Match.PitchRelease.Max
			{ "HRDerbyRoundUIs.uiRounds", 7 },			// the matches of the derby, SeasonHomerunTournament's rows
			{ "SeasonHRDerbyRewardBoxUI.rewardSlots", 2 },		// a level's Season_Homerun_Result_Rewards rows
			{ "SeasonAllStarTeamRosterUI.uiPlayers", 10 },	// a slot a position of an AllStarTeam, DH to RF
			{ "SeasonAllStarTeamSelectUI.uiAllStarTeamItem", 2 },	// the two all-star teams of SeasonAllStarDefine
		};

		// The values that the prefab gives its slots' own serialized fields, by field name, one a slot.
		static readonly Dictionary<string, Dictionary<string, int[]>> PrefabSlotValues = new Dictionary<string, Dictionary<string, int[]>>
		{
			{ "HRDerbyRoundUIs.uiRounds", new Dictionary<string, int[]>	// SeasonHomerunTournament's round and index
				{ { "round", new[] { 1, 1, 1, 1, 2, 2, 3 } }, { "match", new[] { 1, 2, 3, 4, 1, 2, 1 } } } },
			{ "SeasonAllStarTeamRosterUI.uiPlayers", new Dictionary<string, int[]>	// PlayerPosition.DH to RF, P the starter
				{ { "position", new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 } } } },
			{ "TurnVersusHistoryBoxUI.prefab_BatterRec", new Dictionary<string, int[]> { { "recordType", new[] { 1 } } } },	// MatchPlayerRecordListUI.Type.Batter
			{ "VersusMatchRecordBoxUI.prefab_BatterRec", new Dictionary<string, int[]> { { "recordType", new[] { 1 } } } },
			{ "GameHRModeHitResultUI.item_HitResults", new Dictionary<string, int[]> { { "enum_Result", new[] { 0, 1, 2, 3, 4, 5 } } } },	// Match.HRGameResult
		};

		// The fields whose object the prefab holds inside another field's, by the field's class and name: that field.
		static readonly Dictionary<string, string> PrefabParents = new Dictionary<string, string>
		{
			{ "SeasonAllStarTeamSelectUI.uiWrapContent", "uiScrollView" },	// its UICenterOnChild centres the scroll view
		};

		static Component PrefabParent(FieldInfo f, Component owner)
		{
			string parent;
			if (!PrefabParents.TryGetValue(f.DeclaringType.FullName + "." + f.Name, out parent)) return owner;
			return f.DeclaringType.GetField(parent, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner) as Component ?? owner;
		}

		static void SetSlotValues(FieldInfo f, System.Collections.IList slots)
		{
			Dictionary<string, int[]> values;
			if (!PrefabSlotValues.TryGetValue(f.DeclaringType.FullName + "." + f.Name, out values)) return;
			foreach (KeyValuePair<string, int[]> value in values)
				for (int i = 0; i < slots.Count; i++)
					slots[i].GetType().GetField(value.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(slots[i], value.Value[i]);
		}

		static void SizeAsPrefab(FieldInfo f, object owner)
		{
			int count;
			if (f.FieldType.IsArray && f.GetValue(owner) == null && PrefabSlots.TryGetValue(f.DeclaringType.FullName + "." + f.Name, out count))
				f.SetValue(owner, Array.CreateInstance(f.FieldType.GetElementType(), count));
		}

		// The element type of a one-dimensional array or a List of engine objects, else null.
		static Type SlotType(object value)
		{
			Type t = value == null ? null : value.GetType();
			Type element = t == null ? null : t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
				: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			return element != null && IsReferenceType(element) ? element : null;
		}

		static void FillSlots(System.Collections.IList slots, string name, Component owner)
		{
			for (int i = 0; i < slots.Count; i++)
				if (slots[i] == null) slots[i] = Blank(SlotType(slots), name + i, owner);
		}

		static object Blank(Type type, string name, Component owner)
		{
			if (type == typeof(GameObject)) return NewChild(name, owner);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.ContainsGenericParameters) return null;
				GameObject go = NewChild(name, owner);
				// A prefab the field names stands as its asset: never awake itself, only its copies.
				go.m_IsAsset = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
				return go.AddComponent(type);
			}
			if (type.IsArray && type.GetArrayRank() == 1)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			return null;
		}

		static GameObject NewChild(string name, Component owner)
		{
			var go = new GameObject(name, false, owner.transform);
			go.m_AutoAdd = true;
			return go;
		}
	}
}
