/*
 * Picks the contribution view for the club war state: the progress panel while the war is open,
 * and the result panel otherwise. Init hides both panels and forwards the result panel's close and
 * previous buttons through this class's own events.
 */
using UnityEngine;
using System;

public class ClubWarContributionInfoUI : UIBase {
	[SerializeField]
	private ClubWarContributionProgressInfoUI uiProgressInfo;

	[SerializeField]
	private ClubWarContributionResultInfoUI uiResultInfo;


	public Action				onClickCloseResult;
	public Action				onClickPrevResult;

	private ClubManager 		clubMgr { get { return Singleton<ClubManager>.Inst; } }


	public override void Init()
	{
		base.Init();

		if(uiProgressInfo != null)
		{
			uiProgressInfo.Init();
			// Both panels start hidden, and Apply turns on only the one it picks.
			UIUtil.SetActive(uiProgressInfo, false);
		}

		if(uiResultInfo != null)
		{
			uiResultInfo.Init();
			uiResultInfo.onClickCloseResult = OnClickCloseResult;
			uiResultInfo.onClickPrevResult = OnClickPrevResult;
			UIUtil.SetActive(uiResultInfo, false);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		// Apply never hides the panel it does not pick, so a panel shown by an earlier call stays
		// active.
		if(clubMgr.clubWarInfo.isOpenedClubWar)
		{
			if(uiProgressInfo != null)
			{
				UIUtil.SetActive(uiProgressInfo, true);
				uiProgressInfo.Apply();
			}
		}
		else if(uiResultInfo != null)
		{
			UIUtil.SetActive(uiResultInfo, uiResultInfo != null );
			uiResultInfo.Apply();
		}
	}

	private void OnClickPrevResult() {
		if( onClickPrevResult != null )
			onClickPrevResult();
	}

	private void OnClickCloseResult() {
		if( onClickCloseResult != null )
			onClickCloseResult();
	}
}
