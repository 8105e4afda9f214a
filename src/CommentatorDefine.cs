/// <summary>
/// Declares three commentary enums. CommentarySoundType holds only Max, which is 0.
/// CommentatorCheckType starts at 0, so its Max of 31 equals the number of check kinds.
/// CommentatorSoundType starts at Openning = 1, so its Max of 37 is one more than its 36 sound
/// kinds.
/// </summary>
public enum CommentarySoundType
{
	Max,
}

public enum CommentatorCheckType
{
	Random = 0,
	RivalMatch,
	PreInningScored,
	OverTime,
	GameResult,
	OutCount,
	Runner,
	BatterAdmission,
	ThreeBA_OrMore,
	HomerunBefore,
	RunnerExist,
	FirstBall,
	BallCount,
	BallJudge,
	HoldBase,
	FoulDirection,
	BuntDirection,
	InFieldHitDirection,
	OutFieldHitDirection,
	DefenderCatch,
	Hit,
	Homerun,
	FoulCall,
	Error,
	HustlePlay,
	DefenderThrow,
	DefenderThrowResult,
	HoldJudge,
	Steal,
	StealSuccess,
	StealFail,
	Max,
}

public enum CommentatorSoundType
{
	Openning = 1,
	InningChange,
	Closing,
	BatterAdmission,
	BatterChange,
	PitcherChange,
	Pitching,
	Ball,
	Strike,
	SwingOut,
	BaseOnBalls,
	HitByPitch,
	WildPitch,
	Hold,
	FoulBall,
	Bunt,
	InField,
	OutField,
	BallCatchByDefender,
	Hit,
	Homerun,
	Error,
	Hustle,
	DefenderThrow,
	DefenderThrowResult,
	DoublePlay,
	SwingStrike,
	StrikeOut,
	Foul,
	FoulFlyOut,
	HoldJudge,
	Steal,
	StealSuccess,
	StealFail,
	GainPoint,
	LostPoint,
	Max,
}
