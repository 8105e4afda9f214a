using UnityEngine;

namespace Match
{
	/// <summary>
	/// A pitch forced on the game (tutorial, scripted play): its type, release and arrival point.
	/// </summary>
	public class PitchForce : IForce
	{
		public bool isForcePitch;
		public bool isForceRelease;
		public bool isHitByPitch;
		public PitchType pitchType;
		public PitchRelease pitchRelease;
		public Vector3 pitchPosition;

		public void Reset()
		{
			isForcePitch = false;
			isForceRelease = false;
			isHitByPitch = false;
			pitchType = PitchType.Pitch1;
			pitchRelease = PitchRelease.Normal;
			pitchPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// A hit forced on the game: its power and the two angles (LH up and down, LR left and right),
	/// or a miss; a bunt takes the hit position.
	/// </summary>
	public class HitForce : IForce
	{
		public bool isForceHit;
		public bool isHitMiss;
		public float hitForce;
		public float LHValue;
		public float LRValue;
		public Vector3 hitPosition;

		public void Reset()
		{
			isForceHit = false;
			isHitMiss = false;
			hitForce = 0f;
			LHValue = 0f;
			LRValue = 0f;
			hitPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Forced running: how long a stealing runner waits before he starts.
	/// </summary>
	public class RunForce : IForce
	{
		public float StealDelayTime;

		public void Reset()
		{
			StealDelayTime = 0f;
		}
	}

	/// <summary>
	/// Plays forced on the match instead of those the players' stats would give: Start clears the
	/// last forcing and turns it on, Stop turns it off.
	/// </summary>
	public class GameForce
	{
		public bool isActive { get; private set; }
		public PitchForce pitchForce { get; private set; }
		public HitForce hitForce { get; private set; }
		public RunForce runForce { get; private set; }

		public GameForce()
		{
			pitchForce = new PitchForce();
			hitForce = new HitForce();
			runForce = new RunForce();
		}

		public void Start()
		{
			pitchForce.Reset();
			hitForce.Reset();
			runForce.Reset();
			isActive = true;
		}

		public void Stop()
		{
			isActive = false;
		}
	}
}
