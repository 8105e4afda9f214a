/*
 * Builds a dialog frame at runtime from a resource prefab, places it under this object, and sets
 * its title, button labels and visible button group. Awake calls Load, which creates the frame
 * only while none exists, hands it the three inspector-set callbacks, then applies the serialized
 * title ID and mode. The public setters do nothing until the frame exists, and they skip any label
 * or group reference that is null.
 */
using System;
using Manage;
using UnityEngine;

public class ClubBigBoxBaseFrameUI : MonoBehaviour
{
	private void Awake()
	{
		this.Load();
	}

	private void Load()
	{
		// Makes Load idempotent, so a second call keeps the existing frame instead of creating
		// another.
		if (null == this.boxRC)
		{
			GameObject gameObject = Resources.Load("clubBigBoxBaseFrame") as GameObject;
			this.boxRC = UnityEngine.Object.Instantiate<GameObject>(gameObject).GetComponent<ClubBoxBaseFrameRC>();
			GameObjectUtil.AttachObject(base.gameObject, this.boxRC.gameObject);
			this.boxRC.Load();
			// The callbacks are copied at load time, so reassigning these fields afterwards does
			// not change the frame.
			this.boxRC.onClose = this.onClose;
			this.boxRC.onOk = this.onOk;
			this.boxRC.onCancel = this.onCancel;
			// Title and mode are applied from serialized values once the frame exists; boxMode
			// defaults to TwoButton.
			this.SetTitle(this.titleStringID);
			this.ChangeMode(this.boxMode);
		}
	}

	/// <summary>
	/// OneButton and TwoButton each show one group and hide the other. NotButton hides both.
	/// </summary>
	public void ChangeMode(ClubBigBoxBaseFrameUI.Mode mode)
	{
		if (null == this.boxRC)
		{
			return;
		}
		if (mode == ClubBigBoxBaseFrameUI.Mode.TwoButton)
		{
			if (null != this.boxRC.go_OneBtnGroup)
			{
				this.boxRC.go_OneBtnGroup.SetActive(false);
			}
			if (null != this.boxRC.go_TwoBtnGroup)
			{
				this.boxRC.go_TwoBtnGroup.SetActive(true);
			}
		}
		else if (mode == ClubBigBoxBaseFrameUI.Mode.NotButton)
		{
			if (null != this.boxRC.go_OneBtnGroup)
			{
				this.boxRC.go_OneBtnGroup.SetActive(false);
			}
			if (null != this.boxRC.go_TwoBtnGroup)
			{
				this.boxRC.go_TwoBtnGroup.SetActive(false);
			}
		}
		else if (mode == ClubBigBoxBaseFrameUI.Mode.OneButton)
		{
			if (null != this.boxRC.go_OneBtnGroup)
			{
				this.boxRC.go_OneBtnGroup.SetActive(true);
			}
			if (null != this.boxRC.go_TwoBtnGroup)
			{
				this.boxRC.go_TwoBtnGroup.SetActive(false);
			}
		}
	}

	public void SetTitle(int titleNo)
	{
		this.SetTitle(Utility.GetString(titleNo));
	}

	public void SetTitle(string title)
	{
		if (null != this.boxRC)
		{
			if (null != this.boxRC.label_Title)
			{
				UIUtil.SetLabel(this.boxRC.label_Title, title, null);
			}
		}
	}

	public void SetOKButtonName(int nameNO)
	{
		this.SetOKButtonName(Utility.GetString(nameNO));
	}

	/// <summary>
	/// Writes the same text to both OK labels.
	/// </summary>
	public void SetOKButtonName(string name)
	{
		if (null != this.boxRC)
		{
			if (null != this.boxRC.label_OKName_1)
			{
				UIUtil.SetLabel(this.boxRC.label_OKName_1, name, null);
			}
			if (null != this.boxRC.label_OKName_2)
			{
				UIUtil.SetLabel(this.boxRC.label_OKName_2, name, null);
			}
		}
	}

	public void SetCancelButtonName(int nameNO)
	{
		this.SetCancelButtonName(Utility.GetString(nameNO));
	}

	public void SetCancelButtonName(string name)
	{
		if (null != this.boxRC)
		{
			if (null != this.boxRC.label_CancelName)
			{
				UIUtil.SetLabel(this.boxRC.label_CancelName, name, null);
			}
		}
	}

	/// <summary>
	/// Null until Load runs, which is why each public method checks it first.
	/// </summary>
	private ClubBoxBaseFrameRC boxRC;

	[SerializeField]
	private int titleStringID;

	[SerializeField]
	private EventDelegate onClose;

	[SerializeField]
	private EventDelegate onOk;

	[SerializeField]
	private EventDelegate onCancel;

	[SerializeField]
	private ClubBigBoxBaseFrameUI.Mode boxMode = ClubBigBoxBaseFrameUI.Mode.TwoButton;

	public enum Mode
	{
		OneButton,
		TwoButton,
		NotButton
	}
}
