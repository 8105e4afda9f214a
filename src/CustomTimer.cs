using UnityEngine;

/// <summary>
/// A stopwatch the caller drives: while Active, AddDeltaTime adds the frame's time to Time.
/// Time may also be set or changed directly.
/// </summary>
public class CustomTimer
{
	public bool Active { get; set; }
	public float Time { get; set; }

	public void AddDeltaTime()
	{
		if (Active)
			Time += UnityEngine.Time.deltaTime;
	}
}
