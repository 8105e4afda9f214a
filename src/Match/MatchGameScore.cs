/*
 * Tracks a baseball-style game score. GameScore holds the current inning and half, running totals
 * for the away and home sides, a per-inning ScoreBoard for each side and a BaseRecord of hits,
 * balls and errors for each side. Runs added in the top half go to the away side and runs added in
 * the bottom half go to the home side. Reset must run before AddScore, Clone or an in-range
 * GetInningScore, because the boards and records are created only there.
 */
namespace Match
{
	public class ScoreBoard
	{
		/// <summary>
		/// One entry per inning. AddScore and SetScore merge into an existing entry, so an inning
		/// never appears twice in the list.
		/// </summary>
		private class ScoreInfo
		{
			public int inning ;
			public int score ;

			public ScoreInfo( int inning, int score ) { this.inning = inning;  this.score = score; }
		}

		private System.Collections.Generic.List< ScoreInfo > scores ;
		public ScoreBoard( int capacity = 12 )
		{
			// Max keeps the capacity at least 1. Clone passes the current count, which can be
			// zero.
			scores = new System.Collections.Generic.List< ScoreInfo >( System.Math.Max( 1, capacity ) );
		}
		public ScoreBoard Clone()
		{
			ScoreBoard newScoreBoard = new ScoreBoard( this.scores.Count );
			foreach( var scoreInfo in this.scores )
			{
				newScoreBoard.scores.Add( new ScoreInfo( scoreInfo.inning, scoreInfo.score ) );
			}
			return newScoreBoard ;
		}

		/// <summary>
		/// Adds to whatever the inning already holds. For example, AddScore(3, 2) followed by
		/// AddScore(3, 1) makes GetScore(3) return 3.
		/// </summary>
		public void AddScore( int inning, int score )
		{
			ScoreInfo	targetInfo = FindScoreInfo( inning );
			if( targetInfo == null )
			{
				scores.Add( new ScoreInfo( inning, score ) );
			}
			else
			{
				targetInfo.score += score ;
			}
		}

		public void SetScore( int inning, int score )
		{
			ScoreInfo	targetInfo = FindScoreInfo( inning );
			if( targetInfo != null )
			{
				targetInfo.score = score ;
			}
			else
			{
				scores.Add( new ScoreInfo( inning, score ) );
			}
		}

		public int GetScore( int inning )
		{
			ScoreInfo	targetInfo = FindScoreInfo( inning );
			if( targetInfo != null )
			{
				return targetInfo.score ;
			}
			// An inning with no entry reads as 0 runs.
			return 0 ;
		}

		/// <summary>
		/// Linear search in insertion order, which is cheap for a game's dozen or so innings.
		/// </summary>
		private ScoreInfo FindScoreInfo( int inning )
		{
			for( int i = 0 ; i < scores.Count ; ++i )
			{
				if( scores[ i ].inning == inning )
				{
					return scores[ i ];
				}
			}
			return null ;
		}
	}

	public class BaseRecord
	{
		public BaseRecord() { hits = 0; balls = 0; errors = 0; }
		/// <summary>
		/// Copies the three counts, so the new record changes independently of the source.
		/// </summary>
		public BaseRecord( BaseRecord right )
		{
			hits = right.hits;
			balls = right.balls;
			errors = right.errors;
		}
		public BaseRecord( int h, int b, int e ) { this.hits = h; balls = b; errors = e; }

		public int hits { get;  set; }
		public int balls { get;  set; }
		public int errors { get;  set; }

		public void Reset()
		{
			hits = balls = errors = 0 ;
		}
		public void SetHits( int value )
		{
			hits = value ;
		}
		public void SetBalls( int value )
		{
			balls = value ;
		}
		public void SetErrors( int value )
		{
			errors = value ;
		}

		public void AddHits( int value )
		{
			hits += value ;
		}
		public void AddBalls( int value )
		{
			balls += value ;
		}
		public void AddErrors( int value )
		{
			errors += value ;
		}
	}

	public class GameScore
	{
		/// <summary>
		/// The inning and both totals live in GgSvInt objects and are read and written only through
		/// the properties below.
		/// </summary>
		private GGSV.GgSvInt		_Inning = new GGSV.GgSvInt( false );
		private GGSV.GgSvInt		_aScore = new GGSV.GgSvInt( false );
		private GGSV.GgSvInt		_hScore = new GGSV.GgSvInt( false );

		public int inning	{ get { return _Inning.get();  }  private set { _Inning.set( value ); } }
		public InningType	inningType { get; private set; }
		public int	inningLimit	{ get;  private set; }
		/// <summary>
		/// Runs scored by the side currently batting in the current inning.
		/// </summary>
		public int inningScore	{ get { return GetInningScore( inning, inningType ); } }
		public int awayScore	{ get { return _aScore.get();  } set { _aScore.set( value ); } }
		public int homeScore	{ get { return _hScore.get();  } set { _hScore.set( value ); } }

		public ScoreBoard awayInningScore	{ get;  private set; }
		public ScoreBoard homeInningScore	{ get; private set; }

		public BaseRecord awayRecord	{ get; private set; }
		public BaseRecord homeRecord	{ get; private set; }

		public GameScore() {}
		public GameScore Clone()
		{
			GameScore	clone = new GameScore();
			clone.inning = this.inning ;
			clone.inningType = this.inningType ;
			clone.inningLimit = this.inningLimit ;
			clone.awayScore = this.awayScore ;
			clone.homeScore = this.homeScore ;
			// The boards and records are deep-copied, so changes to the clone do not reach this
			// game.
			clone.awayInningScore = this.awayInningScore.Clone();
			clone.homeInningScore = this.homeInningScore.Clone();
			clone.awayRecord = new BaseRecord( this.awayRecord ) ;
			clone.homeRecord = new BaseRecord( this.homeRecord ) ;

			return clone ;
		}

		public void Reset( int startInning, int gameMaxInning )
		{
			// Unlike SetInning, the start inning is not range-checked here.
			inning = startInning ;
			inningType = InningType.Top ;
			inningLimit = gameMaxInning ;
			awayScore = 0 ;
			homeScore = 0 ;
			awayInningScore = new ScoreBoard();
			homeInningScore = new ScoreBoard();

			awayRecord = new BaseRecord( 0, 0, 0 );
			homeRecord = new BaseRecord( 0, 0, 0 );
		}

		public void AddScore( int value )
		{
			if( inningType == InningType.Top )
			{
				awayScore += value ;
				awayInningScore.AddScore( inning, value );
			}
			else
			{
				homeScore += value ;
				homeInningScore.AddScore( inning, value );
			}
		}

		public void SetInning( int value )
		{
			// Values outside 1 to inningLimit are ignored without any signal.
			if( 0 < value && value <= inningLimit )
			{
				inning = value ;
			}
		}

		public void SetInningType( InningType value )
		{
			if( value != InningType.Max )
			{
				inningType = value ;
			}
		}

		public int GetInningScore( int inning, InningType type )
		{
			// Returns 0 for an out-of-range inning and for any type other than Top or Bottom.
			if( 0 < inning && inning <= inningLimit )
			{
				if( type == InningType.Top )
				{
					return awayInningScore.GetScore( inning );
				}
				else if( type == InningType.Bottom )
				{
					return homeInningScore.GetScore( inning );
				}
			}
			return 0 ;
		}

		public void ChangeInning()
		{
			// Top moves to Bottom of the same inning. Bottom moves to Top of the next inning, with
			// no check against inningLimit.
			if( inningType == InningType.Top )
			{
				inningType = InningType.Bottom ;
			}
			else
			{
				inningType = InningType.Top ;
				inning += 1 ;
			}
		}

		public bool IsGameEnd( int outCount )
		{
			// The check starts from inning 9, fixed, not from inningLimit.
			if( inning >= 9 )
			{
				if( inningType == InningType.Top )
				{
					// For example, in the top of the 9th with home 4, away 2 and 3 outs, the game
					// ends.
					if( ( awayScore < homeScore ) && ( outCount > 2 ) )
					{
						return true ;
					}
				}
				else
				{
					// Home takes the lead in the bottom half, so the game ends at once, whatever
					// the out count.
					if( awayScore < homeScore )
					{
						return true ;
					}
					else if( outCount > 2 )
					{
						if( awayScore != homeScore )
						{
							return true ;
						}
						// A tie after three outs ends the game only at or past the limit. For
						// example, bottom 9th at 3 to 3 ends when the limit is 9, but not when it
						// is 12.
						if( inning >= inningLimit )
						{
							return true ;
						}
					}
				}
			}

			return false ;
		}
	}
}
