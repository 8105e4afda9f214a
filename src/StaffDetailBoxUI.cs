/*
 * Shows a modal box with either one staff member's details or a comparison between a source and a
 * destination staff member. Callers use OpenDetail or OpenCompare, which get the box through
 * MainUI.ActiveUI and then call ApplyDetail or ApplyCompare. Compare mode stores the SetInfo and
 * the callback, so the button callbacks can switch between the comparison and either staff
 * member's detail without reopening the box. OnClose clears both stored values, so button clicks
 * after closing return early.
 */
using UnityEngine;

public class StaffDetailBoxUI : UIBase {

	public enum Type{
		Detail,    // スタッフの詳細を表示
		Compare,   // スタッフと出向先スタッフとを比較
	}

	// --- 関数 ---
	public override void Init(){
		base.Init();
	}

	// 閉じる
	public override bool Shuts(){
		OnClose();
		return true;
	}

	// 閉じる
	public void OnClose(){
		AppSound.PlayUISound(UIEffectSound.Cancel);

		setInfo  = null;  // 情報をクリアする 2014.2.15
		onChange = null;
		SetActive( false );
	}

	// 詳細をセットする 2014.2.15
	private void ApplyDetail( StaffBase staff ){
		// A null staff member logs an error and closes the box rather than showing an empty detail
		// view.
		if( staff == null ){
			Debug.LogError( "Error!" );
			OnClose();
			return;
		}

		SetTitleName( Type.Detail );
		// Detail mode hides the toggle group, whose buttons rely on stored compare info.
		SetToggleActive( false );
		ApplyDetailUI( staff );
	}

	// 情報とコールバックをセットする 2014.2.15
	private void ApplyCompare( TeamManage.SetInfo info, System.Action onChange ){
		// All three values must be present, because the button callbacks later read destStaff and
		// srcStaff without checking them.
		if( info == null || info.destStaff == null || info.srcStaff == null ){
			Debug.LogError( "Error!" );
			OnClose();
			return;
		}

		setInfo     = info;
		// Kept until the box closes; OnClose clears setInfo and this callback.
		this.onChange = onChange;

		SetTitleName( Type.Compare );
		SetToggleActive( true );
		ApplyCompareUI( info );
	}

	// 詳細画面用の設定をする
	private void ApplyDetailUI( StaffBase staff ){
		SetUIActive( Type.Detail );

		detailUI.Apply( staff );
	}

	// 比較画面用の設定をする
	private void ApplyCompareUI( TeamManage.SetInfo info ){
		SetUIActive( Type.Compare );

		compareUI.Apply( info );
	}

//- ToggleGroup ----------------------------------------------------------------

	private void SetToggleActive( bool isAcitve ){
		toggleGroup    .SetActive( isAcitve );

		if( isAcitve ){
			// This selects the toggle at index 2 each time the group is shown, so toggle_Staff
			// must hold at least three entries.
			toggle_Staff[2].value = true;
		}
	}

//- UI -------------------------------------------------------------------------

	// UIの有効を設定する
	private void SetUIActive( Type type ){
		// For either enum value, exactly one of the two views ends up active.
		bool isDetail  = ( type == Type.Detail  );
		bool isCompare = ( type == Type.Compare );

		detailUI  .SetActive( isDetail  );
		compareUI .SetActive( isCompare );
	}

	// 枠(A-4個標準)側も含めて、タイトル名を設定する
	private void SetTitleName( Type type ){
		// Each mode sets the frame title from its own numeric string ID; the default branch only
		// guards against undefined enum values.
		switch( type ){
		case Type.Detail:
			UIUtil.SetLabel( boxFrameUI.Title, 921013 );
			break;
		case Type.Compare:
			UIUtil.SetLabel( boxFrameUI.Title, 921014 );
			break;
		default:
			Debug.LogError( "Error!" );
			return;
		}
	}

	// A-4ボタンコールバック:横一列にした時に「比較」ボタン
	public void OnClickCompare(){
		// 情報がなければ戻す
		if( setInfo == null ){
			return;
		}

		// This calls ApplyCompareUI rather than ApplyCompare, so only the inner view switches
		// while the title and toggles stay in compare mode.
		ApplyCompareUI( setInfo );
	}

	// A-4ボタンコールバック:横一列にした時に「出向先スタッフ詳細」ボタン
	public void OnClickDestDetail(){
		// 情報がなければ戻す
		if( setInfo == null ){
			return;
		}

		// The destination staff member's detail is shown inside compare mode, so the title stays
		// the comparison title.
		ApplyDetailUI( setInfo.destStaff );
	}

	// A-4ボタンコールバック:横一列にした時に「出向元スタッフ詳細」ボタン
	public void OnClickSrcDetail(){
		// 情報がなければ戻す
		if( setInfo == null ){
			return;
		}

		ApplyDetailUI( setInfo.srcStaff );
	}

	// A-4ボタンコールバック:横一列にした時に「出向元へ戻す」ボタン
	public void OnClickChange(){
		AppSound.PlayUISound( UIEffectSound.Ok );

		// 交換したことを呼び出し元に伝える
		if( onChange != null ){
			// The callback has to run before OnClose, because OnClose sets onChange to null.
			onChange();
		}

		// 画面を終了する
		OnClose();
	}

	// 詳細画面を開く
	public static void OpenDetail( StaffBase staff ){
		// If ActiveUI returns null, nothing is applied and no error is logged.
		StaffDetailBoxUI ui = MainUI.ActiveUI<StaffDetailBoxUI>( UI.StaffDetailBoxUI, new UIResc( "StaffDetailBoxUI" ) );

		if( ui != null ){
			// 詳細表示を行う
			ui.ApplyDetail( staff );
		}
	}

	// 比較画面を開く
	public static void OpenCompare( TeamManage.SetInfo info, System.Action onChange ){
		StaffDetailBoxUI ui = MainUI.ActiveUI<StaffDetailBoxUI>( UI.StaffDetailBoxUI, new UIResc( "StaffDetailBoxUI" ) );

		if( ui != null ){
			// 比較画面を表示する
			ui.ApplyCompare( info, onChange );
		}
	}

	// --- 変数 ---
	// スタッフを決めたされた後の処理
	private System.Action onChange;

	[SerializeField]
	private BoxBaseFrameUI  boxFrameUI;  // ボックス表示用の枠・タイトルを表示する

	[SerializeField]
	private StaffDetailUI   detailUI;    // 詳細画面
	[SerializeField]
	private StaffCompareUI  compareUI;   // 比較画面

	[SerializeField]
	private GameObject      toggleGroup; // トグルボタン
	[SerializeField]
	private UIToggle[]      toggle_Staff;

	// 設定した情報
	private TeamManage.SetInfo setInfo;
}
