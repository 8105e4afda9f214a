using UnityEngine;

/// <summary>
/// Plain data holder; the flag is false and all times are 0 until set.
/// </summary>
public class DefenseFencePlay
{
	public bool DirectCatch;		// fence play에 의해 catch 타이밍 보내지 않고 바로 잡으러가자..
	public float FirstStopTime;
	public float CatchStartTime;
	public float CatchReachTime;
	public float CatchTime;
}
