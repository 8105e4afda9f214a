/*
 * Shows a window of chain goods, meant to be bought in order, in a scrolling grid, with a
 * remaining-time label and a "don't show today" button. The static Open fetches Chain-category
 * goods from GoodsManager, closes the window if the list is empty, and passes the manager's
 * purchase count and the list to BoxUI.Apply. Apply fills pooled grid items, picks the item to
 * center, and scrolls ahead by the purchase count. Clicking an item opens ShopProductUI, whose buy
 * callback checks the chain order and remaining time before calling PurchaseManager.Purchase. The
 * daily suppression is kept as a day-of-year number in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Manage;

/// <summary>
/// インフレイン商品一覧ウインドウ.
/// </summary>
public class ChainGoodsBoxUI : UIBase
{
	/// <summary>
	/// 「今日はもう見ない」.
	/// </summary>
	public static bool	isTodayDisable  {
		get
		{
			// Reads PlayerPrefs on every access, so the value follows the current clock.
			return IsTodayDisable();
		}
	}

	/// <summary>
	/// 商品を購入がされたかどうかのチェック.
	/// </summary>
	public static bool isCheckTodayDisable { get; set; }

	/// <summary>
	/// Holds the inspector-assigned widgets; the outer class forwards Init, Clear, Apply and
	/// Refresh to one instance of it.
	/// </summary>
	[System.Serializable]
	public class BoxUI
	{
		[SerializeField]
		private UILabel label_date = null;

		[SerializeField]
		private UIGrid grid = null;

		[SerializeField]
		private GameObject prefab_PoolElement = null;
		/// <summary>
		/// Created only on the first Init, so later Init calls reuse the same pool.
		/// </summary>
		private GameObjectPool objPool = null;

		[SerializeField]
		private UIScrollView sv = null;

		[SerializeField]
		private UIButton button_Disable = null;

		[SerializeField]
		private UICenterOnChild centerOnChild = null;

		/// <summary>
		/// Set by ApplyGoodsList and reset by Clear.
		/// </summary>
		private Transform trCenter = null;

		[SerializeField]
		private UILabel label_Disable = null;

		[SerializeField]
		private UILabel label_Guide = null;

		[SerializeField]
		private UILabel label_OK = null;

		public void Init( GameObject root )
		{
			if( objPool == null )
			{
				objPool = GameObjectPool.MakeComponent( root, prefab_PoolElement, 10, 1 );
			}

			UIUtil.SetLabel( label_Guide, Utility.GetString( 936335 ), CustomColor.Color_09 );

			UIUtil.SetLabel( label_OK, Utility.GetString( 900081 ) );

			UIUtil.SetLabel( label_Disable, Utility.GetString( 900939 ) );
		}
	
		public void Clear()
		{
			if( objPool != null )
			{
				// Hands the grid object to the pool's Remove so ApplyGoodsList can rebuild the
				// items under it.
				objPool.Remove( grid.gameObject );
			}

			trCenter = null;
		}

		/// <summary>
		/// 表示に反映.
		/// </summary>
		public void Apply( int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg , bool todayDisable )
		{
			ApplyEndDate();

			ApplyGoodsList( purchaseCnt, list, dg );

			// 今日は見ない
			if( ChainGoodsBoxUI.isCheckTodayDisable )
			{
				// The button shows only when isCheckTodayDisable is set and today is not already
				// suppressed; otherwise it stays hidden.
				ApplyTodayDisable( !todayDisable );
			}
			else
			{
				ApplyTodayDisable( false );
			}

			//スクロール位置リセット.
			sv.ResetPosition();

			// 次の商品にいくと想定して一度スクロール.
			if( purchaseCnt < list.Count ) 
			{
				// Example: with cellWidth 200 and purchaseCnt 2, the view moves -400 on x. When
				// every item is bought (purchaseCnt >= list.Count), there is no shift.
				sv.MoveRelative( new Vector3( grid.cellWidth * ( -purchaseCnt ), 0, 0 ) );
			}
		}

		/// <summary>
		/// 商品一覧の表示.
		/// </summary>
		private void ApplyGoodsList( int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg )
		{
			// Clearing first stops earlier items and an old trCenter from carrying over into the
			// rebuilt list.
			Clear();

			if( grid == null ) { return; }

			for( var i = 0; i < list.Count; i++ )
			{
				ChainGoodsListItemUI item = null;
				var childObj = MakePoolElement( grid.gameObject );
				// A failed pool allocation ends the whole loop, leaving only the items made so
				// far.
				if( childObj == null ) { return; }
				item = childObj.GetComponent<ChainGoodsListItemUI>();
				// Null data or a missing component skips setup, but the created element stays in
				// the grid.
				if( list[i] == null || item == null ) { continue; }
				// purchaseCnt+1 is the order of the next good to buy.
				ApplyPoolElement( list[i], purchaseCnt+1, list.Count , dg, ref item );
				// With purchaseCnt 0 or 1 the center is fixed on order 2. With purchaseCnt 3 it
				// falls to the item whose order is 4.
				if( purchaseCnt + 1 <= 2 )
				{
					// 最初は2番目を中心にする.
					if( list[i].order == 2 )
					{
						trCenter = childObj.transform;
					}
					continue;
				}
				if( list[i].order != purchaseCnt + 1 ) { continue; }
				// 次に購入できるものを中心にする.
				trCenter = childObj.transform;
			}
			// When no item matched, for example after the whole chain is bought, the last child
			// becomes the center.
			if( trCenter == null && 0 < grid.GetChildList().Count )
			{
				trCenter = grid.GetChild( grid.GetChildList().Count - 1 );
			}
			grid.repositionNow = true;
		}

		/// <summary>
		/// プール要素の生成.
		/// </summary>
		private GameObject MakePoolElement( GameObject root)
		{
			if( objPool != null )
			{
				if( root != null )
				{
					return objPool.AddChild(root);
				}
			}

			return null;
		}

		/// <summary>
		/// 各要素の表示反映.
		/// </summary>
		private void ApplyPoolElement( GoodsData data, int currChainCnt , int maxChainCnt , ChainGoodsListItemUI.dgOnClick dg, ref ChainGoodsListItemUI item )
		{
			if( item != null )
			{
				if( data != null )
				{
					item.Apply( data, currChainCnt, dg );
					// The arrow is hidden on the item whose order equals the list count.
					item.ActiveNextArrow( data.order != maxChainCnt );
				}
			}
		}

		/// <summary>
		/// 終了日付の表示.
		/// </summary>
		private void ApplyEndDate()
		{
			if( label_date == null )
			{
				return;
			}
			// 1分更新.
			label_date.StartCoroutine( TimeRefresh() );
		}

		/// <summary>
		/// 終了日付の現在時刻での表示.
		/// </summary>
		IEnumerator TimeRefresh()
		{
			System.TimeSpan rt;
			string t;
			string s;
			while( true )
			{
				// チェイン商品の残り時間.
				rt = Singleton<GoodsManager>.Inst.chainGoodsRemainTime;
				// Example: 1 day 5 hours uses the day/hour format. 0 days 3:02:10 uses the
				// hour/minute/second format.
				if( 1 <= rt.Days )
				{
					// 残り時間が一日以上ならば日と時間の表示にする.
					s = string.Format( Utility.GetString( 936337 ), rt.Days, rt.Hours );
					UIUtil.SetLabel( label_date, string.Format( "{0} {1}", Utility.GetString( 936336 ), s ) );
				}
				else
				{
					// 残り時間が一日未満ならば時分秒の表示にする.
					t = string.Format( Utility.GetString( 936325 ), rt.Hours, rt.Minutes, rt.Seconds );
					UIUtil.SetLabel( label_date, string.Format( "{0} {1}", Utility.GetString( 936336 ), t ) );
				}

				// Ends once under a minute remains; the label keeps its last text.
				if( rt.TotalMinutes < 1 )
				{
					yield break;
				}
				yield return new WaitForSeconds( 60.0f );
			}
		}

		/// <summary>
		/// 今日は見ないの設定
		/// </summary>
		private void ApplyTodayDisable( bool active )
		{
			if( button_Disable != null )
			{
				UIUtil.SetActive( button_Disable, active );
			}
		}

		/// <summary>
		/// 指定地点を中央に.
		/// </summary>
		IEnumerator ApplyCenter( Transform center )
		{
			// Lets one frame pass before centering.
			yield return null;

			if( center != null )
			{
				//有効化する.
				UIUtil.SetActive( sv, true );
				UIUtil.SetActive( centerOnChild, true );
				centerOnChild.CenterOn( center );
				// A fixed x offset is applied after CenterOn.
				centerOnChild.transform.localPosition = new Vector3( -560f, 0, 0 );
			}
		}

		/// <summary>
		/// リフレッシュ.
		/// </summary>
		public void Refresh( int purchaseCnt, List<GoodsData> list, ChainGoodsListItemUI.dgOnClick dg )
		{
			// アイテム一覧の更新.
			ApplyGoodsList( purchaseCnt, list, dg );

			// 次の商品にいくと想定して一度スクロール.
			if( purchaseCnt < list.Count )
			{
				// Unlike Apply, the move happens before ResetPosition, and the date label and
				// disable button are not touched.
				sv.MoveRelative( new Vector3( grid.cellWidth * ( -purchaseCnt ), 0, 0 ) );
			}

			//スクロール位置リセット.
			sv.ResetPosition();
		}
	}

	[SerializeField]
	private BoxUI ui = new BoxUI();

	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void Init()
	{
		base.Init();

		if( ui != null )
		{
			ui.Init( this.gameObject );
		}
	}

	/// <summary>
	/// 解放.
	/// </summary>
	public override void Clear()
	{
		base.Clear();

		// データの削除.
		Singleton<GoodsManager>.Inst.RemoveGoods( GoodsCategory.Chain );

		if( ui != null )
		{
			ui.Clear();
		}
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public override bool Shuts()
	{
		// Closing through Shuts uses the same path as the close button, then reports success.
		OnClick_Close();
		base.Shuts();
		return true;
	}

	/// <summary>
	/// 一覧の表示.
	/// </summary>
	public void Apply( int purchaseCnt, List<GoodsData> list )
	{
		if( ui != null )
		{
			// OnClick_Goods becomes each item's click delegate.
			ui.Apply( purchaseCnt, list, OnClick_Goods, isTodayDisable );
		}
	}

	/// <summary>
	/// 商品リストの要素.
	/// </summary>
	private void OnClick_Goods( GoodsData data )
	{
		ShopProductUI sp = null;
		switch( data == null )
		{
			case true:
				return;
			default:
				// チェイン商品サンプル表示.
				sp = ShopProductUI.Open( data );
				if( sp != null )
				{
					// Buying from the product window routes back to OnClick_Buy here.
					sp.onClickBuy = new ShopProductUI.dgOnClickEventElement( this.OnClick_Buy );
				}
				break;
		}
	}

	/// <summary>
	/// 商品データの状態を確認する.
	/// </summary>
	private bool CheckGoodsState( GoodsData data )
	{
		// The order check runs before the time check. The first failing check shows its message
		// and blocks the purchase.
		if( CheckPurchaseCnt( data ) )
		{
			// チェイン購入回数が合わない.
			return true;
		}
		if( CheckRemainTime() )
		{
			return true;
		}
		// 購入可能.
		return false;
	}

	/// <summary>
	/// チェイン購入回数の状態を確認する.
	/// </summary>
	private bool CheckPurchaseCnt( GoodsData data )
	{
		// Example: with purchase order 2, an item of order 1 gives -1 (message 936350), order 3
		// gives 1 (message 936335), and order 2 gives 0, which allows the purchase.
		int result = CompareChainCnt( data );
		if( result < 0 )
		{
			// まだ購入できない.
			MessageUI.Active( Utility.GetString( 936350 ), -1, true, false, null, true );
			return true;
		}
		if( 0 < result )
		{
			// 購入できない.
			MessageUI.Active( Utility.GetString( 936335 ), -1, true, false, null, true );
			return true;
		}
		// 購入可能.
		return false;
	}

	/// <summary>
	/// 有効/無効判定.
	/// </summary>
	private bool CheckRemainTime()
	{
		// Counts as expired only when every component is zero or negative.
		var rt = Singleton<GoodsManager>.Inst.chainGoodsRemainTime;

		// 時間切れかどうか判定.
		if( rt.Days <= 0 &&
			rt.Hours <= 0 &&
			rt.Minutes <= 0 &&
			rt.Seconds <= 0 )
		{
			// まだ購入できない.
			MessageUI.Active( Utility.GetString( 936350 ), -1, true, false, null, true );
			return true;
		}
		return false;
	}

	/// <summary>
	/// チェイン購入回数の大小比較.
	/// </summary>
	/// <returns>0:同じ、1:データの方が大きい、-1:購入データの方が大きい</returns>
	private int CompareChainCnt( GoodsData data )
	{
		// A null item or manager returns -1, which is handled as "not yet purchasable".
		if( data == null || Singleton<GoodsManager>.Inst == null )
		{
			return -1;
		}
		return data.order.CompareTo( Singleton<GoodsManager>.Inst.chainGoodsPurchaseOrger );
	}

	/// <summary>
	/// 購入処理.
	/// </summary>
	private void OnClick_Buy( GoodsData goods )
	{
		if( goods != null )
		{
			// The product window closes whether the purchase goes through or not.
			if( CheckGoodsState( goods ) == false )
			{
				//このタイミングで購入した事にする.
				PurchaseManager.Purchase( goods );
				ShopProductUI.Close();
				return;
			}
		}
		ShopProductUI.Close();
	}

	/// <summary>
	/// 今日は見ないボタンを押した時.
	/// </summary>
	public void OnClick_Disable()
	{
		//次の日まで表示しない.
		TodayDisable();

		//閉じる.
		Close();
	}

	/// <summary>
	/// 今日はもう見ないの設定.
	/// </summary>
	private void TodayDisable()
	{
		// Only the day-of-year number is stored, so the check matches any date with that same
		// number.
		PlayerPrefs.SetInt( "ChainGoodsBoxUI_TodayDisable", System.DateTime.Now.DayOfYear );
	}

	/// <summary>
	/// 今日は見ない設定かどうか.
	/// </summary>
	private static bool IsTodayDisable()
	{
		var today = System.DateTime.Now;

		int dayOfYear;
		while( true )
		{
			dayOfYear = today.DayOfYear;
			// GetInt returns 0 for a missing key, and DayOfYear runs from 1 to 366, so an unset
			// key never matches.
			if( dayOfYear == PlayerPrefs.GetInt( "ChainGoodsBoxUI_TodayDisable" ) )
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// 閉じるボタンを押された時に呼ばれるコールバック.
	/// </summary>
	public void OnClick_Close()
	{
		Close();
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	private void Close()
	{
		// The same as OnClick_Ok except for the cancel sound.
		AppSound.PlayUISound( UIEffectSound.Cancel );

		Clear();

		SetActive( false );
	}

	/// <summary>
	/// はいを押された時.
	/// </summary>
	public void OnClick_Ok()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		Clear();

		while( true )
		{
			SetActive( false );
			break;
		}
	}

	/// <summary>
	/// 表示リフレッシュ.
	/// </summary>
	public void Refresh( int purchaseCnt, List<GoodsData> list )
	{
		ui.Refresh( purchaseCnt, list, OnClick_Goods );
	}

	/// <summary>
	/// オープン.
	/// </summary>
	public static ChainGoodsBoxUI Open()
	{
		// 対象データの取得.
		List<GoodsData> header;

		// Activates the window from its resource path. If this fails, Open returns null.
		var ui = MainUI.ActiveUI<ChainGoodsBoxUI>( UI.ChainGoodsBoxUI,
							new UIResc( "UI/1_UI/UI_0142_ChainGoodsListBox" ),
							true,
							false );
		switch( ui == null )
		{
			case true:
				return null;
		}

		while( true )
		{
			// An empty Chain list closes the window that was just opened, and null is returned.
			header = Singleton<GoodsManager>.Inst.GetGoodsList( GoodsCategory.Chain );
			if( header.Count != 0 )
			{
				break;
			}
			ui.Close();
			return null;
		}
		ui.Apply( Singleton<GoodsManager>.Inst.chainGoodsPurchaseCount, header );
		return ui;
	}

	/// <summary>
	/// リフレッシュ.
	/// </summary>
	public static void Refresh()
	{
		ChainGoodsBoxUI ui = null;
		List<GoodsData> header;

		// Does nothing unless the window is already open.
		if( MainUI.IsActiveUI( UI.ChainGoodsBoxUI ) == false )
		{
			return;
		}

		ui = MainUI.GetUI<ChainGoodsBoxUI>( UI.ChainGoodsBoxUI );
		switch( ui == null )
		{
			case true:
				return;
		}

		while( true )
		{
			header = Singleton<GoodsManager>.Inst.GetGoodsList( GoodsCategory.Chain );
			if( header.Count != 0 )
			{
				break;
			}
			// As in Open, an empty list closes the window instead of refreshing it.
			ui.Close();
			return;
		}

		ui.Refresh( Singleton<GoodsManager>.Inst.chainGoodsPurchaseCount, header );
	}
}
