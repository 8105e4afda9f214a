using System.Collections.Generic;

/// <summary>
/// Game notices shown in the ticker; AppData ticks it every frame.
/// </summary>
public class BroadCastManager : Singleton<BroadCastManager>
{
	public ExpireTimer m_RefreshTimer = new ExpireTimer();

	// Messages waiting for the ticker, oldest first.
	LinkedList<string> broadCasts = new LinkedList<string>();
	// The notice board's notices, repeated every repeatTerm seconds until they end.
	List<GameNoticeData> gameNotices = new List<GameNoticeData>();

	/// <summary>
	/// Queues a message; an operator's notice (isNotice) goes ahead of players' news.
	/// </summary>
	public void AddBroadCast(string notice, bool isNotice = true)
	{
		if (string.IsNullOrEmpty(notice))
			return;

		if (isNotice)
			broadCasts.AddFirst(notice);
		else
			broadCasts.AddLast(notice);
	}

	/// <summary>
	/// The next message, or null when none waits.
	/// </summary>
	public string GetBroadCast()
	{
		if (broadCasts.Count == 0)
			return null;

		string notice = broadCasts.First.Value;
		broadCasts.RemoveFirst();
		return notice;
	}

	public void ClearGameNotice()
	{
		gameNotices.Clear();
	}

	public void AddGameNotice(GameNoticeData notice)
	{
		if (notice == null)
			return;

		if (notice.nextTermTimer == null)
			notice.nextTermTimer = new ExpireTimer();
		notice.isRegisted = true;
		gameNotices.Add(notice);
	}

	/// <summary>
	/// Each notice still running is queued again once its repeat term has passed; ended ones go.
	/// </summary>
	public void Update()
	{
		for (int i = gameNotices.Count - 1; 0 <= i; --i)
		{
			GameNoticeData data = gameNotices[i];
			if (data.remainTimer == null || data.remainTimer.isExpire)
			{
				data.isRegisted = false;
				gameNotices.RemoveAt(i);
				continue;
			}

			if (!data.nextTermTimer.isExpire)
				continue;

			for (int j = 0; j < data.notice.Count; ++j)
				AddBroadCast(data.notice[j], false);
			data.nextTermTimer.Active(data.repeatTerm);
		}
	}
}
