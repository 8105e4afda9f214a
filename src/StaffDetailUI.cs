/*
 * Fills a staff detail panel. Apply sets three fixed captions, then fills the front and back cards
 * and the three text labels from the staff member's data. The cards are created from prefabs on
 * the first call and reused after that.
 */
using UnityEngine;

public class StaffDetailUI : UIBase {

	// --- 関数 ---
	// スタッフを設定する
	public void Apply( StaffBase staff ){
		// A null staff member leaves whatever the panel last showed unchanged.
		if( staff == null ){
			return;
		}

		InitLabel();
		SetCard( staff );
		SetLabel( staff );
	}

	// ラベルを初期化する
	private void InitLabel(){
		Unit.StringUIs.SetLabel( stringUIs, 0, 941036 );
		Unit.StringUIs.SetLabel( stringUIs, 1, 941037 );
		Unit.StringUIs.SetLabel( stringUIs, 2, 941038 );
	}

	// カードを設定する
	private void SetCard( StaffBase staff ){
		// フロントカードを設定する
		if( frontCard == null ){
			// The front card is created under go_FrontCard only once; later calls reuse the same
			// instance.
			frontCard = UIUtil.GetPrefab<StaffFrontCardUI>( go_FrontCard, AppResc.staffFrontCardPrefab );
		}

		// バックを設定する
		if( backCard  == null ){
			backCard  = UIUtil.GetPrefab<StaffBackCardUI>( go_BackCard,  AppResc.staffBackCardPrefab  );
		}

		frontCard.Apply( staff );
		frontCard.SetActive( true  );
		// The cards are set up for display only, with their colliders turned off.
		frontCard.SetEnableCollider( false );

		backCard .Apply( staff );
		backCard .SetActive( true  );
		backCard .SetEnableCollider( false );
	}

	// ラベルを設定する
	private void SetLabel( StaffBase staff ){
		string career = null;
		string champion = null;
		string advance = null;
		
		// An ID of 0 means no text, so the label gets an empty string. For example, a staff member
		// with detailInfoCareer 0 clears the career text left by a previous staff member instead
		// of keeping it.
		if( staff.staffData.detailInfoCareer != 0 )
			career = Manage.Utility.GetString( staff.staffData.detailInfoCareer );
		else
			career = "";
		
		if( staff.staffData.detailInfoChampionship != 0 )
			champion = Manage.Utility.GetString( staff.staffData.detailInfoChampionship );
		else
			champion = "";
		
		if( staff.staffData.detailInfoAdvance != 0 )
			advance = Manage.Utility.GetString( staff.staffData.detailInfoAdvance );
		else
			advance = "";
		
		UIUtil.SetLabel( label_Career      , career );
		UIUtil.SetLabel( label_Championship, champion );
		UIUtil.SetLabel( label_Advance     , advance );
	}

	// --- 変数 ---
	[SerializeField]
	private GameObject    go_FrontCard;
	[SerializeField]
	private GameObject    go_BackCard;
	[SerializeField]
	private Unit.StringUIs stringUIs;

	// カード表示
	private StaffFrontCardUI frontCard;  // 表側
	private StaffBackCardUI  backCard;   // 裏側

	// ラベル
	[SerializeField]
	private UILabel 	label_Career;       // 経歴
	[SerializeField]
	private UILabel 	label_Championship; // 優勝(アマ時代)
	[SerializeField]
	private UILabel 	label_Advance;      // 就職先(大学まで)
}
