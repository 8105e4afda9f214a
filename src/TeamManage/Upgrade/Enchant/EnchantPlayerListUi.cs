/*
 * Shows a scrollable list of player cards for an enchant screen, laid out in rows of four cards,
 * with a fixed set of four pooled containers that the scroll view recycles as rows scroll into
 * view. Initialize must run first: it builds the sort and category menus, creates the containers
 * and fills them from the scene UI's player query for the current category and sort. Each wrap
 * callback refills one container for the list row it now shows. Menu clicks change the selection
 * and title, then query the list again; the scene UI also supplies the target and material players
 * used to mark each card.
 */
using Garlania.Helper;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

namespace TeamManage.Upgrade.Enchant
{
	/// <summary>
	/// 강화 플레이어 리스트
	/// </summary>
	public class EnchantPlayerListUI : MonoBehaviour
	{
		#region Variables
		[SerializeField, Header ("NGUI")]
		private UILabel label_CategoryInven;

		[SerializeField, Header ("UnitUI")]
		private ScrollViewUI												scrollViewUI;
		[SerializeField]
		private EnchantPlayerListCardItem									prefabCardItem;
		[SerializeField]
		private MenuListUI													menuSort;
		[SerializeField]
		private UILabel														sortTitle;
		[SerializeField]
		private MenuListUI													menuCategory;
		[SerializeField]
		private UILabel														categoryTitle;

		/// <summary>
		/// Only these four containers exist; every visible row reuses one of them.
		/// </summary>
		private ContainerItem[] arrContainerItem = new ContainerItem[ 4 ];

		private List<PlayerBase>												lstPlayer;
		private PlayerEnchantUI													sceneUI;
		private PlayerListMenuItem												curItem;
		#endregion

		#region Property
		/// <summary>
		/// Reads shared static selection state in PlayerListMenuItem, so it reflects whichever
		/// Category item was last selected, not a field of this instance.
		/// </summary>
		public Category category
		{
			get { return ( Category )PlayerListMenuItem.GetSelectedTypeIdx( PlayerListMenuItem.Type.Category ); }
		}

		public Sort sort
		{
			get { return ( Sort )PlayerListMenuItem.GetSelectedTypeIdx( PlayerListMenuItem.Type.Sort ); }
		}
		#endregion

		#region Override Function
		/// <summary>
		/// Order matters: InitMenu sets the selection that category and sort read, and
		/// InitContainer fills arrContainerItem before ApplyPlayerList indexes it. Any exception is
		/// logged and turns into a false result, leaving setup partly done.
		/// </summary>
		public bool Initialize( PlayerEnchantUI sceneUI )
		{
			try
			{
				this.sceneUI										= sceneUI;

				InitMenu();
				InitContainer();

				UIUtil.SetLabel( label_CategoryInven, 901050 );

				ApplyPlayerList( this.sceneUI.GetPlayer( category, sort ) );
				
				return true;
			}
			catch ( Exception e )
			{
				Debug.LogError( e );
				return false;
			}
		}

		/// <summary>
		/// 그리드 초기화
		/// </summary>
		private void InitContainer()
		{
			// The pool is made once, so calling Initialize again reuses it.
			if ( scrollViewUI.goPool == null )
				scrollViewUI.MakeGameObjectPool( 4, 1 );

			for ( int i = 0; i < arrContainerItem.Length; i++ )
			{
				// On a repeat Initialize, existing containers are only hidden, so their card
				// handlers are not registered twice.
				if ( arrContainerItem[i] != null )
				{
					arrContainerItem[i].SetActive( false );
					continue;
				}

				arrContainerItem[i]								= scrollViewUI.AddItem<ContainerItem>();

				// A container whose Initialize fails stays in the array but is not named, hidden
				// or wired to card handlers.
				if ( arrContainerItem[i].Initialize( prefabCardItem ) == false )
					continue;

				arrContainerItem[i].gameObject.name				= StringHelper.Append( new string[] { "Container_", i.ToString(), "" } );
				arrContainerItem[i].SetActive( false );

				for ( int j = 0; j < arrContainerItem[i].count; j++ )
				{
					// A tap goes to the scene UI and a long press opens the player detail view.
					arrContainerItem[i][j].SetOnClickUID(new CardUI.dgOnClickCard(sceneUI.OnClickCardItem));
					arrContainerItem[i][j].SetOnLongPress( PlayerUpgradeSceneUI.OnClickPlayerDetail );
				}
			}

			scrollViewUI.onWrapUpdate							= OnInitializeItem;
		}

		/// <summary>
		/// 메뉴 초기화
		/// </summary>
		private void InitMenu()
		{
			// Sort entries use typeIdx 0 to 4, equal to their menu positions, which lets
			// SelectSort cast a Sort value straight to a position.
			menuSort.count											= 5;
			menuSort.Apply();
			for ( int i = 0; i < menuSort.count; i++ )
			{
				var item											= menuSort.Get<PlayerListMenuItem>( i );
				item.Initialize( PlayerListMenuItem.Type.Sort, i, i == 0 );
				item.onClick										= OnSelectMenuItem;
			}
			PlayerListMenuItem title								= menuSort.Get<PlayerListMenuItem>( 0 );
			title.SetLabel( 925601 );
			menuSort.Get<PlayerListMenuItem>( 1 ).SetLabel( 925602 );
			menuSort.Get<PlayerListMenuItem>( 2 ).SetLabel( 925518 );
			menuSort.Get<PlayerListMenuItem>( 3 ).SetLabel( 925519 );
			menuSort.Get<PlayerListMenuItem>( 4 ).SetLabel( 925600 );

			UIUtil.SetLabel( sortTitle, title.text );
			menuSort.OnCloseMenu();

			menuCategory.count										= 3;
			menuCategory.Apply();
			for ( int i = 0; i < menuCategory.count; i++ )
			{
				var item											= menuCategory.Get<PlayerListMenuItem>( i );
				// Category entries use typeIdx 1 to 3 at menu positions 0 to 2, and only typeIdx 1
				// starts selected. For example, position 1 carries typeIdx 2, which
				// OnSelectMenuItem checks against roster 2.
				item.Initialize( PlayerListMenuItem.Type.Category, 1 + i, 1 + i == 1 );
				item.onClick										= OnSelectMenuItem;
			}

			PlayerListMenuItem title2								= menuCategory.Get<PlayerListMenuItem>( 0 );
			title2.SetLabel( 925801 );
			menuCategory.Get<PlayerListMenuItem>( 1 ).SetLabel( 925802 );
			menuCategory.Get<PlayerListMenuItem>( 2 ).SetLabel( 925803 );
			menuCategory.OnCloseMenu();

			UIUtil.SetLabel( categoryTitle, title2.text );

			curItem													= title2;
			SetActive_MenuCategory( true );
		}

		/// <summary>
		/// With sceneUI null, later wrap callbacks return early from ApplyPlayer without touching
		/// cards.
		/// </summary>
		public void Clear()
		{
			if ( scrollViewUI != null )
				scrollViewUI.Clear();
			menuSort.count											= 0;
			menuCategory.count										= 0;
			sceneUI = null;
		}

		/// <summary>
		/// 스크롤 뷰 갱신 함수
		/// </summary>
		/// <param name="go"></param>
		/// <param name="containerIdx"></param>
		/// <param name="realIdx"></param>
		private void OnInitializeItem( GameObject go, int containerIdx, int realIdx )
		{
			ApplyPlayer( containerIdx, realIdx );
		}

		/// <summary>
		/// 플레이어 리스트
		/// </summary>
		/// <param name="lstPlayer"></param>
		public void ApplyPlayerList( List<PlayerBase> lstPlayer, bool isRefresh = false )
		{
			try
			{
				// The list is stored before the null check, so a null argument drops the old list
				// and leaves the cards as they were.
				this.lstPlayer											= lstPlayer;
				if ( this.lstPlayer == null )
					return;
				
				if ( this.lstPlayer.Count == 0 )
				{
					// An empty list shows the message and still runs the refresh below, which
					// hides every card because no index is below Count.
					MessageUI.Active( 925624, -1f, true, false, null, true );
				}

				int index										= 0;
				// Containers 0 to 3 get rows 0 to 3 directly; later rows arrive through
				// OnInitializeItem.
				for ( int i = index; i < arrContainerItem.Length; i++ )
				{
					arrContainerItem[i].SetActive( true );
					ApplyPlayer( i, i );
				}

				// Rounds up to whole rows. For example, 10 players give 10 / 4 = 2 plus 1 for the
				// remainder of 2, so 3 rows; 8 players give exactly 2.
				int containerCnt = this.lstPlayer.Count / 4 + ( this.lstPlayer.Count % 4 == 0 ? 0 : 1 );

				
				scrollViewUI.SetWrapContents( containerCnt );
				Debug.LogFormat( "{0} : {1}", category.ToString(), lstPlayer.Count.ToString() );

				// The scroll position is reset only on refresh, so reloads from the menu keep it.
				if(isRefresh)
					scrollViewUI.ResetPosition();

				scrollViewUI.SortAlphabetically();
			}
			catch ( Exception e )
			{
				Debug.LogError( e );
			}
		}

		/// <summary>
		/// realIdx is a list row, and idx starts at realIdx * 4. For example, row 2 shows players 8
		/// to 11. idx grows for every slot, even one whose cast fails, so slots stay matched to
		/// list positions.
		/// </summary>
		private void ApplyPlayer( int containerIdx, int realIdx )
		{
			try
			{
				if ( sceneUI == null )
					return;

				ContainerItem container								= arrContainerItem[containerIdx];
				for ( int i = 0, idx = realIdx * 4 + i; i < container.count; i++ )
				{
					var card													= container[i] as EnchantPlayerListCardItem;
					if ( card != null )
					{
						card.SetActive( true );
						card.Initialize();

						if ( idx < lstPlayer.Count )
						{
							var player											= lstPlayer[idx];
							Card.SelectType type								= Card.SelectType.None;

							// The target check comes first, so a target that is also in the
							// material list is still shown as Dest.
							if ( sceneUI.targetPlayerUid.Equals( player.uniqueID ) )
								type											= Card.SelectType.Dest;
							else
							if ( sceneUI.lstMatPlayers != null )
							{
								foreach (var otherPlayer in sceneUI.lstMatPlayers)
								{
									if ( otherPlayer.Equals(player))
									{
										type = Card.SelectType.Src;
										break;
									}
								}
							}

							card.ApplyPlayer( player, type );

							// The flag is set for another instance of the same player ID as the
							// target, but not for the target itself.
							card.Set_AdditionalRate(sceneUI.targetPlayerID.Equals(player.playerID) && false == sceneUI.targetPlayerUid.Equals(player.uniqueID), player.playerEnchant);
						}
						else
							card.SetActive( false );
					}
					else
						Debug.LogErrorFormat( "EnchantPlayerListUI:ApplyPlayer() - Card is not EnchantPlayerListClardItem. container : {0}, i : {1}", container, i );

					idx++;
				}
			}
			catch ( Exception e )
			{
				Debug.LogError( e.ToString() );
			}
		}

		/// <summary>
		/// 슬롯 선택 해제
		/// </summary>
		public void DeselectAll()
		{
			// Assumes all four containers have been created by InitContainer.
			foreach ( var container in arrContainerItem )
			{
				for ( int i = 0; i < container.count; i++ )
					container[i].SetSelect( Card.SelectType.None );
			}
		}

		/// <summary>
		/// 슬롯 타입 선택
		/// </summary>
		/// <param name="uid"></param>
		/// <param name="type"></param>
		public void SetSelect( int uid, Card.SelectType type )
		{
			// Only cards now bound to a player are searched, and only the first match changes. A
			// player whose card is not on screen gets no change.
			ContainerItem container										= null;
			foreach ( var iter in arrContainerItem )
			{
				container											= iter;
				for ( int i = 0; i < container.count; i++ )
				{
					var cur											= container[i].uniqueID;
					if ( cur.Equals( uid ) )
					{
						container[i].SetSelect( type );
						return;
					}
				}
			}
		}
		#endregion

		#region Function
		/// <summary>
		/// 카테고리 선택
		/// </summary>
		/// <param name="category"></param>
		public void SelectCategory( Category category )
		{
			var index											= GetCategoryIdx( category );
			var item											= menuCategory.Get<PlayerListMenuItem>( index );
			item.SetSelect( true );
			SetMenuTitle( item );
		}

		/// <summary>
		/// Any category not listed maps to 3.
		/// </summary>
		private int GetCategoryIdx( Category category )
		{
			switch ( category )
			{
				case Category.RosterA:		return 0;
				case Category.RosterB:		return 1;
				case Category.NonRoster:	return 2;
			}

			return 3;
		}

		/// <summary>
		/// 정렬방식 선택
		/// </summary>
		/// <param name="sort"></param>
		public void SelectSort( Sort sort )
		{
			var item											= menuSort.Get<PlayerListMenuItem>( ( int )sort );
			item.SetSelect( true );
			SetMenuTitle( item );
		}

		/// <summary>
		/// 카테고리 메뉴 Active
		/// </summary>
		/// <param name="active"></param>
		public void SetActive_MenuCategory( bool active )
		{
			UIUtil.SetActive( menuCategory, active );
		}

		/// <summary>
		/// 메뉴 타이틀 변경
		/// </summary>
		/// <param name="item"></param>
		private void SetMenuTitle( PlayerListMenuItem item )
		{
			UIUtil.SetLabel( item.type == PlayerListMenuItem.Type.Category ? categoryTitle : sortTitle, item.text );
		}

		public void OnSelectMenuItem( PlayerListMenuItem item )
		{
			menuCategory.OnCloseMenu();

			// typeIdx 2 is the second category entry. If roster 2 is not valid, the purchase flow
			// opens and the method returns before the selection, title or list change.
			if ( item.type == PlayerListMenuItem.Type.Category && item.typeIdx.Equals( 2 ) )
			{
				if ( !Singleton<RosterManager>.Inst.IsValidRoster(2) )
				{
					Utility.Open_Buy_RosterB( PlayerUpgradeScene.OnMsgRosterAdd );
					return;
				}
			}

			curItem													= item;
			if ( curItem != null )
				curItem.SetSelect( true );

			// Choosing a category also closes the sort menu; the category menu was already closed
			// above.
			if ( item.type == PlayerListMenuItem.Type.Category )
				menuSort.OnCloseMenu();

			SetMenuTitle( item );
			// category and sort come from the static selection state that the item's SetSelect
			// just updated.
			ApplyPlayerList( sceneUI.GetPlayer( category, sort ) );
		}
		#endregion

	}
}
