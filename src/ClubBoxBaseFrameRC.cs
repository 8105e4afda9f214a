/*
 * Popup frame that finds its title label, its one-button and two-button groups, their OK labels
 * and a cancel button with its label by child name. It then copies the nearest parent panel's
 * depth onto its own panel. Load must be called before these fields are used, because they stay
 * null until then. The OK, cancel and close handlers each run one optional delegate, and button
 * sounds are played by separate methods.
 */
using UnityEngine;

public class ClubBoxBaseFrameRC : MonoBehaviour {
	#region HideInInspector
	[HideInInspector] public EventDelegate onClose = null;
	[HideInInspector] public EventDelegate onOk = null;
	[HideInInspector] public EventDelegate onCancel = null;

	[HideInInspector] public UILabel label_Title = null;

	[HideInInspector] public GameObject go_OneBtnGroup = null;
	[HideInInspector] public GameObject go_TwoBtnGroup = null;

	[HideInInspector] public UIButton button_OK_1 = null;
	[HideInInspector] public UILabel label_OKName_1 = null;

	[HideInInspector] public UIButton button_OK_2 = null;
	[HideInInspector] public UILabel label_OKName_2 = null;

	[HideInInspector] public UIButton button_Cancel = null;
	[HideInInspector] public UILabel label_CancelName = null;
	#endregion


	public void Load() {
		label_Title = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Lable_Title");

		go_OneBtnGroup = GameObjectUtil.FindChildByName(gameObject, "OneBtnGroup");
		// When a group or button was not found, a null parent transform is passed instead of
		// dereferencing the missing object.
		button_OK_1 = GameObjectUtil.FindChildComponentByName<UIButton>(go_OneBtnGroup != null ? go_OneBtnGroup.transform : null, "button_OK1");
		// Both OK buttons have a child named OKName, so each label is searched only under its own
		// button.
		label_OKName_1 = GameObjectUtil.FindChildComponentByName<UILabel>(button_OK_1 != null ? button_OK_1.transform : null, "OKName");

		go_TwoBtnGroup = GameObjectUtil.FindChildByName(gameObject, "TwoBtnGroup");
		button_OK_2 = GameObjectUtil.FindChildComponentByName<UIButton>(go_TwoBtnGroup != null ? go_TwoBtnGroup.transform : null, "button_OK2");
		label_OKName_2 = GameObjectUtil.FindChildComponentByName<UILabel>(button_OK_2 != null ? button_OK_2.transform : null, "OKName");
		
		button_Cancel = GameObjectUtil.FindChildComponentByName<UIButton>(transform, "button_Cancel");
		label_CancelName = GameObjectUtil.FindChildComponentByName<UILabel>(button_Cancel != null ? button_Cancel.transform : null, "CancelName");

		SetDepth();
	}

	private void SetDepth()
	{
		// The search starts at the parent so this object's own panel is skipped, and depth is
		// copied only when both panels exist.
		UIPanel refPanel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);

		if (null != refPanel)
		{
			UIPanel myUIPanel = gameObject.GetComponent<UIPanel>();
			if (null != myUIPanel)
			{
				myUIPanel.depth = refPanel.depth;
			}
		}
	}

	public void OnOK() {
		if ( onOk != null ) {
			onOk.Execute();
		}
	}

	public void OnCancel() {
		if ( onCancel != null ) {
			onCancel.Execute();
		}
	}
	
	public void OnClose() {
		if ( onClose != null ) {
			onClose.Execute();
		}
	}

	public void OnOkSound() {
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	public void OnCancelSound() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}
}
