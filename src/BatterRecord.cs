/// <summary>
/// 野手記録
/// </summary>
public class BatterRecord : IRecord {
	/// <summary>
	/// 野手記録の種類
	/// </summary>
	public enum Type {
		Game = 0,									//試合数
		Bat,										//打席
		SacrificeHit,								//犠打

		Hit1,										//一塁打
		Hit2,										//二塁打
		Hit3,										//三塁打
		Homerun,									//本塁打

		RBI,										//打点
		Runs,										//得点
		StrikeOut,									//三振
		Balls,										//四球
		BallD,										//死球
		StealTry,									//盗塁企図
		StealSuccess,								//盗塁成功
		BError,										//打撃失策

		RecordMax,									//記録の数
	};

	//-------------------------------------
	// アクセス
	//-------------------------------------
	public int		uID { get; private set; }										//ユニークなID
	/// <summary>
	/// subID is what playerUID returns, and the constructor fills it from its player argument.
	/// </summary>
	public int		subID { get; private set; }										//プレイヤーID
	public int		teamID { get; private set; }									// チームID

	/// <summary>
	/// IRecode IFの実装
	/// </summary>
	public int uniqueID {
		get {
			return this.uID;
		}
	}
	public int playerUID {
		get {
			return this.subID;
		}
	}
	public RecordType recordType {
		get {
			return RecordType.Batter;
		}
	}

	/// <summary>
	/// The setter is private, so callers change counts only through AddRecord, SetRecord, the
	/// indexer, Add or CopyTo.
	/// </summary>
	public int[]	record { get; private set; }									//記録

	//試合内で設定するステータス
	public byte		enchant	{ get;	private set; }									//底力
	public byte		rank	{ get;	private set; }									//ランク
	public byte		playStyle { get; private set; }									//プレイスタイル
	public byte		position { get; private set; }									//ポジション

	public byte		lineup	{ get;	private set; }									//属しているラインナップ NavalPortの値と合わせている
	public byte		order	{ get; private set; }									//出場順	ベンチ入りしていない場合は０

	/// <summary>
	/// isGamePlay depends only on order: any order from 1 to 255 counts as playing. Reset, or
	/// SetGamePlay with order 0, turns it off.
	/// </summary>
	public bool		isGamePlay {															//試合に出ているかのフラグ
		get {
			return (this.order > 0) ? true : false;
		}
	}

	//-------------------------------------
	// 実装
	//-------------------------------------
	public BatterRecord( int _uID, int _pID, int _tID ) {
		this.uID		= _uID;
		this.subID		= _pID;
		this.teamID		= _tID;
		this.enchant	= 0;
		this.rank		= 0;
		this.playStyle	= 0;
		this.position	= 0;
		this.lineup		= 0;
		this.order		= 0;

		// The array gets one slot per Type below RecordMax, so every stat kind has a zero-filled
		// entry indexed by its enum value.
		this.record		= new int[(int)Type.RecordMax];
	}
	/// <summary>
	/// Reset zeroes every count plus lineup and order. It keeps the IDs and the attributes from
	/// SetBaseInfo, so the same object can be reused for another game without setting them again.
	/// </summary>
	public void Reset() {
		for(int i = 0; i < this.record.Length; i++ ){
			this.record[i] = 0;
		}

		this.lineup = 0;
		this.order = 0;
	}

	/// <summary>
	/// 記録を加算
	/// </summary>
	/// <param name="type"></param>
	/// <param name="value"></param>
	public void AddRecord( Type type, int value = 1 ) {
		// Zero or negative values are skipped, so AddRecord never lowers a count. For example,
		// AddRecord(Type.Hit1, -1) leaves Hit1 unchanged, yet the LOG call below still runs and
		// reports the current total.
		if( value > 0 ) {
			this.record[(int)type] += value;
		}

		//記録の追加が二重に実行されていないかの確認用
		this.LOG( "プレイヤー[{0}] 記録[{1}]を加算[{2}]:[{3}]", this.playerUID, type.ToString(), this.record[(int)type], value );
	}
	/// <summary>
	/// 記録を上書き
	/// </summary>
	/// <param name="type"></param>
	/// <param name="value"></param>
	public void SetRecord( Type type, int value ) {
		// SetRecord also ignores values of zero or less, so it cannot set a count back to 0. Reset
		// or the indexer setter can do that.
		if( value > 0 ) {
			this.record[(int)type] = value;
		}
	}
	/// <summary>
	/// GetRecord indexes the array with no range check, so Type.RecordMax or an out-of-range cast
	/// value throws IndexOutOfRangeException. The indexer below returns 0 in that case.
	/// </summary>
	public int GetRecord( Type type ) {
		return this.record[(int)type];
	}
	/// <summary>
	/// The integer indexer checks bounds. Reading outside 0 to RecordMax-1 yields 0, and writing
	/// there is ignored. Unlike SetRecord, its setter stores any value, including zero and
	/// negatives.
	/// </summary>
	public int this[int index] {
		get {
			if( 0 <= index && index < (int)Type.RecordMax ) {
				return this.record[index];
			}
			return 0;
		}
		set {
			if( 0 <= index && index < (int)Type.RecordMax ) {
				this.record[index] = value;
			}
		}
	}

	/// <summary>
	/// AB is recomputed on every read from the current Bat, SacrificeHit, Balls and BallD counts
	/// through RecordCalc. Nothing is cached, so it always follows the latest counts.
	/// </summary>
	public int AB {
		get {
			return RecordCalc.AB( this.GetRecord( Type.Bat ),
								  this.GetRecord( Type.SacrificeHit ),
								  this.GetRecord( Type.Balls ),
								  this.GetRecord( Type.BallD ) );
		}
	}
	public int HIT {
		get {
			return RecordCalc.HIT( this.GetRecord( Type.Hit1 ),
								   this.GetRecord( Type.Hit2 ),
								   this.GetRecord( Type.Hit3 ),
								   this.GetRecord( Type.Homerun ) );
		}
	}
	public int BSD {
		get {
			return RecordCalc.BSD( this.GetRecord( Type.Balls ),
								   this.GetRecord( Type.BallD ) );
		}
	}
	/// <summary>
	/// AVG, OBP, SLG and OPS are built from the derived HIT and AB, and OPS from OBP and SLG. One
	/// OPS read therefore recomputes HIT and AB twice each.
	/// </summary>
	public float AVG {
		get {
			return RecordCalc.AVG( this.HIT, this.AB );
		}
	}
	public float OBP {
		get {
			return RecordCalc.OBP( this.HIT, this.AB,
								   this.GetRecord( Type.Balls ),
								   this.GetRecord( Type.BallD ),
								   this.GetRecord( Type.SacrificeHit ) );
		}
	}
	public float SLG {
		get {
			return RecordCalc.SLG( this.HIT, this.AB,
								   this.GetRecord( Type.Hit2 ),
								   this.GetRecord( Type.Hit3 ),
								   this.GetRecord( Type.Homerun ) );
		}
	}
	public float OPS {
		get {
			return RecordCalc.OPS( this.OBP, this.SLG );
		}
	}

	/// <summary>
	/// ベースとなる属性を設定
	/// </summary>
	/// <param name="_enchant"></param>
	/// <param name="_rank"></param>
	/// <param name="_playStyle"></param>
	/// <param name="_position"></param>
	public void SetBaseInfo( int _enchant, int _rank, byte _playStyle, int _position ) {
		// The int arguments are narrowed to byte. In an unchecked context, values above 255 wrap:
		// 256 becomes 0 and 300 becomes 44.
		this.enchant	= (byte)_enchant;
		this.rank		= (byte)_rank;
		this.playStyle	= _playStyle;
		this.position	= (byte)_position;
	}
	/// <summary>
	/// ゲームプレイ時の属性を設定
	/// </summary>
	/// <param name="_lineup"></param>
	/// <param name="_order"></param>
	public void SetGamePlay( int _lineup, int _order ) {
		// The same byte narrowing applies here. The log receives the arguments before narrowing,
		// so it can show values that differ from the stored ones.
		this.lineup = (byte)_lineup;
		this.order = (byte)_order;
		this.LOG( "プレイヤー[{0}] スタメン[{1}:{2}]", this.playerUID, _lineup ,_order );

	}

	/// <summary>
	/// 他の記録を加算
	/// </summary>
	/// <param name="objRecord"></param>
	public void Add( BatterRecord objRecord ) {
		// Add reads objRecord through the indexer and adds through AddRecord. As a result, zero or
		// negative counts in the other record are skipped, each kind writes one log call, and this
		// record's lineup, order, IDs and attributes stay unchanged. A null objRecord throws
		// NullReferenceException.
		for( int i = 0; i < (int)Type.RecordMax; i++ ) {
			this.AddRecord( (Type)i, objRecord[i] );
		}
	}
	/// <summary>
	/// 他にコピー
	/// </summary>
	/// <param name="objRecord"></param>
	public void CopyTo( BatterRecord objRecord ) {
		// CopyTo overwrites the target's identity as well as its stats. Counts are copied element
		// by element into the target's own array, so the two records keep separate storage
		// afterwards.
		objRecord.uID		= this.uID;
		objRecord.subID		= this.subID;
		objRecord.teamID	= this.teamID;

		for( int i = 0; i < (int)Type.RecordMax; i++ ) {
			objRecord.record[i] = this.record[i];
		}

		objRecord.enchant	= this.enchant;
		objRecord.rank		= this.rank;
		objRecord.playStyle = this.playStyle;
		objRecord.position	= this.position;

		objRecord.lineup	= this.lineup;
		objRecord.order		= this.order;
	}
	/// <summary>
	/// 複製を作成
	/// </summary>
	/// <returns></returns>
	public BatterRecord Clone() {
		// The constructor arguments do not matter here, because CopyTo then overwrites uID, subID
		// and teamID with this record's values.
		BatterRecord objRecord = new BatterRecord( 0, 0, 0 );
		this.CopyTo( objRecord );
		return objRecord;
	}

	protected void LOG( string format, params object[] args ) {
	}

	//-------------------------------------
	// 集計用ソート
	//-------------------------------------
	public static int CompareByTeam( BatterRecord left, BatterRecord right ) {
		if( left.teamID > right.teamID ) return  1;
		if( left.teamID < right.teamID ) return -1;
		return 0;
	}
	/// <summary>
	/// Single-key comparers like this one return 0 on equal values and leave the order of ties to
	/// the sort. List.Sort does not keep the original order for ties.
	/// </summary>
	public static int CompareByGame( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Game ) > right.GetRecord( BatterRecord.Type.Game ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Game ) < right.GetRecord( BatterRecord.Type.Game ) ) return -1;
		return 0;
	}
	public static int CompareByBat( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Bat ) > right.GetRecord( BatterRecord.Type.Bat ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Bat ) < right.GetRecord( BatterRecord.Type.Bat ) ) return -1;
		return 0;
	}
	public static int CompareBySacrificeHit( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.SacrificeHit ) > right.GetRecord( BatterRecord.Type.SacrificeHit ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.SacrificeHit ) < right.GetRecord( BatterRecord.Type.SacrificeHit ) ) return -1;
		return 0;
	}

	public static int CompareByHit1( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Hit1 ) > right.GetRecord( BatterRecord.Type.Hit1 ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Hit1 ) < right.GetRecord( BatterRecord.Type.Hit1 ) ) return -1;
		return 0;
	}
	public static int CompareByHit2( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Hit2 ) > right.GetRecord( BatterRecord.Type.Hit2 ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Hit2 ) < right.GetRecord( BatterRecord.Type.Hit2 ) ) return -1;
		return 0;
	}
	public static int CompareByHit3( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Hit3 ) > right.GetRecord( BatterRecord.Type.Hit3 ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Hit3 ) < right.GetRecord( BatterRecord.Type.Hit3 ) ) return -1;
		return 0;
	}
	public static int CompareByHomerun( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Homerun ) > right.GetRecord( BatterRecord.Type.Homerun ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Homerun ) < right.GetRecord( BatterRecord.Type.Homerun ) ) return -1;
		// Equal homerun counts fall back to CompareBySLG, which in turn falls back to its AB
		// tie-break.
		return CompareBySLG( left, right );
	}

	public static int CompareByRBI( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.RBI ) > right.GetRecord( BatterRecord.Type.RBI ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.RBI ) < right.GetRecord( BatterRecord.Type.RBI ) ) return -1;

		// The AB tie-break runs in the opposite direction: more AB returns -1. For example, 50 RBI
		// with AB 400 sorts before 50 RBI with AB 300, so when read from the high end, the player
		// with fewer AB appears first among equals. Every comparer that checks AB second uses this
		// same pattern.
		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByRuns( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Runs ) > right.GetRecord( BatterRecord.Type.Runs ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Runs ) < right.GetRecord( BatterRecord.Type.Runs ) ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByStrikeOut( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.StrikeOut ) > right.GetRecord( BatterRecord.Type.StrikeOut ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.StrikeOut ) < right.GetRecord( BatterRecord.Type.StrikeOut ) ) return -1;
		return 0;
	}
	public static int CompareByBalls( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.Balls ) > right.GetRecord( BatterRecord.Type.Balls ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.Balls ) < right.GetRecord( BatterRecord.Type.Balls ) ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByBallD( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.BallD ) > right.GetRecord( BatterRecord.Type.BallD ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.BallD ) < right.GetRecord( BatterRecord.Type.BallD ) ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByStealTry( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.StealTry ) > right.GetRecord( BatterRecord.Type.StealTry ) ) return  1;
		if( left.GetRecord( BatterRecord.Type.StealTry ) < right.GetRecord( BatterRecord.Type.StealTry ) ) return -1;
		return 0;
	}
	public static int CompareByStealSuccess( BatterRecord left, BatterRecord right ) {
		if( left.GetRecord( BatterRecord.Type.StealSuccess ) > right.GetRecord( BatterRecord.Type.StealSuccess ) ) return 1;
		if( left.GetRecord( BatterRecord.Type.StealSuccess ) < right.GetRecord( BatterRecord.Type.StealSuccess ) ) return -1;

		// Equal steal successes are ordered next by attempts, in the same ascending direction as
		// the main key, so fewer tries sorts first.
		if( left.GetRecord( BatterRecord.Type.StealTry ) > right.GetRecord( BatterRecord.Type.StealTry ) ) return 1;
		if( left.GetRecord( BatterRecord.Type.StealTry ) < right.GetRecord( BatterRecord.Type.StealTry ) ) return -1;
		return 0;
	}

	/// <summary>
	/// CompareByAB has no tie-break and returns 0 whenever AB is equal.
	/// </summary>
	public static int CompareByAB( BatterRecord left, BatterRecord right ) {
		if( left.AB > right.AB ) return  1;
		if( left.AB < right.AB ) return -1;
		return 0;
	}
	public static int CompareByHIT( BatterRecord left, BatterRecord right ) {
		if( left.HIT > right.HIT ) return  1;
		if( left.HIT < right.HIT ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	/// <summary>
	/// The floats are compared exactly, so averages that differ only in their last bits count as
	/// different and never reach the AB tie-break. The OBP, SLG and OPS comparers below behave the
	/// same way.
	/// </summary>
	public static int CompareByAVG( BatterRecord left, BatterRecord right ) {
		if( left.AVG > right.AVG ) return  1;
		if( left.AVG < right.AVG ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByOBP( BatterRecord left, BatterRecord right ) {
		if( left.OBP > right.OBP ) return  1;
		if( left.OBP < right.OBP ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareBySLG( BatterRecord left, BatterRecord right ) {
		if( left.SLG > right.SLG ) return  1;
		if( left.SLG < right.SLG ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	public static int CompareByOPS( BatterRecord left, BatterRecord right ) {
		if( left.OPS > right.OPS ) return  1;
		if( left.OPS < right.OPS ) return -1;

		if( left.AB > right.AB ) return  -1;
		if( left.AB < right.AB ) return   1;

		return 0;
	}
	/// <summary>
	/// This sorts by lineup first, then by order within a lineup, both ascending. Records with
	/// order 0, which isGamePlay treats as not playing, come before the ordered players of the same
	/// lineup.
	/// </summary>
	public static int CompareByLineupNo( BatterRecord left, BatterRecord right ) {
		if( left.lineup > right.lineup ) return  1;
		if( left.lineup < right.lineup ) return -1;

		if( left.order > right.order ) return  1;
		if( left.order < right.order ) return -1;

		return 0;
	}
};
