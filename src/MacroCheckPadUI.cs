/*
 * Drives a grid of pad buttons held in uiToggle. SetToggleInfo fills digit slots 0 to 8 with a
 * number and a label. SetEnableDelete switches slot 9, SetEnableNum switches slot 10 together with
 * the digit slots, and SetEnableOk switches slot 11. Each OnClick_N handler clears the selection
 * mark on every slot and then marks the pressed one. It also plays a sound and passes that slot's
 * stored number and type to the callback.
 */
using System;
using Manage;
using UnityEngine;

public class MacroCheckPadUI : UIBase
{
	[Serializable]
	public class ToggleUI
	{
		/// <summary>
		/// Receives the number stored by SetNo, which can differ from the slot's position in
		/// uiToggle.
		/// </summary>
		public Action<int, Type> onClickPad { get; set; }

		int index { get; set; }

		public enum Type
		{
			/// <summary>
			/// None is 99, so Num, NumDelete and NumOk take 100, 101 and 102.
			/// </summary>
			None = 99,
			Num,
			NumDelete,
			NumOk
		}

		public Type type = Type.Num;

		public UIButton button;
		public UILabel label_Number;
		public UISprite sprite_Select;
		public UISprite sprite_Bg;

		public void SetNo(int index)
		{
			this.index = index;
		}

		public void SetName(string name)
		{
			UIUtil.SetLabel(label_Number, name);
		}

		public void SetLabelColor(UIColor color)
		{
			UIUtil.SetColor(label_Number, color);
		}

		public void SetBgColor(UIColor color)
		{
			UIUtil.SetColor(sprite_Bg, color);
		}

		public void ChangeState(bool isSelect, UIColor color)
		{
			UIUtil.SetColor(label_Number, color);
			UIUtil.SetActive(sprite_Select, isSelect);
		}

		public void OnClickButton()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			ChangeState(true, CustomColor.Color_21);

			if (onClickPad != null)
				onClickPad(index, type);
		}
	}

	public ToggleUI[] uiToggle;


	public void SetToggleInfo(ToggleUI.Type type, Action<int, ToggleUI.Type> onClick, System.Collections.Generic.List<int> lstNo, System.Collections.Generic.List<string> lstName)
	{
		// Only the first nine list entries are read, and a shorter list throws.
		for (int i = 0; i < 9; i++)
		{
			SetToggleInfo(type, onClick, i, lstNo[i], lstName[i]);
		}
	}

	public void SetToggleInfo(ToggleUI.Type type, Action<int, ToggleUI.Type> onClick, int index, int number, int stringID)
	{
		SetToggleInfo(type, onClick, index, number, Manage.Utility.GetString(stringID));
	}

	public void SetToggleInfo(ToggleUI.Type type, Action<int, ToggleUI.Type> onClick, int index, int number, string name)
	{
		uiToggle[index].type = type;
		uiToggle[index].onClickPad = onClick;
		// onClickPad reports this number, not the slot position. If slot 0 gets lstNo[0] = 7,
		// pressing it reports 7.
		uiToggle[index].SetNo(number);
		uiToggle[index].SetName(name);
		uiToggle[index].SetLabelColor(CustomColor.Color_10);
	}

	public void SetEnableDelete(bool isEnable)
	{
		if (uiToggle.Length < 9)
			return;

		SetColorByEnable(9, isEnable);
		UIUtil.SetButton(uiToggle[9].button, isEnable);
	}

	public void SetEnableNum(bool isEnable)
	{
		for (int i = 0; i < 9; i++)
		{
			UIUtil.SetButton(uiToggle[i].button, isEnable);

			// Enabling only turns the buttons back on. The colors and cleared selection applied
			// while disabled stay until other code resets them.
			if (!isEnable)
			{
				SetColorByEnable(i, false);
				uiToggle[i].ChangeState(false, CustomColor.Color_10);
			}
		}

		if (!isEnable)
		{
			SetColorByEnable(10, false);
			uiToggle[10].ChangeState(false, CustomColor.Color_10);
		}
		UIUtil.SetButton(uiToggle[10].button, isEnable);
	}

	public void SetEnableOk(bool isEnable)
	{
		if (uiToggle.Length < 11)
			return;

		SetColorByEnable(11, isEnable);
		UIUtil.SetButton(uiToggle[11].button, isEnable);
	}

	void SetColorByEnable(int index, bool isEnable)
	{
		// A disabled key shows a Color_04 background with Color_05 text. An enabled key shows a
		// Color_05 background with Color_10 text.
		uiToggle[index].SetBgColor(isEnable == false ? CustomColor.Color_04 : CustomColor.Color_05);
		uiToggle[index].SetLabelColor(isEnable == false ? CustomColor.Color_05 : CustomColor.Color_10);
	}

	void OnClicToggle(int index)
	{
		// Every slot is cleared first, so after a click only the pressed slot shows its selection
		// mark.
		for (int i = 0; i < uiToggle.Length; i++)
		{
			uiToggle[i].ChangeState(false, CustomColor.Color_10);
		}

		uiToggle[index].OnClickButton();
	}

	public void OnClick_0()
	{
		OnClicToggle(0);
	}

	public void OnClick_1()
	{
		OnClicToggle(1);
	}

	public void OnClick_2()
	{
		OnClicToggle(2);
	}

	public void OnClick_3()
	{
		OnClicToggle(3);
	}

	public void OnClick_4()
	{
		OnClicToggle(4);
	}

	public void OnClick_5()
	{
		OnClicToggle(5);
	}

	public void OnClick_6()
	{
		OnClicToggle(6);
	}

	public void OnClick_7()
	{
		OnClicToggle(7);
	}

	public void OnClick_8()
	{
		OnClicToggle(8);
	}

	public void OnClick_9()
	{
		OnClicToggle(9);
	}

	public void OnClick_10()
	{
		OnClicToggle(10);
	}

	public void OnClick_11()
	{
		OnClicToggle(11);
	}
}
