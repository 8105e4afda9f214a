/*
 * Wraps one PlayerBase as a match participant, tying its lineup, stamina, status, skills and
 * records to a scene GameObject, animator and AI. The constructor turns on the status categories,
 * builds lineupData and, outside tool mode, a PlayerStatus and skill caster. The GameObject
 * overload of Initialize then sets handedness, swaps animation clips, finds the named child
 * objects, places the player, creates attack or defense AI, loads parts and seeds the stamina
 * warning threshold. Every frame, Update keeps the shadow, name card and judgement roots under the
 * foot-step object and ticks the AI. Reset, ResetDefenderParameter and the parameter-driven code
 * need Initialize to have run first, because animator and parameter are only set there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

using LitJson;

namespace Match
{
	/// <summary>
	/// Per-match runtime wrapper around a PlayerBase. Most lineup and record properties pass
	/// straight through to lineupData or recorder, so they read whatever those objects hold at the
	/// moment of the call.
	/// </summary>
	public class Player 
	{
		/// <summary>
		/// Set to true once PlayerParts has been initialized. A later Initialize then skips loading
		/// and only reactivates the role parts.
		/// </summary>
		public bool isLoadParts = false;
		/// <summary>
		/// Tool mode. The constructor skips PlayerStatus and the equipped skill. Initialize skips
		/// special motions, status refresh, dugout placement and stamina warnings, and uses the
		/// uniformID argument for parts.
		/// </summary>
		public bool bTool = false;
	
		/// <summary>
		/// Copied from playerData at construction, and left at 0 when playerData is null.
		/// </summary>
		public int hitParamID;
		
		/// <summary>
		/// Enables all seven status categories on the shared PlayerBase before anything reads its
		/// status. lineupData is built before the tool-mode return, so lineup properties work in
		/// both modes.
		/// </summary>
		public Player( PlayerBase playerBase, bool bTool = false )
		{
			this.playerBase = playerBase;
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Badge, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.BadgeEx, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Skill, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Buff, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Dynamic, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Uniform, true );
			playerBase.playerStatus.Add( PlayerBase.StatusCategory.Staff, true );
			//実働率
			StaminaRate = playerBase.staminaRate;
			ResetLineupData();
			
			if( playerBase.playerData != null ){
				hitParamID = playerBase.playerData.hitParamID;
			}
			this.bTool = bTool;
			// In tool mode playerStatus stays null, so realOverall reports 0 and no SkillCaster is
			// made.
			if( bTool )return;
			
			playerStatus = new PlayerStatus();
			playerStatus.Init( this );
			
			// Only positive skill UIDs are added. AddSkill creates the SkillCaster on this first
			// call.
			if( 0 < playerBase.skillUID ){
				//装備スキルを追加する
				AddSkill( playerBase.skillUID, true );
			}
		}
		
		public PlayerBase playerBase{ get; private set; }
		public LineupData lineupData{ get; private set; }
		
		//PlayerBaseのど変え
		public int uniqueId   { get { return playerBase == null ? 0 : playerBase.uniqueID; } }
		/// <summary>
		/// These pass-throughs return 0 instead of throwing when playerBase is null.
		/// </summary>
		public int playerID   { get { return playerBase == null ? 0 : playerBase.playerID; } }
		public int teamID     { get { return playerBase == null ? 0 : playerBase.teamID; } }
		/// <summary>
		/// Uses the batter index unless the role is pitcher or the lineup slot is a pitcher slot.
		/// For example, a player with role ePP_P returns pitcher_idx even if lineupData has a
		/// batter slot. lineupData must be non-null, which the constructor ensures.
		/// </summary>
		public int slotIndex  {
			get {
				if( !isPitcher && !lineupData.IsPitcherPosition() )return lineupData.batter_idx;
				return lineupData.pitcher_idx;
			}
		}
		/// <summary>
		/// Same choice as slotIndex: the batter position unless the role or the lineup slot is
		/// pitcher.
		/// </summary>
		public PlayerPosition position {
			get {
				if( !isPitcher && !lineupData.IsPitcherPosition() )return lineupData.batter_pos;
				return lineupData.pitcher_pos;
			}
		}
		/// <summary>
		/// These setters write into the current lineupData. ResetLineupData replaces that object,
		/// so any values set here are gone after a reset.
		/// </summary>
		public PlayerPosition batterPos { get { return lineupData.batter_pos; }set { lineupData.batter_pos = value; } }
		public int batterIdx { get { return lineupData.batter_idx; }set { lineupData.batter_idx = value; } }
		public PlayerPosition pitcherPos { get { return lineupData.pitcher_pos; } set { lineupData.pitcher_pos = value; } }
		public int pitcherIdx { get { return lineupData.pitcher_idx; }set { lineupData.pitcher_idx = value;} }
		/// <summary>
		/// default:null;
		/// </summary>
		public List<int> setEquipIDs  { get { return GetSetEquipIDs(); } }
		/// <summary>
		/// 発動中のセット効果が存在しているか
		/// </summary>
		public bool isSetEquipEffect  { get { return setEquipIDs == null ? false : 0 < setEquipIDs.Count;} }
		
		/// <summary>
		/// ペナルティ有りの投手固有ラインナップポジション
		/// </summary>
		[Obsolete]
		public bool isLineupPitcher		{ get { return lineupData.IsPitcherPosition(); } }
		
		/// <summary>
		/// 控え選手のラインナップポジション
		/// </summary>
		[Obsolete]
		public bool isLineupSubPlayer	{ get { return lineupData.IsSubPosition(); } }
	
		//================================================================================
		// オブジェクト
		//================================================================================
		// 下記は各部位の親ルート
		public GameObject playerObject { get; private set; }
		
		// 下記は部位の模様やテクスチャ設定用
		public GameObject playerLowModel { get; set; }
		// 下記は投手判定
		public GameObject pitchBadRoot { get; set; }
		// 下記は投手以外判定
		public GameObject defenderBadRoot { get; set; }
		// 下記は選手名カード判定場所
		public GameObject playerNameCard { get; set; }
		
		// 下記は位置調整用
		public GameObject playerRootDummy { get; set; }
		/// <summary>
		/// Anchor for every position sync: shadows, name card and judgement roots follow it. When
		/// it is null, GetFootStepPos returns Vector3.zero.
		/// </summary>
		public GameObject playerFootStep { get; set;}
		// 下記は手
		public GameObject playerThrowHand { get; set; }
		// 下記は上半身
		public GameObject playerBody { get; set; }
		// 下記は首 
		public GameObject playerNeck { get; set; }
		// 下記はグローブ
		public GameObject playerGlove { get; set; }
		
		// 下記は影
		public GameObject playerShadow { get; set; }
		/// <summary>
		/// Unlike playerShadow, this shadow is moved even when it is inactive.
		/// </summary>
		public GameObject playerShadowPJ { get; set; }
		
		//================================================================================
		// プレイヤーレコード
		//================================================================================
		public PlayerRecorder recorder { get; set; }

		/// <summary>
		/// Each record accessor returns null while recorder is unset, so callers must check for
		/// null.
		/// </summary>
		public BatterRecord batterRec			 { get { return recorder == null ? null : recorder.batterRecord; } }
		public PitcherRecord pitcherRec			 { get { return  recorder == null ? null :  recorder.pitcherRecord; } }

		public IRecord	     sBatterRec			 { get { return  recorder == null ? null :  recorder.sBatterRecord; } }
		public IRecord		 sPitcherRec		 { get { return  recorder == null ? null :  recorder.sPitcherRecord; } }
		public TotalRecord	 totalRec			{ get { return  recorder == null ? null :  recorder.totalRecord; } }
		
		/// <summary>
		/// False when no recorder is attached.
		/// </summary>
		public bool isChangable{ get { return recorder != null && recorder.isChangable; } }
		
		// スキルキャスター
		public SkillCaster skillCaster { get; set; }
		
		// アニメーター
		public Animator animator { get; set; }
		/// <summary>
		/// Behaviours pulled from the animator and bound to this player by _SetStateMachine.
		/// FindStateMachine searches this array.
		/// </summary>
		public PlayerStateMachineBase[] stateMachine { get; set; }
		/// <summary>
		/// Wraps the animator's original controller. _SetSpecialMotion swaps clips on this
		/// override, not on the original.
		/// </summary>
		public AnimatorOverrideController myOverrideController { get; set; }
		public PlayerAnimatorParameterManager parameter { get; set; }
		
		//================================================================================
		// プレイヤーAI
		//================================================================================
		private PlayerAI playerAI{ get; set; }
		
		/// <summary>
		/// Each cast returns null when playerAI is the other AI kind or has not been created yet.
		/// </summary>
		public PlayerAIAttack aiAttack { get { return playerAI as PlayerAIAttack; } }
		public DefenseAI      aiDefense{ get { return playerAI as DefenseAI; } }
		
		
		//================================================================================
		// プレイヤーステータス
		//================================================================================
		public PlayerStatus playerStatus { get; private set; }
		
		/// <summary>
		///  投手なら投手の能力で、野手なら野手の能力で返す
		/// </summary>
		public int gameOverall { get { return isLineupPitcher ? playerBase.playerStatus.GetPitcherOverall( playerBase.playerStatus.statusFlag ) : playerBase.playerStatus.GetBatterOverall( playerBase.playerStatus.statusFlag ); } }
		
		/// <summary>
		///  総合値
		/// </summary>
		public int realOverall{ get { return playerStatus == null ? 0 : playerStatus.GetRealOverall(); } }
		
		
		//================================================================================
		// プレイヤー状態
		//================================================================================
		public E_PLAYER_POSITION playerRole { get; set; }
		
		// スタミナ
		public float StaminaValue { get { return playerBase.staminaValue; } 
									set { playerBase.staminaValue = value; } }
		// 実働率
		//可変の可能性があるので、 posでの判定を外します
		public float StaminaRate 
		{ 
			// Only a player in a pitcher lineup slot reports the stored rate. Everyone else
			// reports 1, which is 100 in the stamina warning checks.
			get
			{	
				if( isLineupPitcher ) return playerBase.staminaRate;	
				return 1;
			}
			// Always writes to playerBase, even when the getter would ignore the stored value.
			set
			{
				playerBase.staminaRate = value;
			}
		}
		/// <summary>
		/// そろそろスタミナが危ないですよ。体力が切れそうです。
		/// </summary>
		public int nextShowStamina { get; set; }
		
		/// <summary>
		/// SetPosition updates startPos unless bForce is set. goalPos only changes through its
		/// setter or SetGoalPosition.
		/// </summary>
		public Vector3 startPos { get; set; }
		public Vector3 goalPos	{ get; set; }
				
		public float reachTime{ get; set; }
		public float speed{ get; set; }
		
		public E_RUN_STATE runState{ get; set; }
		
		/// <summary>
		/// Stays null for fielders in the home run modes, because Initialize does not load parts
		/// for them.
		/// </summary>
		public PlayerParts parts { get; set; }
		
		public bool		isHomeTeam{ get; set; }
		
		/// <summary>
		/// Lets Update keep syncing the shadow for a non-pitcher, or after a hit.
		/// </summary>
		public bool		isUseShadowUpdate { get; set; }
		
		// 左打たせ(バッター, ランナーのみ)
		public bool		isLeftHand { get; set; }
		// 左投げ捕球
		public bool 	isThrowCatch { get; set; }
		
		public bool isBatter { get { return playerRole == E_PLAYER_POSITION.ePP_BATTER; } }
		
		public bool isRunner { get { return  playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B ||
											 playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B ||
											 playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B; } }
		
		//投手ならtrue
		public bool isPitcher { get { return playerRole == E_PLAYER_POSITION.ePP_P; } }
		/// <summary>
		/// True only for the nine fielding roles. Batter, runners, coaches and judges return false.
		/// </summary>
		public bool isDefender{ get { switch( playerRole ){
											case E_PLAYER_POSITION.ePP_P:
											case E_PLAYER_POSITION.ePP_C:
											case E_PLAYER_POSITION.ePP_1B:
											case E_PLAYER_POSITION.ePP_2B:
											case E_PLAYER_POSITION.ePP_3B:
											case E_PLAYER_POSITION.ePP_SS:
											case E_PLAYER_POSITION.ePP_LF:
											case E_PLAYER_POSITION.ePP_CF:
											case E_PLAYER_POSITION.ePP_RF:
												return true;
											}	return false; } }
		/// <summary>
		/// True for the first and third base coach roles.
		/// </summary>
		public bool isCoach{ get { switch( playerRole ){
										case E_PLAYER_POSITION.ePP_COACH_1B:
										case E_PLAYER_POSITION.ePP_COACH_3B:
											return true;
										}	return false; } }
		/// <summary>
		/// True for the four judge roles.
		/// </summary>
		public bool isJudge{ get { switch( playerRole ){
										case E_PLAYER_POSITION.ePP_JUDGE_H:
										case E_PLAYER_POSITION.ePP_JUDGE_1B:
										case E_PLAYER_POSITION.ePP_JUDGE_2B:
										case E_PLAYER_POSITION.ePP_JUDGE_3B:
											return true;
										}	return false; } }
		
		
	//================================================================================
	//	更新系
	//================================================================================
		
		public void Update()
		{
			if( playerObject != null ){
				// A pitcher follows its foot step only until gameInfo.isHit turns true. Other
				// players follow only when isUseShadowUpdate is set.
				if( ( isPitcher && !Instance.gameMgr.gameInfo.isHit ) || isUseShadowUpdate )
					UpdateShadow();
			}
			
			// The AI is ticked even when no playerObject is bound.
			if( playerAI != null )
				playerAI.Update();
		}
		
		/// <summary>
		/// Moves each attachment to the current foot-step position. Shadows go through
		/// Utility.GetShadowPos. The name card and judgement roots keep their own height.
		/// </summary>
		public void UpdateShadow()
		{
			// 影は,足元の位置にあわせ続ける
			if( playerShadow != null && playerShadow.activeSelf ){
				playerShadow.transform.position = Utility.GetShadowPos( GetFootStepPos() );
			}
			
			// pjのシャドウも追従させておく
			if( Instance.gameMgr != null && playerShadowPJ != null && !Instance.gameMgr.gameInfo.isHit ){
				playerShadowPJ.transform.position = Utility.GetShadowPos( GetFootStepPos() );
			}
			
			// 名前カード
			if( playerNameCard != null && playerNameCard.activeSelf ){
				Vector3 vShadowPosition = GetFootStepPos();
				playerNameCard.transform.position = new Vector3( vShadowPosition.x, playerNameCard.transform.position.y, vShadowPosition.z );
			}
				
			// 投手判定
			if( pitchBadRoot != null && pitchBadRoot.activeSelf ){
				Vector3 pitchPos = GetFootStepPos();
				pitchBadRoot.transform.position = new Vector3( pitchPos.x, pitchBadRoot.transform.position.y, pitchPos.z );
			}
			
			// 投手以外判定
			if( defenderBadRoot != null && defenderBadRoot.activeSelf ){
				Vector3 defenderPos = GetFootStepPos();
				// The defender root sits 0.7 units off the foot on x. For example, a foot at (3,
				// 0, 5) puts it at x 2.3 with its own y and z 5.
				defenderBadRoot.transform.position = new Vector3( defenderPos.x - 0.7f, defenderBadRoot.transform.position.y, defenderPos.z );
			}
		}
		
		
		//================================================================================
		// 初期化系
		//================================================================================
		public void Initialize( GameObject goPlayer, E_PLAYER_POSITION ePosition, bool bLeft, int uniformID=0 )
		{
			// A null GameObject leaves the player unbound. The TOTAL check reads the previous
			// role, because playerRole is only assigned further down.
			if( goPlayer == null )return ;
			if( playerRole == E_PLAYER_POSITION.TOTAL )return;
			
			//================================================================================
			// 左右判定
			//================================================================================
			switch( ePosition ){
			case E_PLAYER_POSITION.ePP_BATTER:
				// Switch hitters bat opposite to the defensive pitcher's throwing hand. For
				// example, a pitcher who throws left gives isLeftHand false. The defense team's
				// pitcher must already be set.
				if( playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH ){
					// 両打ちは投手の逆
					isLeftHand = !Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);
				} else {
					isLeftHand = Utility.IsLeftHand( false, playerBase.batterHand );
				}
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				isLeftHand = Utility.IsLeftHand( false, playerBase.batterHand );
				break;
			// Pitchers use their pitching hand. Other roles call IsLeftHand with true as the first
			// argument, unlike batters and runners.
			default:
				if( ePosition == E_PLAYER_POSITION.ePP_P ){
					// 左投げ判定
					isLeftHand = Utility.IsLeftPitch( playerBase.pitcherHand );
				} else {
					isLeftHand = Utility.IsLeftHand( true, playerBase.batterHand );
				}
				break;
			}
			
			// Both values must be set before _SetSpecialMotion, which reads isBatter and
			// isLeftHand.
			playerObject = goPlayer;
			playerRole = ePosition;
			
			//================================================================================
			// アニメーション区分
			//================================================================================
			animator = playerObject.GetComponent<Animator>();
			// Without an Animator, Initialize ends here, leaving the AI, parts, attachments and
			// stamina warning unset.
			if( animator == null )return;
			
			// オーバーライドコントローラのセット
			myOverrideController = new AnimatorOverrideController();
			// The override copies the existing controller first and is then assigned back, so the
			// override is what the animator plays.
			myOverrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
			animator.runtimeAnimatorController = myOverrideController;
			
			// デフォルトモーションの変更
			if( !bTool ){
				_SetSpecialMotion();
			}
			
			// Binds every state machine behaviour on the animator to this player.
			_SetStateMachine( false );
			
			// パラメーターマネージャ
			parameter = new PlayerAnimatorParameterManager( animator );
			
			//================================================================================
			// 部位調整用
			//================================================================================
			Transform t = playerObject.transform.Find( Module1.kf<string>(3978721128u) );
			// Transform.Find returns null for a missing child, and the matching field then stays
			// at its previous value.
			if( t != null ){
				playerRootDummy = t.gameObject;
			}
			
			// The presence check and the lookup use separate lookups, and the result is kept
			// through .gameObject.
			if( playerObject.transform.Find( Module1.ki<string>(165764742u) ) != null ){
				playerShadow = playerObject.transform.Find( Module1.kh<string>(36278467u) ).gameObject;
			}
			
			// pj用の影も
			if( playerObject.transform.Find( Module1.kh<string>(313677380u) ) != null ){
				playerShadowPJ = playerObject.transform.Find( Module1.kg<string>(4156201835u) ).gameObject;
			}
			
			t = playerObject.transform.Find( Module1.kh<string>(960331236u) );
			if( t != null ){
				playerNameCard = t.gameObject;
			}
			
			t = playerObject.transform.Find( Module1.kf<string>(4277724483u) );
			if( t != null ){
				pitchBadRoot = t.gameObject;
			}
			
			t = playerObject.transform.Find( Module1.kg<string>(2897604870u) );
			if( t != null ){
				defenderBadRoot = t.gameObject;
			}
			
			t = playerObject.transform.Find( Module1.ke<string>(4270115291u) );
			if( t != null ){
				playerLowModel = t.gameObject;
			}
			
			//================================================================================
			// 身体パーツ
			//================================================================================
			Transform[] children = playerRootDummy.GetComponentsInChildren<Transform>();
			// The loop never breaks. For each field, the last child with a matching name wins.
			for( int i = 0; i < children.Length; ++i ){
				Transform child = children[i];
				
				if( child.name.Equals( Module1.ke<string>(2827759568u) ) ){
					playerFootStep = child.gameObject;
				}
				if( child.name.Equals( Module1.ke<string>(1617297183u) ) ){
					playerNeck = child.gameObject;
				}
				if( child.name.Equals( Module1.ke<string>(2827759568u) ) ){
					playerBody = child.gameObject;
				}
				
				// 手系
				if( isLeftHand ){
					if( child.name.Equals( Module1.kf<string>(2927711968u) ) ){
						playerThrowHand = child.gameObject;
					}
					if( child.name.Equals( Module1.kf<string>(2175706163u) ) ){
						playerGlove = child.gameObject;
					}
				} else {
					if( child.name.Equals( Module1.ki<string>(2013996111u) ) ){
						playerThrowHand = child.gameObject;
					}
					if( child.name.Equals( Module1.kg<string>(1837638070u) ) ){
						playerGlove = child.gameObject;
					}
				}
			}
			
			if( !bTool ){
				playerStatus.RefreshStatus();
				// Moves the player to its team's dugout position. Because bForce is false, this
				// also records startPos.
				SetPosition( Utility.GetDugOutPos( isHomeTeam ), false, false );
			}
			
			//================================================================================
			// AI
			//================================================================================
			if( (int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF ){
				playerAI = new DefenseAI();
				playerAI.Init( this );
			} else {
				playerAI = new PlayerAIAttack();
				playerAI.Init( this );
				// New attackers start in the wait status.
				aiAttack.SetActionStatus( AttackStatus.wait, false );
			}
			
			//================================================================================
			// パーツ
			//================================================================================
			if( !isLoadParts ){
				if( bTool
				 || ( Instance.dataMgr.moduleType != PlayModuleType.HomerunDerby && Instance.dataMgr.moduleType != PlayModuleType.HomerunMode )
				 || ePosition == E_PLAYER_POSITION.ePP_BATTER
				 || ePosition == E_PLAYER_POSITION.ePP_P ){
					
					if( parts == null ){
						parts = new PlayerParts();
					}
					
					// Tool mode uses the argument. Otherwise the home side wears the home team's
					// home uniform and the visitors wear the away team's away uniform.
					int partsUniformID = 0;
					if( bTool ){
						partsUniformID = uniformID;
					} else if( isHomeTeam ){
						partsUniformID = Instance.gameMgr.homeTeam.teamInfo.homeUniformID;
					} else {
						partsUniformID = Instance.gameMgr.awayTeam.teamInfo.awayUniformID;
					}
					
					parts.player = this;
					parts.Initialize( partsUniformID, false );
					isLoadParts = true;
				} else {
					parts = null;
				}
			}
			// Runs on every Initialize while parts are loaded, so a re-initialized player shows
			// the parts for its new role.
			if( isLoadParts ){
				parts.ActivePlayerRoleParts( true );
			}
			
			//================================================================================
			// スタミナ
			//================================================================================
			if( !bTool ){
				// Steps the threshold down until it is the lowest step still at or above the
				// current rate. For example, warning 50, section 10 and rate 0.25 gives 40, then
				// 30, and stops at 30, so the first check warns at once. The section must be
				// positive, or the loop never ends when the rate is at or below the threshold.
				int staminaSection = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);
				nextShowStamina = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarning);
				while( StaminaRate * 100 <= nextShowStamina - staminaSection ){
					nextShowStamina -= staminaSection;
				}
			}
			
			// 守備の左右
			if( isDefender ){
				int leftValue = isLeftHand ? 1 : 0;
				if( playerRole == E_PLAYER_POSITION.ePP_C ){
					leftValue = 0;
				}
				parameter.SetParameterBOOL( Module1.kh<string>(1964108943u), leftValue );
			}
			
			// Snaps every found attachment to the foot step once setup is done.
			UpdateShadow();
		}

		//================================================================================
		// 初期化系
		//================================================================================
		public void Initialize( E_PLAYER_POSITION ePosition, bool bLeft )
		{
			// Lightweight setup with no GameObject: handedness comes straight from bLeft and only
			// the AI is created. Unlike the full Initialize, attack AI is not put into the wait
			// status.
			isLeftHand = bLeft;

			playerRole = ePosition;
			
			//================================================================================
			// AI
			//================================================================================
			if( (int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF ){
				playerAI = new DefenseAI();
				playerAI.Init( this );
			} else {
				playerAI = new PlayerAIAttack();
				playerAI.Init( this );
			}
			
			// とりあえず盤面では役しか影響しない
			UpdateShadow();
		}
		
		public bool IsInFielder()
		{
			// Delegates to GameUtil using the current role.
			return GameUtil.IsInFielder( playerRole );
		}
		
		/// <summary>
		/// Hides the GameObject but keeps all references, so SetActive(true) can show it again.
		/// </summary>
		public void ClearObject()
		{
			if( playerObject != null ){
				SetActive( false );
			}
		}
		
		/// <summary>
		/// Reactivating runs _SetStateMachine again, so the animator's behaviours are bound to this
		/// player once more.
		/// </summary>
		public void SetActive( bool active )
		{
			if( playerObject != null ){
				playerObject.SetActive( active );
				if( active ){
					_SetStateMachine( false );
				}
			}
		}
		
		
	//================================================================================
	//	座標とか
	//================================================================================
		
		// move()とバッティング時じゃなくて死球食らった打者を移動させるときに使っています
		public void UpdateYPositionByFootStep()
		{
			// Keeps x and z, and only lifts or drops playerObject onto the floor under the foot
			// step. When the ray misses, the position is left unchanged.
			if( playerObject == null )return;
			
			// 足元はスロット登録されているので、変換
			Vector3 vFootPosition = GetFootStepPos();
			// The ray starts at y 100 and travels 200 units down, so it finds floor only between
			// heights 100 and -100.
			Vector3 vTestPosition = new Vector3( vFootPosition.x, 100.0f, vFootPosition.z );
			
			// 足元から下の方向にRayを飛ばして、地面の高さに合わせる
			RaycastHit hit;
			int layerMask_flog = PhysicsUtil.MakeLayer( GameObjectLayer.Floor );
			if( Physics.Raycast( vTestPosition, new Vector3( 0.0f, -1.0f, 0.0f ), out hit, 200.0f, layerMask_flog ) )
			{
				Vector3 vSetPosition = playerObject.transform.position;
				// The extra 0.005 keeps the player just above the floor surface.
				vSetPosition.y = hit.point.y + 0.005f;
				
				playerObject.transform.position = vSetPosition;
			}
		}
		
		//プレイヤー座標を指定位置へ移動させる
		public void SetPosition( Vector3 vPosition, bool bForce=false, bool bJump=false)
		{
			//パラメータチェック
			if( float.IsNaN( vPosition.x ) ){
				// Only x is checked for NaN. A NaN in y or z passes through.
				Debug.LogError( "対策済みだけど、どうせ地蔵が来る" );
				return; 
			}
			
			//座標をあわせる
			Vector3 vSetPosition = vPosition;
			
			// With bJump the given height is kept as is. Otherwise the floor hit replaces the
			// point; the ray is vertical, so only y changes.
			if( !bJump ){
				// 足元から下の方向にRayを飛ばして、地面の高さに合わせる
				Vector3 vTestPosition = new Vector3( vPosition.x, 100.0f, vPosition.z );
				RaycastHit hit;
				
				int layerMask_flog = PhysicsUtil.MakeLayer( GameObjectLayer.Floor );
				if( Physics.Raycast( vTestPosition, new Vector3( 0.0f, -1.0f, 0.0f ), out hit, 200.0f, layerMask_flog ) )
				{
					vSetPosition = hit.point;
				}
				// Clamps the height to at least 0.005. For example, a hit at y -0.2 becomes 0.005
				// and a hit at y 0.3 stays 0.3. This also applies when the ray misses.
				vSetPosition.y = !( vSetPosition.y < 0.005f ) ? vSetPosition.y : 0.005f;
			}
			
			// With no bound object nothing moves and startPos is not updated.
			if( playerObject == null )return;
			
			playerObject.transform.position = vSetPosition;
			
			// Forced moves leave startPos at the last unforced position.
			if( bForce )return;
			
			startPos = vSetPosition;
		}
		
		public Vector3 GetPosition()
		{
			// Returns the origin when no object is bound.
			if( playerObject == null )return Vector3.zero;
			return playerObject.transform.position;
		}
		
		public void SetGoalPosition( Vector3 vGoalPos )
		{
			goalPos = vGoalPos;
		}
		
		public Vector3 GetStartPosition(){ return startPos; }
		public Vector3 GetGoalPosition(){ return goalPos; }
		
		public void LookAt( Vector3 vPosition )
		{
			if( playerObject != null ){
				// 高さは自分に合わせる
				vPosition.y = playerObject.transform.position.y;
				// The target's height is flattened first, so the player only turns around the
				// vertical axis.
				playerObject.transform.LookAt( vPosition );
			}
		}
		
		
	//================================================================================
	//	モーション
	//================================================================================
		public void ResetDefenderParameter()
		{
			//======
			// まずModeは0で
			//======
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonType.ToString(), 0 );
			
			//======
			// 共通部分は0で
			//======
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 0 );
			// Parameter names come from enum ToString, so each enum member name must match an
			// Animator parameter name exactly. The bool parameters are written with 0 as false.
			parameter.SetParameterINT( E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bSituation.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bHit.ToString(), 0 );
			
			//======
			// ピッチャー用0で
			//======
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherDefense.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 0 );
			
			//=====
			// キャッチャー用
			//=====
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatchCast.ToString(), 0 );
			parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 0 );
		}
		
		public void Reset()
		{
			// Defenders clear their AI action, then restore an idle animation that depends on the
			// role.
			if( isDefender ){
				
				if( aiDefense != null ){
					aiDefense.SetAction( DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE );
				}
				
				//アニメーション終了後に常態移行
				switch( playerRole ){
				case E_PLAYER_POSITION.ePP_P:
					ResetDefenderParameter();
					parameter.DefenderResetAllTRIGGER();
					
					// Throw type 2 when no runners are on base and 1 otherwise. For example, a
					// runner on first gives 1.
					parameter.SetParameterINT( E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), aiDefense.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() <= 0 ? 2 : 1);
					parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.PitcherWait.ToString(), true );
					break;
				
				case E_PLAYER_POSITION.ePP_C:
					ResetDefenderParameter();
					parameter.DefenderResetAllTRIGGER();
					
					// The catcher jumps straight into its wait state instead of going through a
					// trigger.
					PlayAnimationState( "IsWaitState" );
					break;
					 
				case E_PLAYER_POSITION.ePP_1B:
				case E_PLAYER_POSITION.ePP_2B:
				case E_PLAYER_POSITION.ePP_3B:
				case E_PLAYER_POSITION.ePP_SS:
				case E_PLAYER_POSITION.ePP_LF:
				case E_PLAYER_POSITION.ePP_CF:
				case E_PLAYER_POSITION.ePP_RF:
					// Other fielders get only the Wait trigger; their parameters are not cleared.
					parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), true );
					break;
				}
			} else if( isBatter || isRunner ){
				
				//================================================================================
				// 全部に関わる
				//================================================================================
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHit.ToString(), 			  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bReady.ToString(), 		  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bSwing.ToString(), 		  0 );
				parameter.SetParameterINT( E_PARAMETER_ATTACKER.nHitCancelType.ToString(),    0 );
				parameter.SetParameterINT( E_PARAMETER_ATTACKER.nSwingType.ToString(), 		  0 );
				
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bBunt.ToString(), 			  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bSteal.ToString(), 		  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bStealReady.ToString(), 	  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bMoveComplete.ToString(),    0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHitCancel.ToString(), 	  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bTagupCancel.ToString(), 	  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bOut.ToString(), 			  0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bChangeInning.ToString(),    0 );
				parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHRDerby.ToString(), 		  Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby || Instance.dataMgr.moduleType == PlayModuleType.HomerunMode ? 1 : 0 );
				
				if( isBatter ){
					PlayAnimationState( Module1.ke<string>(1888484621u) );
				} else {
					PlayAnimationState( Module1.kf<string>(3920241121u) );
				}
				// Assumes attack AI exists, which the full Initialize creates for batter and
				// runner roles.
				aiAttack.SetActionStatus( AttackStatus.wait, false );
			}
			// Runs for every role, coaches and judges included, folding any foot-step drift into
			// the root position.
			RepositionFootStep();
		}
		
		public void PlayAnimationState( string szStateName )
		{
			if( animator != null ){
				// Plays the state on base layer 0. A missing animator is only logged.
				animator.Play( szStateName, 0 );
			}else {
				Debug.LogError( "animator is null" );
			}
		}
		
		public void RepositionRootDummy()
		{
			// Moves the root to the dummy's world position, snapped to the floor and recorded in
			// startPos, and then zeroes the dummy's offset. The position is read before it is
			// zeroed.
			if( playerRootDummy == null )return;
			
			SetPosition( playerRootDummy.transform.position );
			playerRootDummy.transform.localPosition = Vector3.zero;
		}
		
		public Vector3 GetFootStepPos()
		{
			if( playerFootStep == null )return Vector3.zero;
			return playerFootStep.transform.position;
		}
		
		/// <summary>
		/// Same as GetFootStepPos but flattened to y 0, and still the origin when there is no foot
		/// step.
		/// </summary>
		public Vector3 GetFootStepPos_YZero()
		{
			if( playerFootStep == null )return Vector3.zero;
			
			Vector3 ret = playerFootStep.transform.position;
			ret.y = 0.0f;
			
			return ret;
		}
		
		/// <summary>
		/// Moves the root to the foot step's x and z. SetPosition then snaps it to the floor, and
		/// bForce is passed through so startPos can be kept. The foot step's local offset is then
		/// zeroed, so later reads start from the new root.
		/// </summary>
		public void RepositionFootStep( bool bForce=false )
		{
			if( playerFootStep != null ){
				Vector3 vPosition = playerFootStep.transform.position;
				// プレイヤーのポジションへと、調整
				vPosition.y = 0.0f;
				SetPosition( vPosition, bForce );
				
				// 足元は移動トレースとなってるので、再設定
				playerFootStep.transform.localPosition = Vector3.zero;
				
				// 影
				if( playerShadow != null && playerShadow.activeSelf ) {
					// Shadows are placed at a fixed height here, unlike UpdateShadow, which goes
					// through GetShadowPos.
					playerShadow.transform.position = new Vector3( playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z );
				}
				// pjの影
				if( playerShadowPJ != null ) {
					playerShadowPJ.transform.position = new Vector3( playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z );
				}
				// 名札
				if( playerNameCard != null && playerNameCard.activeSelf ){
					playerNameCard.transform.position = new Vector3( playerFootStep.transform.position.x, playerNameCard.transform.position.y, playerFootStep.transform.position.z );
				}
				
				if( pitchBadRoot != null && pitchBadRoot.activeSelf ){
					pitchBadRoot.transform.position = new Vector3( playerFootStep.transform.position.x, pitchBadRoot.transform.position.y, playerFootStep.transform.position.z );
				}
				if( defenderBadRoot != null && defenderBadRoot.activeSelf ){
					defenderBadRoot.transform.position = new Vector3( playerFootStep.transform.position.x - 0.7f, defenderBadRoot.transform.position.y, playerFootStep.transform.position.z );
				}
			}
		}
	
		
		/// <summary>
		/// Picks a motion ID from the parts table: batters by handedness, everyone else the pitcher
		/// motion. It then overrides matching clips on this player's override controller.
		/// playerBase.playerData must be non-null.
		/// </summary>
		public void _SetSpecialMotion()
		{
			string motionID = string.Empty;
			PlayerPartsData data = PlayerPartsTBL.GetData( playerBase.playerData.partsID );
			if( data == null )return;
			
			if( isBatter ){
				if( isLeftHand ){
					//左バッター
					motionID = data.szMotion_B_L;
				}else {
					//バッター
					motionID = data.szMotion_B_R;
				}
			} else {
				motionID = data.szMotion_P;
			}
			
			// スペマなしは投法ごとのデフォルト
			if( string.Equals( motionID, string.Empty ) && !isBatter ){
				switch( playerBase.pitcherHand ){
				case PlayerPitcherHand.R_Side:
					motionID = Module1.ki<string>(2212937772u);
					break;
				case PlayerPitcherHand.R_Under:
					motionID = Module1.ki<string>(746231933u);
					break;
				case PlayerPitcherHand.L_Over:
					motionID = Module1.kh<string>(2579597999u);
					break;
				case PlayerPitcherHand.L_Side:
					motionID = Module1.ke<string>(4069137423u);
					break;
				case PlayerPitcherHand.L_Under:
					motionID = Module1.ki<string>(1000825719u);
					break;
				}
			}
			
			AnimatorOverrideController specialMotion = Instance.gameMgr.resourceCacheMgr.GetSpecialMotion( motionID );
			// Without a cached controller for the ID, no clips are replaced.
			if( specialMotion == null )return;
			
			if( myOverrideController != null ){
				AnimationClip[] animationClips = myOverrideController.animationClips;

				for( var i = 0;i < animationClips.Length; ++i ){

					// 実際のファイル名から取得できない場合は、オーバーライドコントローラから取得する
					AnimationClip animClip = animationClips[i];
					// The key is the second underscore-separated part of the clip name. For
					// example, a clip named a_b_c gives key b, and names with no underscore are
					// skipped.
					string[] motionItem = animClip.name.Split( '_' );
					if( motionItem.Length < 2 ){
						continue;
					}
					string motionKey = motionItem[1];

					if( motionKey == null || string.Equals(motionKey, string.Empty) ){
						continue;
					}
					// This check runs for every player. The checks after it apply only to
					// left-handed players.
					if( motionKey.Contains( Module1.ki<string>(669004026u) ) ){
						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_action", animClip);
					}
					if( !isLeftHand ){
						continue;
					}
					// The checks form an else-if chain, so only the first token found in the key
					// replaces a clip.
					if( motionKey.Contains( Module1.ki<string>(852125690u) ) ){
						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_low", animClip);
						
					} else if( motionKey.Contains( Module1.kh<string>(3184751016u) ) ){

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_high", animClip);
					
					} else if( motionKey.Contains( Module1.kf<string>(1137389989u) ) ) {

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_down", animClip);
						
					} else if( motionKey.Contains( Module1.kg<string>(193638652u) ) ) {

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_up", animClip);
						
					} else if( motionKey.Contains( Module1.kg<string>(1625644710u) ) ) {

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_back", animClip);
						
					} else if( motionKey.Contains( Module1.kf<string>(3044854011u) ) ) {
						
						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_forward", animClip);
						
					} else if( motionKey.Contains( Module1.ke<string>(1322706555u) ) ){

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_v_downleft", animClip);

					} else if( motionKey.Contains( Module1.ke<string>(501631961u) ) ){

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_v_downright", animClip);

					} else if( motionKey.Contains( Module1.kh<string>(3926224276u) ) ) {

						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_v_upleft", animClip);
						
					} else if( motionKey.Contains( Module1.ki<string>(3680387147u) ) ) {
						
						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_side", animClip);

					} else if( motionKey.Contains( Module1.kh<string>(2506462311u) ) ) {
						
						Utility.ReplaceAnimationClip(this, animator, "hs_" + motionKey + "_shoulder", animClip);
					}
				}
			}
		}
		
	
		
	//================================================================================
	//	ステートマシン
	//================================================================================
	
		private void _SetStateMachine( bool bChangeMotion=false )
		{
			// Binds every PlayerStateMachineBase behaviour on the animator to this player. The
			// animator must be non-null.
			stateMachine = animator.GetBehaviours<PlayerStateMachineBase>();
			if( stateMachine != null ){
				for( var i = 0;i < stateMachine.Length; ++i ){
					stateMachine[i].Initialize( this );
				}
			}
		}
		
		/// <summary>
		/// Returns the first behaviour whose hash matches hashName, or null when there is none. The
		/// cast throws if that behaviour is not a T.
		/// </summary>
		public T FindStateMachine< T >( string hashName ) where T : PlayerStateMachineBase
		{
			if( stateMachine != null ){
				for( var i = 0;i < stateMachine.Length; ++i ){
					if( stateMachine[i].IsEqualHash( hashName ) ){
						return ( T ) stateMachine[i];
					}
				}
			}
			return null;
		}

	//================================================================================
	//	
	//================================================================================
		
		public void IncPitchCount( int count=1 )
		{
			// Adds to the pitch count stored on PlayerBase, one by default.
			playerBase.pitchCount += count;
		}
		
		/// <summary>
		/// Fires once per threshold step. For example, next 30, section 10 and rate 0.25 returns
		/// true with stamina 30 and lowers next to 20, so the following call returns false. A large
		/// drop only moves down one step per call.
		/// </summary>
		public bool IsShowPitcherStaminaWarning( out int stamina )
		{
			stamina = 0;
			if( StaminaRate * 100 <= nextShowStamina )
			{
				stamina = nextShowStamina;
				nextShowStamina -= (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);
				return true;
			}
			return false;
		}
		
	//================================================================================
	//	skill
	//================================================================================
		
		public void AddSkill( int skillID, bool isSkill )
		{
			// Non-positive IDs are ignored. The first valid ID creates the SkillCaster and later
			// ones are appended to it.
			if( 0 < skillID ){
				if( skillCaster == null )skillCaster = new SkillCaster( skillID, isSkill );
				else                     skillCaster.AddSkill( skillID, isSkill );
			}
		}
		
	//================================================================================
	//	player
	//==============================================================================
		
		public void ResetLineupData(){

			// Rebuilds lineup data from PlayerBase, dropping any slot or position values set
			// through the properties.
			lineupData = new LineupData( playerBase );
		}

		/// <summary>
		/// プレイヤーの保持しているセット効果ID一覧を返します
		/// </summary>
		public List<int> GetSetEquipIDs()
		{
			// Returns null, never an empty list, when there is no PlayerBase, no set equipment or
			// no active set. isSetEquipEffect relies on this. playerBase.equipment must be
			// non-null.
			if( playerBase == null )return null;
			
			if( playerBase.equipment.setEquips.Count == 0 )return null;

			List<int> setIDs = null;
			for(int i = 0; i < playerBase.equipment.setEquips.Count; i++){
				
				if( playerBase.equipment.setEquips[ i ].isEffect == false )continue;
				
				// The list is created only when the first active set appears. Each call builds a
				// new list.
				if( setIDs == null ){
					setIDs = new List<int>();
				}
				setIDs.Add( playerBase.equipment.setEquips[ i ].setID );
			}
			if( setIDs != null && 0 < setIDs.Count )return setIDs;
			return null;
		}

		public Player Clone()
		{
			// The constructor runs again on the same PlayerBase, so lineupData is rebuilt and the
			// status categories are added again. Role, status and handedness are then copied,
			// while scene objects, AI and parts are left unset.
			Player player = new Player( this.playerBase );
			player.playerRole				= this.playerRole;
			// Replaces the PlayerStatus that the constructor just built with this player's status.
			player.playerStatus				= this.playerStatus;
			player.isLeftHand				= this.isLeftHand;
			return player;
		}
	}
}
