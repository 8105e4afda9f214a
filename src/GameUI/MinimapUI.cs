/*
 * Draws the batter and the three base runners on a minimap. Apply measures the stadium from the
 * base positions and the minimap from its widget. Refresh then shows, hides and places each
 * marker, scaling world positions by those two sizes. Apply must run before Refresh; otherwise
 * both sizes stay zero and the scaled positions become NaN.
 */
using UnityEngine;
using GameUI;

namespace GameUI
{
	public class MinimapUI : UIBase
	{
		[SerializeField] UIWidget			   widget_Minimap;
		[SerializeField] MinimapItemUI[]	item_MinimapItem;

		#region Field
		public Vector2			stadiumSize	{ get; private set; }
		public Vector2			minimapSize	{ get; private set; }
		public Vector2			minimapHB	{ get; private set; }

		Match.GameManager		gameMgr		{ get { return Match.Instance.gameMgr; } }
		#endregion

		public	void			Apply()
		{
			base.Init();

			Vector3[] postion = new Vector3[ 4 ];

			for( int i = 0; i < postion.Length; i++ )
			{
				// Reads the first four BaseType values in enum order, 0 through 3.
				postion[ i ] = Match.Utility.GetBasePos( (Match.BaseType)i );
			}

			if( widget_Minimap != null )
			{
				minimapSize	= new Vector2( widget_Minimap.width, widget_Minimap.height );
				minimapHB	= widget_Minimap.transform.localPosition;
			}

			// Width is the x of base 0 minus the x of base 2, and height is the z of base 1 minus
			// the z of base 3. For example, bases 0 and 2 at x 20 and -20 give a width of 40.
			float width		= postion[ 0 ].x - postion[ 2 ].x;
			float height	= postion[ 1 ].z - postion[ 3 ].z;

			stadiumSize = new Vector2( width, height );
		}

		public	void			Refresh()
		{
			// The batter is handled before the runners. Runners fill slots 0 to 2, in the order
			// first, second, third base.
			SetBatterPlayer( gameMgr.attackTeam.curBatter );
			SetBatterPosition( gameMgr.attackTeam.curBatter );

			SetRunnerPlayer( 0, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) );
			SetRunnerPlayer( 1, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) );
			SetRunnerPlayer( 2, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) );
			
			SetRunnerPosition( 0, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) );
			SetRunnerPosition( 1, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) );
			SetRunnerPosition( 2, gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) );
		}

		#region Method
		public	void	SetBatterPlayer( Match.Player batter )
		{
			if( batter != null )
			{
				bool availableIndex		= IsAvailable();
				bool availableBatter	= IsAvailable( (int)Match.BaseType.eTYPE_BATTER );

				if( batter.aiAttack != null && availableIndex == true && availableBatter == true )
				{
					// A status at or past run counts as running, so the batter's slot takes the
					// runner look and shows a speed stat.
					if( (int)batter.aiAttack.GetActionStatus() >= (int)AttackStatus.run )
					{
						SetRunnerPlayer( (int)Match.BaseType.eTYPE_BATTER, batter );
					}
					else
					{
						item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].isActive = true;
						item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].SetBatter();
					}
					return;
				}
			}

			// Any failed check hides the batter marker: a null batter, no aiAttack, or a missing
			// slot.
			item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].isActive = false;
		}

		public	void	SetBatterPosition( Match.Player batter )
		{
			if( batter != null )
			{
				bool availableIndex		= IsAvailable();
				bool availableBatter	= IsAvailable( (int)Match.BaseType.eTYPE_BATTER );

				if( batter.aiAttack != null && availableIndex == true && availableBatter == true )
				{
					if( (int)batter.aiAttack.GetActionStatus() >= (int)AttackStatus.run )
					{
						SetRunnerPosition( (int)Match.BaseType.eTYPE_BATTER, batter );
					}
					else
					{
						item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].isActive				= true;
						// A batter who is not yet running is pinned at the minimap origin.
						item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].SetPosition( Vector2.zero );
					}
					return;
				}
			}

			item_MinimapItem[(int)Match.BaseType.eTYPE_BATTER].isActive = false;
		}

		public	void	SetRunnerPlayer( int nBase, Match.Player runner )
		{
			if( runner != null )
			{
				bool availableIndex		= IsAvailable();
				bool availableRunner	= IsAvailable( nBase );

				// aiAttack is checked before IsShowRunner because IsShowRunner reads
				// runner.aiAttack without checking it for null.
				if( availableIndex == true && availableRunner == true && runner.aiAttack != null && IsShowRunner( runner ) == true )
				{
					item_MinimapItem[nBase].isActive = true;
					item_MinimapItem[nBase].SetRunner();
					// Speed is rounded to a whole number, e.g. 62.4 gives 62.
					item_MinimapItem[nBase].SetStat( Mathf.RoundToInt( runner.playerStatus.GetStatus( Match.PlayerStatusType.C_Speed ) ) );
				}
				else
				{
					item_MinimapItem[nBase].isActive = false;
				}
			}
			else
			{
				item_MinimapItem[nBase].isActive = false;
			}
		}

		public	void	SetRunnerPosition( int nBase, Match.Player runner )
		{
			if( runner != null )
			{
				bool availableIndex		= IsAvailable();
				bool availableRunner	= IsAvailable( nBase );

				if( availableIndex == true && availableRunner == true && runner.aiAttack != null && IsShowRunner( runner ) == true )
				{
					item_MinimapItem[nBase].isActive = true;

					Vector3 footstep = runner.GetFootStepPos();

					Vector2 position = new Vector2( footstep.x, footstep.z );

					// Scales the world x/z into minimap units without any offset. For example, a
					// minimap 200 wide over a stadium 40 wide puts a footstep at x 10 at 50.
					position.x *= minimapSize.x / stadiumSize.x;
					position.y *= minimapSize.y / stadiumSize.y;

					item_MinimapItem[nBase].SetPosition( position );
				
				}
				else
				{
					item_MinimapItem[nBase].isActive = false;
				}
			}
			else
			{
				item_MinimapItem[nBase].isActive = false;
			}
		}
		#endregion	

		bool	IsAvailable()
		{
			return item_MinimapItem != null && item_MinimapItem.Length > 0;
		}

		bool	IsAvailable( int nBase )
		{
			// True only when the slot exists in the array and is assigned.
			if( item_MinimapItem.Length > nBase	&&	item_MinimapItem[nBase] != null )
			{				
				return true;
			}
			else
			{
				return false;
			}
			
		}
				

		bool	IsShowRunner( Match.Player runner )
		{
			// A null runner falls through to true; the shown callers reject null before calling.
			if( runner != null )
			{
				// 홈인시 숨김
				if( runner.aiAttack.isScore == true )
				{
					return false;
				}

				// 아웃시 숨김
				if( runner.aiAttack.isOut == true )
				{
					return false;
				}

				// 베이스드로우시 숨김
				if( runner.runState == E_RUN_STATE.None )
				{
					return false;
				}
			}

			return true;
		}
	}
}
