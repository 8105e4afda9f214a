/*
 * Shows the defending team's lineup screen during a match, with the team info panel, one small
 * card per defender, the team ability panels and the three staff slots. Init builds the card
 * instances under their mount points and writes the fixed labels once. Apply then reads the
 * current defense team from the game manager and fills everything in, so Init must have run before
 * Apply indexes smallCards and staffCards. OnEnter shows the panel only in the DefenseLineupInfo
 * state and refreshes it at that moment.
 */
using Match;
using UnityEngine;
using Unit;

// ---- ゲーム画面の守備布陣I/F ----
public class MatchDefenceLineupUI : UIBase, IGameStateUI {
	/// <summary>
	/// One mount point per defensive slot; Apply casts the index to PlayerPosition, so root i shows
	/// the defender at that position.
	/// </summary>
	[SerializeField] private GameObject[] object_CardRoots = new GameObject[10];
	[SerializeField] private GameObject object_CardPrefab;
	[SerializeField] private TeamInfoUI unit_teamInfo;				// チーム情報

	[SerializeField] private StringUIs unit_StringUIs;				// 文字列情報

	[SerializeField] private TeamAbilityUnitUI[] unit_TeamAbility = new TeamAbilityUnitUI[4];	// チーム特性

	// スタッフ
	[Header("Staff")]
	[SerializeField] private GameObject[] go_Staffs;				// 表示位置
	[SerializeField] private UILabel label_Manager;					// 監督
	[SerializeField] private UILabel label_CoachPitcher;			// 投手コーチ
	[SerializeField] private UILabel label_CoachBatter;				// 打撃コーチ
	[SerializeField] private UILabel[] label_Empty;					// いない時の文字

	/// <summary>
	/// Same length as object_CardRoots; an entry stays null where its root or the prefab is
	/// missing, and Apply skips it.
	/// </summary>
	private SmallCardItem[] smallCards{ get; set; }					// 守備選手UI配置配列
	private GameManager gameMgr{ get{ return Instance.gameMgr; } }						// ゲーム管理
	/// <summary>
	/// Resolved on every access, so it always follows whichever team is defending at the time of
	/// the call.
	/// </summary>
	private Team team{ get{ return gameMgr.defenseTeam; } }								// 自分のデータ
	private StaffSmallCardUI[] staffCards{ get; set; }										// スタッフUI

	// 初期化
	override public void Init(){
		base.Init();

		// カード格納先
		if( object_CardRoots != null ){
			smallCards = new SmallCardItem[ object_CardRoots.Length ];
			for( var i = 0; i < object_CardRoots.Length; ++i ){
				if( object_CardRoots[i] != null && object_CardPrefab != null ){
					smallCards[i] = UIUtil.GetPrefab<SmallCardItem>(
						object_CardRoots[ i ], object_CardPrefab, false );
				}
			}
		}
		// スタッフカード格納先
		if( staffCards == null ){
			// Fixed at three slots for manager, pitching coach and batting coach, so go_Staffs is
			// expected to hold no more than three entries.
			staffCards = new StaffSmallCardUI[ 3 ];
		}
		for( var i = 0; go_Staffs != null && i < go_Staffs.Length; ++i ){
			staffCards[ i ] =
				UIUtil.GetPrefab<StaffSmallCardUI>(
				go_Staffs[ i ], AppResc.staffSmallCardPrefab, false );
		}
		// スタティックな文字列
		SetStaticStrings();
	}

	// 適用
	public void Apply(){
		// チーム基本情報
		if( unit_teamInfo != null ){
			unit_teamInfo.Apply( team.teamInfo );
			unit_teamInfo.SetTeamSubColorFromTeamID( team.teamInfo.teamID, 0.4f );
		}
		// カードの値反映
		if( object_CardRoots != null ){
			// Iterates over the defender count rather than the card count, so the team must not
			// have more defenders than there are card slots.
			for( var i = 0; i < team.defender.Count; ++i ){
				if( smallCards[ i ] != null ){
					var player = team.defender[ (PlayerPosition)i ];
					if( player != null ){
						smallCards[ i ].Apply( player );
						smallCards[ i ].SetConditionActive( true );
					}
				}
			}
		}
		// チーム特製
		ApplyTeamAbility();
		// スタッフ
		ApplyStaff();
	}
	// チーム特製
	private void ApplyTeamAbility(){
		// Skips the last panel, which is reserved for the staff and manager abilities; with four
		// panels, indices 0 to 2 are filled and panel i gets background category i+1.
		for( var i = 0; i < unit_TeamAbility.Length-1; i++ ) {
			// 特性IDが無ければ終了
			if( team.teamInfo.teamAbilityIDs.Length <= i ) {
				break;
			}
			// パネルの背景設定
			unit_TeamAbility[i].SetTeamAbilityBG( (TEAM_ABILITY_EFFECT_CATEGORY)( i + 1 ) );
			// チーム特製の値反映
			var ability = TeamAbilityTBL.GetData( team.teamInfo.teamAbilityIDs[ i ] );
			if( unit_TeamAbility[i] != null ) {
				unit_TeamAbility[i].Apply( ability );
			}
		}
		// Index 3 is the staff ability and index 4 the manager ability, so both need at least five
		// IDs; with only four IDs, the staff panel is left unchanged.
		if( team.teamInfo.teamAbilityIDs.Length < 5 ){
			return;
		}
		// 4はスタッフ
		TeamAbilityData staffAbility = TeamAbilityTBL.GetData( team.teamInfo.teamAbilityIDs[3]);
		TeamAbilityData managerAbility = TeamAbilityTBL.GetData( team.teamInfo.teamAbilityIDs[ 4 ] );
		// チーム特製の値反映
		unit_TeamAbility[ unit_TeamAbility.Length - 1 ].Apply( staffAbility, managerAbility );
		// The team icon is set only when the staff ability exists and its ID is in the AI list.
		if( staffAbility == null || !TeamAbilityTBL.IsInAIList( staffAbility.teamAbilityID ) ) {
			return;
		}
		unit_TeamAbility[unit_TeamAbility.Length-1].SetTeamIcon( team.teamInfo.teamNo );
	}
	// スタッフの値反映
	private void ApplyStaff(){
		// Slot j takes the staff member whose staffPosition is j+1, for example slot 0 takes
		// position 1. The search ignores array order, and the first match wins.
		for( var j = 0; j < go_Staffs.Length; ++j ){
			var staff = default(StaffBase);
			// ポジション合わない場合が有るので検索
			if( team.staffs != null ){
				var staffs = team.staffs;
				for( var i = 0; i < staffs.Length; ++i ){
					var candidate = staffs[ i ];
					if( candidate != null && (int)candidate.staffPosition == j + 1 ){
						staff = candidate;
						break;
					}
				}
			}
			// Shows either the staff card or the "empty" label for the slot, never both.
			UIUtil.SetActive( staffCards[ j ], staff != null );
			UIUtil.SetActive( label_Empty[ j ], staff == null );
			if( staff != null ){
				staffCards[ j ].Apply( staff );
			}
		}
	}
	// スタティックな文字列
	private void SetStaticStrings(){
		// スタッフ欄
		StringUIs.SetLabel( unit_StringUIs, 0, 910003 );	// スタッフ
		UIUtil.SetLabel(label_Manager, 910137);				// 監督
		UIUtil.SetLabel(label_CoachPitcher, 910138);		// 投手コーチ
		UIUtil.SetLabel(label_CoachBatter, 910139);			// 打撃コーチ
		for( var i = 0; i < label_Empty.Length; ++i ){
			UIUtil.SetLabel( label_Empty[ i ], 910140 );	// ---
		}
	}

	// 入退け----------------------------------------------:
	public void OnEnter( StateType state ){
		// The data is refreshed only when the state makes the panel visible, so hidden states cost
		// nothing.
		SetActive( state );
		if( isActive ) Apply();
	}
	/// <summary>
	/// All work happens on enter, so there is nothing to do per frame or on exit.
	/// </summary>
	public void OnUpdate( StateType state ){}
	public void OnExit( StateType state ){}
	
	// 表示非表示
	public void SetActive( StateType state ){
		var active = false;
		switch( state ){
		case StateType.DefenseLineupInfo:	// 守備表示中
			active = true;
			break;
		}
		SetActive( active );
	}

}
