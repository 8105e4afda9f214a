/*
 * Overlay that shows auto-play progress as a current/maximum count and offers a break action. The
 * static Active, Refresh and Break methods open, update and close the single AutoPlayUI instance.
 * A block object is shown outside the gameplay scene and hidden inside it.
 */
using UnityEngine;
using Manage;

public class SeasonAutoPlayUI : UIBase 
{
	[SerializeField]
	UILabel label_PlayCount;

	[SerializeField]
	GameObject block_object;

	int curPlayCount;
	int maxPlayCount;

	dgOnUIEvent onBreakEvent;

	public override void Init ()
	{
		base.Init ();
	}
	
	public override void Clear ()
	{
		base.Clear ();
	}

	/// <summary>
	/// Closing the overlay is treated as a break request, so the stored callback runs before the
	/// overlay closes.
	/// </summary>
	public override bool Shuts ()
	{
		OnBreak ();
		return true;
	}

	public void OnBreak()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);

		// The callback is cleared after its first call, so repeated presses or a later close do
		// not fire it again.
		if(onBreakEvent != null)
			onBreakEvent();
		onBreakEvent = null;
	}

	void Update()
	{
		if(block_object != null)
		{
			// activeSelf is checked first, so SetActive is only called when the state actually
			// changes.
			if(AppScene.sceneType == SceneType.GamePlayScene)
			{
				if(block_object.activeSelf == true)
					block_object.SetActive(false);
			}
			else
			{
				if(block_object.activeSelf == false)
					block_object.SetActive(true);
			}
		}
	}

	public void ApplyInfo(int curPlayCount, int maxPlayCount, dgOnUIEvent onBreakEvent)
	{
		this.curPlayCount = curPlayCount;
		this.maxPlayCount = maxPlayCount;
		this.onBreakEvent = onBreakEvent;

		SetLabelPlayCount ();
	}

	/// <summary>
	/// This overload keeps the previously stored break callback and updates only the counts.
	/// </summary>
	public void ApplyInfo(int curPlayCount, int maxPlayCount)
	{
		this.curPlayCount = curPlayCount;
		this.maxPlayCount = maxPlayCount;

		SetLabelPlayCount ();
	}

	void SetLabelPlayCount()
	{
		UIUtil.SetLabel (label_PlayCount, Utility.GetStringFormat(911175, curPlayCount, maxPlayCount));
	}

	public static bool Active(int curPlayCount, int maxPlayCount, dgOnUIEvent onBreakEvent)
	{
		// Opens or creates the overlay from its resource path and stores the new break callback,
		// returning false when no instance is obtained.
		var ui = MainUI.ActiveUI<SeasonAutoPlayUI>(UI.AutoPlayUI, new UIResc("Season/UI/AutoPlayUI"), true, true);
		if(ui != null)
		{
			ui.ApplyInfo(curPlayCount, maxPlayCount, onBreakEvent);
			return true;
		}
		
		return false;
	}

	public static bool Refresh(int curPlayCount, int maxPlayCount)
	{
		var ui = MainUI.GetUI<SeasonAutoPlayUI>(UI.AutoPlayUI);
		// Only an existing, active overlay is updated; otherwise nothing is shown and false is
		// returned.
		if(ui != null && ui.isActive)
		{
			ui.ApplyInfo(curPlayCount, maxPlayCount);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Deactivates the overlay without invoking the break callback.
	/// </summary>
	public static void Break()
	{
		MainUI.InactiveUI<SeasonAutoPlayUI>(UI.AutoPlayUI);
	}
}
