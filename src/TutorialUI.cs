using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kinds of the tutorial's message items, by their item index in the in-game tutorial.
/// </summary>
public static class TutorialBase
{
	public enum TutorialItemType
	{
		Message0 = 0,
		/// <summary> The message shown after the pitch selection step (item 1). </summary>
		Message1 = 2,
	}
}

/// <summary>
/// String ids of the tutorial's messages.
/// </summary>
public static class StrTableBase
{
	public enum TxtID
	{
		ST_Menual_Message_Tutorial_5 = 992007,
	}
}

/// <summary>
/// The overlay of the running tutorial (TutorialManager.CurrentTutorial): one item per step of
/// TutorialStepTBL, shown one at a time. Tapping a plain step shows the next; an action step runs
/// the tutorial's TutorialAction. After the last step the server records the tutorial as complete,
/// and its answer (OnReceiveComplete) ends it.
/// </summary>
public class TutorialUI : UIBase
{
	[SerializeField] GameObjectPool pool;

	public List<TutorialItemUI> ItemList = new List<TutorialItemUI>();

	List<TutorialStepData> steps = new List<TutorialStepData>();
	TutorialAction action;
	TutorialInfoTBL.TYPE type = TutorialInfoTBL.TYPE.NONE;

	/// <summary> True while the current step is hidden for the player's play. </summary>
	public bool isHidden { get; private set; }

	/// <summary>
	/// Opens the running tutorial on actionObject (the scene part its actions drive). bNext: the
	/// step saved in TutorialManager.CurrentTutorialSubIndex was already played (it changed the
	/// scene), so the tutorial goes on with the one after it.
	/// </summary>
	public static TutorialUI Open(object actionObject, bool bNext)
	{
		TutorialUI ui = MainUI.ActiveUI<TutorialUI>(UI.TutorialUI, new UIResc("UI/Tutorial/TutorialUI"));
		if (ui == null)
			return null;

		ui.Apply(Singleton<TutorialManager>.Inst.CurrentTutorial, actionObject,
			Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex + (bNext ? 1 : 0));
		return ui;
	}

	void Apply(TutorialInfoTBL.TYPE _type, object actionObject, int index)
	{
		type = _type;
		steps = TutorialStepTBL.GetData(type) ?? new List<TutorialStepData>();

		pool.Remove(gameObject);
		ItemList.Clear();
		for (int i = 0; i < steps.Count; i++)
		{
			TutorialItemUI item = pool.AddChild(gameObject).GetComponent<TutorialItemUI>();
			item.Apply(steps[i], this);
			item.onNext = OnNext;
			item.onAction = OnAction;
			ItemList.Add(item);
		}

		action = CreateAction(type);
		if (action != null)
		{
			action.ActionObject = actionObject;
			action.SetQueue(steps, index);
		}

		Show(index);
	}

	TutorialAction CreateAction(TutorialInfoTBL.TYPE _type)
	{
		switch (_type)
		{
		case TutorialInfoTBL.TYPE.InGame:	return new TutorialAction_InGame(_type, this);
		case TutorialInfoTBL.TYPE.Roaster:	return new TutorialAction_Roaster(_type, this);
		}
		return null;
	}

	void Update()
	{
		if (action != null)
			action.Update();
	}

	/// <summary> Shows step index alone; past the last step the tutorial is complete. </summary>
	void Show(int index)
	{
		Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index;
		isHidden = false;
		if (action != null)
			action.OnShown();
		for (int i = 0; i < ItemList.Count; i++)
			ItemList[i].gameObject.SetActive(i == index);

		if (index >= ItemList.Count)
			DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE((int)type);
	}

	/// <summary> Step index is the current one, hidden (no step shows) while the player plays; ShowNext shows the one after it. </summary>
	public void Hide(int index)
	{
		Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index;
		isHidden = true;
		for (int i = 0; i < ItemList.Count; i++)
			ItemList[i].gameObject.SetActive(false);
	}

	/// <summary> The action's own play is done: its waiting step goes on, once. </summary>
	public void OnNextPlay()
	{
		if (action == null || action.isWaiting)
			ShowNext();
	}

	public void ShowNext()
	{
		Show(Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex + 1);
	}

	void OnNext(int number)
	{
		if (action != null && action.isPause)
			return;
		ShowNext();
	}

	void OnAction(int number)
	{
		if (action == null)
		{
			ShowNext();
			return;
		}
		if (action.isPause)
			return;
		action.Play(Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex);
	}

	/// <summary> The server's answer to the completion: the tutorial ends and the overlay closes. </summary>
	public void OnReceiveComplete()
	{
		TutorialInfoTBL.TYPE done = type;
		type = TutorialInfoTBL.TYPE.NONE;
		action = null;
		MainUI.InactiveUI<TutorialUI>(UI.TutorialUI);
		if (done != TutorialInfoTBL.TYPE.NONE)
			Singleton<TutorialManager>.Inst.End(done, true);
	}
}
