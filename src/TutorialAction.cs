using System.Collections.Generic;

/// <summary>
/// The scripted actions of one tutorial. TutorialUI shows the steps of TutorialStepTBL one at a
/// time; a step whose action is not 0 is handed to Play with its item index. Each such step queues
/// the next action number (0, 1, 2 ... in step order), which the derived class reads as its own
/// Type. ActionObject is what the opening scene passed to TutorialUI.Open.
/// </summary>
public abstract class TutorialAction
{
	public TutorialInfoTBL.TYPE type { get; private set; }
	public object ActionObject;
	/// <summary> True while the step waits on the player's own play; the shown step takes no tap. </summary>
	public bool isPause { get; private set; }
	/// <summary> True while the step waits on the player's play: shown and paused, or hidden while the play runs. </summary>
	public bool isWaiting { get { return isPause || parent.isHidden; } }
	/// <summary> The action played last (the derived class's Type); -1 before the first. </summary>
	public int playingType { get { return currentType; } }

	protected TutorialUI parent;
	protected Queue<int> queue = new Queue<int>();
	protected int currentIndex;
	protected int currentType = -1;

	public TutorialAction(TutorialInfoTBL.TYPE type, TutorialUI parent)
	{
		this.type = type;
		this.parent = parent;
	}

	/// <summary> Queues the action numbers of the action steps from item startIndex on. </summary>
	public void SetQueue(List<TutorialStepData> steps, int startIndex)
	{
		queue.Clear();
		int number = 0;
		for (int i = 0; i < steps.Count; i++)
		{
			if (steps[i].action == 0)
				continue;

			if (i >= startIndex)
				queue.Enqueue(number);
			number++;
		}
	}

	/// <summary> A newly shown step takes taps again. </summary>
	public void OnShown()
	{
		isPause = false;
	}

	public abstract void Play(int index);
	public abstract void Update();

	/// <summary> The step is done: the next step is shown. </summary>
	protected void Stop()
	{
		isPause = false;
		parent.ShowNext();
	}

	/// <summary> The step stays shown and waits until Resume. </summary>
	protected void Pause()
	{
		isPause = true;
	}

	/// <summary> The wait is over: the next step is shown. </summary>
	protected void Resume()
	{
		isPause = false;
		parent.ShowNext();
	}

	/// <summary> The player's play has done every step before index; Resume then shows index. </summary>
	protected void CompleteAction(int index)
	{
		Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index - 1;
	}
}
