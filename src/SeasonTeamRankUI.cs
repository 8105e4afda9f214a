using UnityEngine;

using Unit;
using Manage;

/// <summary>
/// 시즌제 순위 UI
/// </summary>
public class SeasonTeamRankUI : MonoBehaviour
{
	[SerializeField]
	private StringUIs stringUIs;
	[SerializeField]
	private ScrollViewUI	uiScrollView;
	
	/// <summary>
	/// Headers always use the six-column layout without the rank-change column, whatever the league
	/// mode.
	/// </summary>
	void Awake()
	{
		stringUIs.SetLabel(0, 900151);
		stringUIs.SetLabel(1, 900152);
		stringUIs.SetLabel(2, 900153);
		stringUIs.SetLabel(3, 900154);

		stringUIs.SetLabel(4, 900156);		// 승률
		stringUIs.SetLabel(5, 900157);		// GB
		
		// 개별 팀 순위 보기.
		this.uiScrollView.MakeGameObjectPool(5, 1);        // 팀 랭킹
	}

	/// <summary>
	/// 팀 순위 정보
	/// </summary>
	public void Apply(Season.TeamRanking rank)
	{
		// Clear first so a repeated Apply does not add rows after the previous ones.
		uiScrollView.RemoveAll();

		for (int i = 0; i < rank.teamRanks.Count; ++i)
        {
			var newListItem = uiScrollView.AddItem<SeasonTeamRankListItem>();
			if (newListItem != null)
			{
				newListItem.Apply(rank.teamRanks[i]);
			}
        }

        uiScrollView.ResetPosition();
    }
}
