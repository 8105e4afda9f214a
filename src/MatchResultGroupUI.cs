/*
 * Base for the result screens. Each Group pairs a scene root with a prefab, and Init builds the
 * panel under that root with MakeUI, using PATH plus the panel's name as the resource path.
 * Subclasses reach the built panels through the protected fields. A group with no root stays
 * empty, and its isValid is false. Clear tears the panels down before the base Clear runs.
 */
using System;
using UnityEngine;

/// <summary>
/// Base of the match result views: the panels a result can show, each made from its prefab
/// under its root at Init. A group whose root is not wired holds no panel and is not valid.
/// </summary>
public class MatchResultGroupUI : UIBase
{
	/// <summary>
	/// One panel of the result view.
	/// </summary>
	[Serializable]
	public class Group<T> where T : UIBase
	{
		[SerializeField] private GameObject root_object;
		[SerializeField] private T prefab_object;

		public T uiObject { get; private set; }

		/// <summary>
		/// True only after Init has built the panel and until Clear.
		/// </summary>
		public bool isValid { get { return null != uiObject; } }

		public void Init(string path)
		{
			// Without a root the panel is not built and uiObject stays null.
			if (null != root_object)
				uiObject = MakeUI<T>(root_object, new UIResc(path, prefab_object));
		}

		public void Clear()
		{
			if (null != uiObject)
			{
				// The panel is cleared before the reference is dropped, so a second Clear does
				// nothing.
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// Each panel type gets a closed, non-generic subclass that Unity can serialize as a field.
	/// </summary>
	[Serializable] public class ScoreBoardGroup : Group<MatchScoreBoardUI> { }
	[Serializable] public class PitcherRecGroup : Group<MatchResultPitcherRecUI> { }
	[Serializable] public class TeamRecGroup : Group<MatchResultTeamRecUI> { }
	[Serializable] public class VersusGradeGroup : Group<MatchResultVsGradeUI> { }
	[Serializable] public class VersusPointGradeGroup : Group<MatchResultVsPointGradeUI>
	{
		public bool isVaild { get { return isValid; } }
	}
	[Serializable] public class VersusEffGradeGroup : Group<MatchResultVsEffGradeUI>
	{
		public bool isVaild { get { return isValid; } }
	}

	private const string PATH = "UI/Match/Result/";

	[SerializeField] protected ScoreBoardGroup groupResultBoard;
	[SerializeField] protected ScoreBoardGroup groupScoreBoard;
	[SerializeField] protected PitcherRecGroup groupPitcherRec;
	[SerializeField] protected TeamRecGroup groupMyTeamRec;
	[SerializeField] protected VersusGradeGroup groupVersusGrade;
	[SerializeField] protected VersusPointGradeGroup groupVersusPointGrade;
	[SerializeField] protected VersusEffGradeGroup groupVersusEffGrade;

	public override void Init()
	{
		base.Init();

		// The result board and the score board are both MatchScoreBoardUI, built from different
		// prefab paths.
		groupResultBoard.Init(PATH + "MatchResultBoardUI");
		groupScoreBoard.Init(PATH + "MatchScoreBoardUI");
		groupPitcherRec.Init(PATH + "MatchResultPitcherRecUI");
		groupMyTeamRec.Init(PATH + "MatchResultTeamRecUI");
		groupVersusGrade.Init(PATH + "MatchResultVsGradeUI");
		groupVersusPointGrade.Init(PATH + "MatchResultVsPointGradeUI");
		groupVersusEffGrade.Init(PATH + "MatchResultVsEffGradeUI");
	}

	public override void Clear()
	{
		groupResultBoard.Clear();
		groupScoreBoard.Clear();
		groupPitcherRec.Clear();
		groupMyTeamRec.Clear();
		groupVersusGrade.Clear();
		groupVersusPointGrade.Clear();
		groupVersusEffGrade.Clear();

		// Runs after the panels are cleared, in the reverse of Init's order.
		base.Clear();
	}
}
