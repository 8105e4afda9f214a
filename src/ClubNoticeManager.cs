using System.Collections.Generic;

/// <summary>
/// Club news lines waiting for the ticker, oldest first; each frame hands one on to the ticker
/// (BroadCastManager) as players' news.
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
		if (notices.Count > 0)
			Singleton<BroadCastManager>.Inst.AddBroadCast(notices.Dequeue(), false);
	}
}
