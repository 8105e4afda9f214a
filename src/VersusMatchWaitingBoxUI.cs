using System;
using UnityEngine;

/// <summary>
/// The box shown while a versus opponent is searched: it counts the wait, asks for the match
/// when it opens and hands a cancel to onCancelEvent.
/// </summary>
public class VersusMatchWaitingBoxUI : UIBase
{
	[SerializeField] UILabel	label_WaitTime;

	static VersusMatchWaitingBoxUI s_box;

	public Action	onCancelEvent;
	float			waitTime;

	/// <summary>
	/// Opens the box and calls onJoin to ask for the match.
	/// </summary>
	public static VersusMatchWaitingBoxUI Open(Action onJoin)
	{
		if (s_box == null)
		{
			s_box = MakeUI<VersusMatchWaitingBoxUI>(UIManager.uiMainMgr != null ? UIManager.uiMainMgr.gameObject : null, new UIResc("UI/Versus/VersusMatchWaitingBox"), true);
			if (s_box == null)
				return null;
			s_box.Init();
		}

		s_box.onCancelEvent = null;
		s_box.waitTime = 0f;
		s_box.SetActive(true);
		s_box.RefreshTime();

		if (onJoin != null)
			onJoin();
		return s_box;
	}

	/// <summary>
	/// Closes the box once the match is found or the search failed.
	/// </summary>
	public static void Close()
	{
		if (s_box != null)
			s_box.SetActive(false);
	}

	void Update()
	{
		waitTime += Time.deltaTime;
		RefreshTime();
	}

	void RefreshTime()
	{
		int seconds = (int)waitTime;
		UIUtil.SetLabel(label_WaitTime, string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60));
	}

	public override bool Shuts()
	{
		OnClickCancel();
		return true;
	}

	public void OnClickCancel()
	{
		SetActive(false);
		if (onCancelEvent != null)
			onCancelEvent();
	}
}
