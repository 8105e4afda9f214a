using UnityEngine;

namespace Match
{
	/// <summary>
	/// Steals ordered for the next pitch and the delay before each runner goes.
	/// </summary>
	public class StealInfo
	{
		public bool steal1Bto2B;
		public bool steal2Bto3B;
		public bool steal3BtoHome;
		public float stealDelayTime1Bto2B;
		public float stealDelayTime2Bto3B;
		public float stealDelayTime3BtoHome;

		public void Reset()
		{
			steal1Bto2B = steal2Bto3B = steal3BtoHome = false;
			stealDelayTime1Bto2B = stealDelayTime2Bto3B = stealDelayTime3BtoHome = 0f;
		}
	}

	/// <summary>
	/// The state of the match in play: score and inning (kept in gameScore), the count, and the
	/// result of the current pitch and batted ball.
	/// </summary>
	public class GameInfo
	{
		/// <summary> Values the interface may attach a display delegate to. </summary>
		public enum Param
		{
			Console,
		}

		public GameScore gameScore { get; private set; }
		public GameRule gameRule { get; set; }
		public MatchStatus matchStatus { get; set; }
		public PlayPart playStyle { get; set; }
		public int passInning { get; set; }
		public int simulaionSpeed { get; set; }
		public bool mainClient { get; set; }
		public bool isMyPause { get; set; }
		public bool isOtherPause { get; set; }
		public bool isGameStop { get { return isMyPause || isOtherPause; } }

		// count
		public int strikeCount { get; private set; }
		public int ballCount { get; private set; }
		public int outCount { get; private set; }
		public int holdCount { get; set; }
		public BaseType holdBase { get; set; }

		// inning and score
		public int inning { get { return gameScore.inning; } }
		public InningType inningType { get { return gameScore.inningType; } }
		public int inningLimit { get { return gameScore.inningLimit; } }
		public int inningScore { get { return gameScore.inningScore; } }
		public int awayScore { get { return gameScore.awayScore; } set { gameScore.awayScore = value; } }
		public int homeScore { get { return gameScore.homeScore; } set { gameScore.homeScore = value; } }

		// pitch
		public int pitchID { get; set; }
		public PitchRelease pitchRelease { get; set; }
		public float releaseRate { get; set; }
		public float ballSpeed { get; set; }
		public int ballMovement { get; set; }
		public Vector2 pitchPos { get; set; }
		public Vector3 pitchIndicatorPos { get; set; }
		public float pitchAndStealTime { get; set; }
		public StealInfo stealInfo { get; private set; }
		public bool isSteal { get; set; }

		// swing and batted ball
		public bool aiSwing { get; set; }
		public bool aiBunt { get; set; }
		public bool isBuntReady { get; set; }
		public BuntType buntType { get; set; }
		public bool isSwing { get; set; }
		public SwingType swingType { get; set; }
		public SwingTiming swingTiming { get; set; }
		public bool isContactMiss { get; set; }
		public Vector3 hitIndicatorPos { get; set; }
		public float hitRatio { get; set; }
		public bool isHit { get; set; }
		public bool isHitByPitch { get; set; }
		public bool isFoul { get; set; }
		public Vector3 hitPos { get; set; }
		public float LHValue { get; set; }
		public float LRValue { get; set; }
		public float hitForce { get; set; }
		public bool hitSlice { get; set; }
		public float sliceAngle { get; set; }
		public float slicePoint { get; set; }
		public float impactDistance { get; set; }
		public bool isAttackThrowEnd { get; set; }
		public float errorLRDegeree { get; set; }
		public int errorLHDegeree { get; set; }
		public int errorPower { get; set; }

		// result
		public HitResult hitResult { get; set; }
		public TurnResult turnResult { get; set; }
		public IngameDirectionType nextDirectionType { get; set; }
		public float changePlayerTime { get; set; }
		public float hrModeStartTime { get; set; }

		public GameInfo()
		{
			gameScore = new GameScore();
			stealInfo = new StealInfo();
			holdBase = BaseType.Max;
			matchStatus = MatchStatus.Max;
			nextDirectionType = IngameDirectionType.Max;
		}

		/// <summary> Starts a match from startInning, to be played over inningLimit innings. </summary>
		public void Reset(int startInning, int inningLimit)
		{
			gameScore.Reset(startInning, inningLimit);
			strikeCount = ballCount = outCount = 0;
			ResetResult();
		}

		/// <summary> Clears what the last pitch left: the swing, the batted ball and its result. </summary>
		public void ResetResult()
		{
			aiSwing = aiBunt = false;
			isSwing = isHit = isHitByPitch = isFoul = isContactMiss = false;
			isAttackThrowEnd = false;
			hitSlice = false;
			sliceAngle = slicePoint = 0f;
			hitForce = LHValue = LRValue = impactDistance = 0f;
			swingType = SwingType.None;
			hitResult = HitResult.None;
			turnResult = TurnResult.Max;
			holdBase = BaseType.Max;
			isSteal = false;
			stealInfo.Reset();
		}

		public void SetInning(int value) { gameScore.SetInning(value); }

		/// <summary> Three outs: the other team bats, with a clean count. </summary>
		public void ChangeInning()
		{
			gameScore.ChangeInning();
			strikeCount = ballCount = outCount = 0;
		}

		/// <summary> Runs go to the batting side: away in the top half, home in the bottom. </summary>
		public void AddScore(int value) { gameScore.AddScore(value); }

		public bool IsGameEnd() { return gameScore.IsGameEnd(outCount); }

		/// <summary> A swing type that put the bat on the ball (a miss or a bunt miss is not a hit). </summary>
		public bool IsHit(SwingType type)
		{
			switch (type)
			{
				case SwingType.None:
				case SwingType.UnUsed_1:
				case SwingType.OutRight:
				case SwingType.OutLeft:
				case SwingType.BuntOut:
				case SwingType.BuntSwing:
					return false;
			}
			return true;
		}

		public bool CheckAvailableHold() { return holdCount > 0; }

		public void SetStrikeCount(int value) { strikeCount = value; }
		public void SetBallCount(int value) { ballCount = value; }
		public void SetOutCount(int value) { outCount = value; }
		public void IncStrikeCount() { ++strikeCount; }
		public void IncBallCount() { ++ballCount; }
		public void IncOutCount() { ++outCount; }
		public void DecStrikeCount() { if (strikeCount > 0) --strikeCount; }
		public void DecBallCount() { if (ballCount > 0) --ballCount; }
		public void DecOutCount() { if (outCount > 0) --outCount; }
	}
}
