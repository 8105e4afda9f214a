using System.Collections.Generic;

/// <summary>
/// Mission-cleared messages waiting for the ticker, oldest first.
/// </summary>
public class MissionNoticeManager : Singleton<MissionNoticeManager>
{
	Queue<string> notices = new Queue<string>();

	public void Add(string notice)
	{
		notices.Enqueue(notice);
	}

	/// <summary>
	/// The next message, or null when none waits.
	/// </summary>
	public string Get()
	{
		return (0 < notices.Count) ? notices.Dequeue() : null;
	}

	public void Update()
	{
	}
}
