/*
 * One entry in a scrolling team carousel. Apply binds the index, data, click handler and logo,
 * then resets the item to uncentered. Center toggles the highlighted look. A click fires the
 * handler only when the item is already centered. In every case it then tries to center itself,
 * through UICenterOnChild if one exists, or otherwise by springing a clipped panel.
 */
using System;
using UnityEngine;

public class TeamCreateListItem : UIDragScrollView
{
	[SerializeField] private UISprite		sprite_black;
	[SerializeField] private UISprite		sprite_team;
	[SerializeField] private GameObject		eff_TeamSelect;
	
	public TeamGroupData teamData = null;
	
	private Action<TeamGroupData>	clickAction = null;
	
	public bool isCenter
	{
		get;
		private set;
	}
	
	public int index
	{
		get;
		private set;
	}
	
	public void Apply(int index, TeamGroupData data, Action<TeamGroupData> clickaction, string teamlogo)
	{
		this.index = index;
		this.teamData = data;
		this.clickAction = clickaction;
		this.sprite_team.spriteName = teamlogo;
		Center(false);
	}
	
	public void Center(bool bCenter)
	{
		isCenter = bCenter;
		
		sprite_black.gameObject.SetActive(!bCenter);
		// The centered logo is drawn at depth 4 instead of 2, so it sits above its usual layer.
		sprite_team.depth = bCenter ? 4 : 2;
		
		UIUtil.SetActive(eff_TeamSelect, bCenter);
	}
	
	void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		
		if (null != clickAction && isCenter)
			clickAction(teamData);
		
		UICenterOnChild centerOnChild = NGUITools.FindInParents<UICenterOnChild>(this.gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		
		if (centerOnChild != null)
		{
			if (centerOnChild.enabled)
				centerOnChild.CenterOn(this.transform);	
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None) 
		{
			UIScrollView m_scrollView = panel.gameObject.GetComponent<UIScrollView>();
			
			// The negated panel-local position of this item is the panel offset that brings the
			// item to the panel origin.
			Vector3 vec = -panel.cachedTransform.InverseTransformPoint(this.transform.position);
			// On any axis the scroll view can't move, the panel keeps its current coordinate.
			if (!m_scrollView.canMoveHorizontally)
			{
				Vector3 panelVec = panel.cachedTransform.localPosition;
				vec.x = panelVec.x;
			}
			if (!m_scrollView.canMoveVertically)
			{
				Vector3 panelVec = panel.cachedTransform.localPosition;
				vec.y = panelVec.y;
			}
			SpringPanel.Begin(panel.cachedGameObject, vec, 6f);
		}
	}
}
