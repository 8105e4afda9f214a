/*
 * Sets up one position filter key on a pad. Setting records the key and its click callback, finds
 * the toggle and two labels, and writes the key's display name into both labels. A click reports
 * the key and the toggle's requested new state without changing the toggle, and OnValuePad applies
 * that state. ConvertBy maps the individual position keys to PlayerPosition.
 */
using Manage;
using UnityEngine;

public class PlayerPositionPadKeyUI : MonoBehaviour
{
	public enum KeyType
	{
		All,
		All_P,
		All_B,

		FB,
		SB,
		TB,
		SS,

		C,
		DH,
		LF,
		CF,
		RF,

		SP,
		RP,
		CP,

		Max,
	}


	public KeyType keyType { get; private set; }

	public UIToggle toggle { get; private set; }
	public UILabel label_Select { get; private set; }
	public UILabel label_toggle { get; private set; }
	public dgOnClickPadKey onClick { get; private set; }

	/// <summary>
	/// Reads false until Setting has found a toggle.
	/// </summary>
	public bool isSelected { get { return toggle != null ? toggle.value : false; } }


	public void Setting(KeyType key, dgOnClickPadKey click)
	{
		keyType = key;
		onClick = click;

		toggle = GetComponent<UIToggle>();
		label_toggle = this.transform.FindChildComponentByName<UILabel>("Label_UpdownName");
		label_Select = this.transform.FindChildComponentByName<UILabel>("Label_RotationName");

		SetPositionName();
	}

	void SetPositionName()
	{
		string kibnEngName = null;

		// If no toggle component is found, no name is written.
		if (toggle != null)
		{
			switch (keyType)
			{
				case KeyType.All:
					kibnEngName = Utility.GetString(900401);
					break;
				case KeyType.All_P:
					kibnEngName = Utility.GetString(933135);
					break;
				case KeyType.All_B:
					kibnEngName = Utility.GetString(933136);
					break;
				default:
					kibnEngName = Utility.GetPositionNameENG(ConvertBy(keyType));
					break;
			}

			// An empty or null lookup leaves both labels as they were.
			if (string.IsNullOrEmpty(kibnEngName))
				return;

			UIUtil.SetLabel(label_toggle, kibnEngName);
			UIUtil.SetLabel(label_Select, kibnEngName);
		}
	}

	public void OnClickPad()
	{
		if (toggle == null)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClick != null)
		{
			// Passes the inverse of the current value. The toggle itself only changes through
			// OnValuePad.
			onClick(keyType, !toggle.value);
		}
	}

	public void OnValuePad(bool value)
	{
		if (toggle == null)
			return;

		toggle.value = value;
	}

	public static PlayerPosition ConvertBy(KeyType keyType)
	{
		switch (keyType)
		{
			case KeyType.FB:
				return PlayerPosition.FB;
			case KeyType.SB:
				return PlayerPosition.SB;
			case KeyType.TB:
				return PlayerPosition.TB;
			case KeyType.SS:
				return PlayerPosition.SS;
			case KeyType.C:
				return PlayerPosition.C;
			case KeyType.DH:
				return PlayerPosition.DH;
			case KeyType.LF:
				return PlayerPosition.LF;
			case KeyType.CF:
				return PlayerPosition.CF;
			case KeyType.RF:
				return PlayerPosition.RF;
			case KeyType.SP:
				return PlayerPosition.SP;
			case KeyType.RP:
				return PlayerPosition.RP;
			case KeyType.CP:
				return PlayerPosition.CP;
		}

		// All, All_P, All_B and Max have no single position and map to None.
		return PlayerPosition.None;
	}
}
