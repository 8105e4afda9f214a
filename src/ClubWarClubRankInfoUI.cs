/*
 * Picks the club rank panel to match the war state: the result panel while the club war is not
 * open, the progress panel while it is. Init hides both and routes their page and next-step clicks
 * to its own handlers, which pass them on to the callbacks its owner assigns.
 */
using UnityEngine;
using System;


public class ClubWarClubRankInfoUI : UIBase
{
	public Action<int> onClickPrev;
	public Action<int> onClickNext;
	public Action onClickNextStep;

	[UnityEngine.SerializeField]
	private ClubWarClubRankProgressInfoUI uiProgressInfo;
	[UnityEngine.SerializeField]
	private ClubWarClubRankResultInfoUI uiResultInfo;


	private ClubManager clubMgr	{ get { return Singleton<ClubManager>.Inst; } }


	public override void Init()
	{
		base.Init();

		if (uiProgressInfo != null)
		{
			uiProgressInfo.Init();
			uiProgressInfo.onClickPrev = OnClick_PrevPage;
			uiProgressInfo.onClickNext = OnClick_NextPage;
			UIUtil.SetActive(uiProgressInfo, false);
		}

		if (uiResultInfo != null)
		{
			uiResultInfo.Init();
			uiResultInfo.onClickPrev = OnClick_PrevPage;
			uiResultInfo.onClickNext = OnClick_NextPage;
			uiResultInfo.onClickNextStep = OnClick_NextStep;
			UIUtil.SetActive(uiResultInfo, false);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}


	/// <summary>
	/// Only the panel that matches the current state is activated and filled; hiding the other is
	/// left to Init.
	/// </summary>
	public void Apply(int page)
	{
		if (!clubMgr.clubWarInfo.isOpenedClubWar)
		{
			if (uiResultInfo != null)
			{
				UIUtil.SetActive(uiResultInfo, true);
				uiResultInfo.Apply(page);
			}
			return;
		}

		if (uiProgressInfo != null)
		{
			UIUtil.SetActive(uiProgressInfo, true);
			uiProgressInfo.Apply(page);
		}
	}


	/// <summary>
	/// The page is passed on unchanged; when no callback is assigned, the click is dropped.
	/// </summary>
	public void OnClick_PrevPage(int page)
	{
		if (onClickPrev != null)
		{
			onClickPrev(page);
		}
	}

	public void OnClick_NextPage(int page)
	{
		if (onClickNext != null)
		{
			onClickNext(page);
		}
	}

	/// <summary>
	/// The result panel calls this to move on; when no callback is assigned, nothing happens.
	/// </summary>
	public void OnClick_NextStep()
	{
		if (onClickNextStep != null)
		{
			onClickNextStep();
		}
	}
}
