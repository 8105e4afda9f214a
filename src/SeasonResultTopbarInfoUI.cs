/*
 * Topbar header that writes a title, series name and level name into three inspector-assigned
 * labels through UIUtil.SetLabel; Init and Clear only defer to the base.
 */
using UnityEngine;

public class SeasonResultTopbarInfoUI : UIBase
{
	[SerializeField]
	private UILabel label_Title;

	[SerializeField]
	private UILabel label_SeriesName;

	[SerializeField]
	private UILabel label_LevelName;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(string title, string series, string level)
	{
		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_SeriesName, series);
		UIUtil.SetLabel(label_LevelName, level);
	}
}
