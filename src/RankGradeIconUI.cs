using UnityEngine;

/// <summary>
/// A versus grade emblem: the class icon and mark, and the rank for a top-rank class.
/// </summary>
public class RankGradeIconUI : UIBase
{
	[SerializeField] UISprite	sprite_ClassIcon;
	[SerializeField] UISprite	sprite_ClassMark;
	[SerializeField] UILabel	label_Rank;

	/// <summary>
	/// No data hides the emblem. The rank shows only for a top-rank class that has one.
	/// </summary>
	public void Apply(VersusUserGroupPointData data, int rank)
	{
		SetActive(data != null);
		if (data == null)
			return;

		UIUtil.SetSprite(sprite_ClassIcon, data.classIcon, true);
		UIUtil.SetSprite(sprite_ClassMark, data.classMark_S, true);

		bool showRank = data.isTopRank && 0 < rank;
		UIUtil.SetActive(label_Rank, showRank);
		if (showRank)
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetMoneyText(rank));
	}
}
