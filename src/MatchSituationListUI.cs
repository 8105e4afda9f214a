/*
 * Shows the recent situation entries of the current inning and half as pooled rows in a grid. Init
 * runs once: it creates the pool, passes up to the last three situations to Apply and sets the
 * title. Apply skips change-in and change-out entries and gets a row from GetItem. GetItem returns
 * the oldest row to the pool when the grid is full, then re-lays out the grid.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MatchSituationListUI : UIBase {
	[SerializeField]
	private UILabel label_Title;
	
	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private GameObject go_PreFab;
	
	private GameObjectPool goPool;
	
	private bool isInit = false;
	
	public Action onClickButton;

	private Match.GameManager gameMgr {get {return Match.Instance.gameMgr;}}
	private Match.GameSituation gameSituation {get {return gameMgr.gameSituation;}}
	private Match.GameInfo gameInfo {get {return gameMgr.gameInfo;}}
	private Match.InningType inningType {get {return gameInfo.gameScore.inningType;}}
	// 현재 이닝의 말/초.
	private Match.InningType curinningType {get; set;}	
	
	public override void Init()
	{
		if (isInit)
			return;
		
		ResetSituation();
		
		if (goPool == null)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, go_PreFab, 4, 1);
		}
		
		List<Match.GameSituationInfo> listSituation = gameSituation.GetListToInning(gameInfo.gameScore.inning, inningType);
		if (listSituation != null)
		{
			// Walks the last entries, at most three, from oldest to newest: with 5 entries it
			// applies indexes 2, 3 and 4.
			int maxShow = Math.Min(3, listSituation.Count);
			while(maxShow > 0 && listSituation.Count - maxShow >= 0)
			{
				Apply(listSituation[listSituation.Count - maxShow]);
				--maxShow;
			}
		}
		
		SetString();
		
		isInit = true;
	}	
	
	public void SetString()
	{
		UIUtil.SetLabel(label_Title, 910063, (UIColor)null); // 경기 상황
	}

	public void Apply(Match.GameSituationInfo info)
	{
		// Change-in and change-out entries get no row.
		if (info.situation != Match.GameSituationType.CHANGE_IN)
		{	
			if (info.situation == Match.GameSituationType.CHANGE_OUT)
				return;
			
			// Situation Assign
			MatchSituationInfoUI itemUI = GetItem();
			if (itemUI == null)
				return;
			
			itemUI.Apply(info);			
			// Each row's object name is its situation's sequence number.
			itemUI.name = info.sequence.ToString();
		}
	}
	
	private MatchSituationInfoUI GetItem()
	{
		GameObject instance = null;
		if (goPool == null)
			return null;
		
		// With four rows present, the first (oldest) child goes back to the pool before the new
		// row is added.
		if (uiGrid.transform.childCount >= 4)
		{
			goPool.Delete(uiGrid.transform.GetChild(0).gameObject);
		}

		instance = goPool.AddChild(uiGrid.gameObject);
			
		RepositionSituation();
		
		if (instance == null)
			return null;
		
		return instance.GetComponent<MatchSituationInfoUI>();
	}
	
	public void RepositionSituation()
	{
		if (uiGrid != null)
		{
			uiGrid.repositionNow = true;
			uiGrid.Reposition();

			UIUtil.MarkAsChanged(uiGrid);
		}
	}

	public void ResetSituation()
	{
		if (goPool == null)
			return;
		
		goPool.Remove(uiGrid.gameObject);
	}
	
	public void OnClickButton()
	{
		if (onClickButton != null)
		{
			onClickButton();
		}
	}
}
