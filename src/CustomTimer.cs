using UnityEngine;

/// <summary>
/// A stopwatch the caller drives: turning Active on (from off) starts Time again at 0; while
/// Active, AddDeltaTime adds the frame's time to Time. Time may also be set or changed directly.
/// </summary>
public class CustomTimer
{
	bool active;
	public bool Active { get { return active; } set { if (value && !active) Time = 0f; active = value; } }
	public float Time { get; set; }

	public void AddDeltaTime()
	{
		if (Active)
			Time += UnityEngine.Time.deltaTime;
	}
}
