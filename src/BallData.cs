using UnityEngine;

/// <summary>
/// One pitch's path preset: the spline start points between their slowest (SPMin) and fastest
/// (SPMax) shapes, the time window of the ball's travel, its speed range, and the share of the
/// flight shown on the throw and hit views.
/// </summary>
public class BallData
{
	public int uID;
	public string dataName;
	public int count;

	public Vector3[] SPMax;
	public Vector3[] SPMin;

	public float inTime;
	public float outTime;

	public float minSpeed;
	public float maxSpeed;

	public float throwViewThrowRatio;
	public float hitViewThrowRatio;
}
