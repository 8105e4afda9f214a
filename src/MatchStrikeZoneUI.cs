/*
 * Shows the strike-zone sprite and keeps it sized and placed from
 * Match.GameUtil.GetStrikeZoneSize. Entering PitchAndSteal refreshes the geometry and stops the
 * sprite's animation, and entering any other state re-enables it. SetActive decides visibility per
 * state from the attacking team, the catcher-lead flag, the homerun mode and the last hit result.
 */
using UnityEngine;

public class MatchStrikeZoneUI : UIBase, Match.IGameStateUI
{
	#region member variable
	[SerializeField] private UISprite sprite_StrikeZone;
	[SerializeField] private Animation ani_StrikeZone;
	#endregion
	
	#region properties
	public UISprite sprite_Strike
	{
		get{ return sprite_StrikeZone; }
	}
	
	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}
	
	private Match.GameInfo gameInfo
	{
		get{ return gameMgr.gameInfo; }
	}

	private bool isCatcherLead
	{
		get{ return gameMgr.isCatcherLead; }
	}
	#endregion
	
	#region public
	public override void Init()
	{
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}
	
	public void Refresh()
	{
		Rect rect = Match.GameUtil.GetStrikeZoneSize();
		// Size is applied before position; both come from the same rect, whose x and y become the
		// sprite's world position.
		Resize(rect);
		Reposition( new Vector2(rect.x, rect.y) );
	}
	
	public void Resize(Rect rect)
	{
		if(sprite_StrikeZone == null)
			return;
		
		// Width is made non-negative while height is cast as is; casting truncates, so a rect of
		// width -120.6 and height 80.9 gives 120 by 80.
		sprite_StrikeZone.width		= (int)Mathf.Abs(rect.width);
		sprite_StrikeZone.height	= (int)rect.height;
	}
	
	public void Reposition(Vector2 position)
	{
		if(sprite_StrikeZone == null)
			return;
		
		sprite_StrikeZone.transform.position = position;
	}
	#endregion
	
	#region IGameStateUI
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		
		if(state == Match.StateType.PitchAndSteal)
		{
			Refresh();
			
			if(ani_StrikeZone != null)
				ani_StrikeZone.enabled = false;
		}
		else
		{
			if(ani_StrikeZone != null)
				ani_StrikeZone.enabled = true;
		}
	}
	
	public void OnUpdate(Match.StateType state)
	{
	}
	
	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;

		switch(state)
		{
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
			// When the local team is fielding, the zone is shown only if the catcher leads.
			if(gameMgr.attackTeam.isMyTeam)
				isActive = true;
			else
				isActive = isCatcherLead;
			break;
			
		case Match.StateType.ThrowStart:
			{
				isActive = gameMgr.isHomerun;
			}
			break;
			
		case Match.StateType.ThrowEnd:
			{
				if(gameMgr.isHomerun)
				{
					isActive = true;
				}
				else
				{
					// Outside a homerun game, the zone stays up only for a ball or strike result.
					isActive = (gameInfo.hitResult == Match.HitResult.Ball) || (gameInfo.hitResult == Match.HitResult.Strike);
				}
			}
			break;

		case Match.StateType.Throw:
		case Match.StateType.Hit:
		case Match.StateType.Hold:
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
			break;
			
		case Match.StateType.TurnEnd:
			// Keeps whatever visibility the previous state left.
			isActive = this.isActive;
			break;
		}
		
		SetActive(isActive);
	}
	#endregion
}
