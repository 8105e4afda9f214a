using System.Collections.Generic;

/// <summary>
/// Club news lines waiting for the ticker, oldest first.
/// </summary>
public class ClubNoticeManager : Singleton<ClubNoticeManager>
{
	Queue<string> notices = new Queue<string>();

	public void Add(string notice)
	{
		notices.Enqueue(notice);
	}

	public void Update()
	{
	}
}
