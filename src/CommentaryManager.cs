/*
 * Queues the commentary sounds chosen for a game situation and plays them one at a time.
 * PlayCommentary filters entries and replaces any pending queue, then starts the first clip.
 * Update, called repeatedly, plays the next clip once the previous one ends and resets priority
 * when the queue is empty.
 */
using System;
using System.Collections.Generic;
using Manage;

public partial class CommentaryManager {
	private int curSoundPriority;
	private int playerID;
	public int m_AtBat;
	public int m_Hits;
	public bool m_bHomerun;

	private Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	private List<string> m_SoundList = new List<string>();
	public CommentaryManager()
	{

	}
	
	public void Initialize()
	{	
	}

	public void PlayCommentary(CommentatorSoundType Situation, int playerID = 0)
	{
		if(gameMgr.isAIGame)
			return;

		CommentatorData data = CommentatorTBL.GetCommentatorData(Situation);
		if(data == null)
			return;

		// A lower priority than the current sound drops the request, while an equal one replaces
		// it.
		if(data.Priority < curSoundPriority)
			return;

		this.playerID = playerID;

		List<string> commentatorList = new List<string>();
		for(int i=0; i<data.CommentatorList.Length; ++i)
		{
			if(data.CommentatorList[i] == 0)
				continue;

			if(Config.isCYVERA)
			{
				if(data.CommentatorList[i] == 500001 || data.CommentatorList[i] == 500002)
				{
					if(Match.Instance.dataMgr.setInfo.stadiumID == 210002)
						continue;
				}
			}

			// A null result means the entry's condition failed, so it is skipped.
			string soundName = CommentatorConditionCheck(data.CommentatorList[i]);
			if(soundName==null)
				continue;

			commentatorList.Add(soundName);
		}

		if(commentatorList.Count == 0)
			return;

		// The current queue is cleared only after at least one sound passed, so a request that
		// yields nothing leaves playback untouched.
		StopSound();

		curSoundPriority = data.Priority;

		for(int i=0; i<commentatorList.Count; ++i)
		{
			m_SoundList.Add(commentatorList[i]);
		}
		
		PlaySound();
	}

	public void StopSound()
	{
		try
		{
			m_SoundList.Clear();
			curSoundPriority = 0;
		}
		catch(Exception)
		{
		}
	}

	private void PlaySound()
	{
		if(m_SoundList.Count == 0)
			return;

		try
		{
			gameMgr.gameSound.PlayCommentary(m_SoundList[0]);
			m_SoundList.RemoveAt(0);
		}
		catch(Exception)
		{
		}
	}

	public void Update()
	{
		// Once idle with an empty queue, each call resets curSoundPriority to 0, so any priority
		// is accepted next.
		if(gameMgr.gameSound.isPlayingCommentary == false)
		{
			if(m_SoundList.Count > 0)
				PlaySound();
			else
				StopSound();
		}
	}

}
