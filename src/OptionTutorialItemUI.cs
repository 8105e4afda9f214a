/*
 * One row of the tutorial list: it shows a tutorial's title, reward item and completion state, and
 * reports its type upward when played.
 */
using Unit;
using UnityEngine;

public class OptionTutorialItemUI : UIDragScrollView
{
	[SerializeField]
	private StringUIs stringUIs;

	[SerializeField]
	private UILabel label_title;

	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private UIButton btn_Play;

	[SerializeField]
	private UISprite sprite_success;

	[SerializeField]
	private ItemUnitUX uxItemSlot;

	public System.Action<TutorialInfoTBL.TYPE> ontutorial;

	private Tutorial info;

	private void Awake()
	{
		uxItemSlot.Init(new UIResc(AppResc.uiItemUnit128P), null);
	}

	public void Apply(Tutorial _info)
	{
		StringUIs.SetLabel(stringUIs, 0, 992002);
		info = _info;
		uxItemSlot.Apply(new ItemUnit(_info.data.RewardItem, _info.data.RewardItemValue));
		uxItemSlot.SetStringColor(CustomColor.Color_12);
		// When complete, the success sprite and description show and the reward name hides; when
		// not, the reverse.
		sprite_success.gameObject.SetActive(_info.bComplete);
		UIUtil.SetLabel(label_title, info.data.Title);
		uxItemSlot.ActiveName(!_info.bComplete);
		label_Desc.gameObject.SetActive(_info.bComplete);
		UIUtil.SetLabel(label_Desc, 992004);
	}

	public void OnTutorialPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Apply must have run first so that info is set.
		ontutorial(info.data.type);
	}
}
