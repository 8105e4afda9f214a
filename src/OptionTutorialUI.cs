/*
 * Panel that lists every tutorial held by the tutorial manager, together with overall progress and
 * the final completion reward. Apply rebuilds the grid from pooled rows and wires each row's
 * callback to OnTutorial. OnTutorial passes the type on to ontutorial, which the owning sub-scene
 * sets. Apply then refreshes the progress gauge and the strings.
 */
using Unit;
using UnityEngine;

public class OptionTutorialUI : UIBase
{
	[SerializeField]
	private StringUIs stringUIs;

	[SerializeField]
	private UISlider slider;

	[SerializeField]
	private UILabel label_complete;

	[SerializeField]
	private UIScrollView Scroll;

	[SerializeField]
	private UIGrid Grid;

	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private ItemUnitUX uxItemSlot;

	public System.Action<TutorialInfoTBL.TYPE> ontutorial;

	public override void Init()
	{
		uxItemSlot.Init(new UIResc(AppResc.uiItemUnit36RS), null);
	}

	public void Apply()
	{
		// Returns the previous rows to the pool so that repeated Apply calls do not stack
		// duplicate rows.
		pool.Remove(Grid.gameObject);
		foreach (System.Collections.Generic.KeyValuePair<TutorialInfoTBL.TYPE, Tutorial> item in Singleton<TutorialManager>.Inst.Get())
		{
			GameObject gameObject = pool.AddChild(Grid.gameObject);
			gameObject.GetComponent<OptionTutorialItemUI>().Apply(item.Value);
			gameObject.GetComponent<OptionTutorialItemUI>().ontutorial = OnTutorial;
		}
		Scroll.ResetPosition();
		Grid.Reposition();
		SetRewardInfo();
		SetString();
	}

	private void SetRewardInfo()
	{
		System.Collections.Generic.List<TutorialCompleteData> data = TutorialCompleteRewardTBL.GetData();
		// Shows the reward of the last entry in the complete-reward table.
		uxItemSlot.Apply(new ItemUnit(data[data.Count - 1].RewardItem, data[data.Count - 1].RewardItemValue));
		uxItemSlot.ActiveName(!Singleton<TutorialManager>.Inst.IsComplete());
		// Fill is completed over total; for example, 3 of 4 gives 0.75 and the label 3/4.
		slider.value = (float)Singleton<TutorialManager>.Inst.CompleteCount / (float)Singleton<TutorialManager>.Inst.MaxCount;
		UIUtil.SetLabel(label_complete, Singleton<TutorialManager>.Inst.CompleteCount + "/" + Singleton<TutorialManager>.Inst.MaxCount);
		// The description shows only once the manager reports every tutorial complete.
		label_Desc.gameObject.SetActive(Singleton<TutorialManager>.Inst.IsComplete());
	}

	private void SetString()
	{
		StringUIs.SetLabel(stringUIs, 0, 992001);
		UIUtil.SetLabel(label_Desc, 992004);
	}

	private void OnTutorial(TutorialInfoTBL.TYPE type)
	{
		ontutorial(type);
	}
}
