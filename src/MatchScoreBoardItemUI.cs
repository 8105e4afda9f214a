/*
 * Shows one scoreboard column: a title label with a top and a bottom value. The int and string
 * overloads format their arguments and forward them to the three-string Apply. The GameScore
 * overload works out one inning's top and bottom runs and shows dashes for halves not yet reached.
 * Each label is set only when it is assigned.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIDragScrollView))]
public class MatchScoreBoardItemUI : UIBase
{
	[SerializeField]
    protected UILabel label_Title;

    [SerializeField]
	protected UILabel label_TopValue;

    [SerializeField]
	protected UILabel label_BotValue;

	public virtual void Apply(int inning, int topValue, int botValue)
	{
		Apply(inning.ToString(), topValue.ToString(),botValue.ToString());
	}

	public virtual void Apply(string title, int topValue, int botValue)
	{
        Apply(title, topValue.ToString(), botValue.ToString());
	}

	public virtual void Apply(string title, string topValue, string botValue)
	{
		if(label_Title != null)
			UIUtil.SetLabel(label_Title, title);
		
        if(label_TopValue != null)
			UIUtil.SetLabel(label_TopValue, topValue);
		
        if(label_BotValue != null)
			UIUtil.SetLabel(label_BotValue, botValue);
	}

	/// <summary>
	/// With score.inning 5 and inningType Top, inning 6 shows dashes in both halves, inning 5 shows
	/// its top runs and a dash for the bottom, and inning 4 shows both scores.
	/// </summary>
	public virtual void Apply(Match.GameScore score, int inning)
	{
		string topValue;
		if(score.inning < inning)
			topValue = "-";
		else
			topValue = score.GetInningScore(inning, Match.InningType.Top).ToString();

		string botValue;
		if(score.inning < inning)
			botValue = "-";
		else if(score.inning == inning && score.inningType != Match.InningType.Bottom)
			botValue = "-";
		else
			botValue = score.GetInningScore(inning, Match.InningType.Bottom).ToString();

		if(label_Title != null)
			UIUtil.SetLabel(label_Title, inning.ToString());

		if(label_TopValue != null)
			UIUtil.SetLabel(label_TopValue, topValue);

		if(label_BotValue != null)
			UIUtil.SetLabel(label_BotValue, botValue);
	}
}
