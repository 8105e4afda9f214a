/*
 * Holds one serializable row of the colour table: an ID, a name and a Unity Color, plus enums
 * whose values are the table IDs of the grade, play-style and signature colours.
 */
using System;
using UnityEngine;

[Serializable]
public class ContentsColorData
{
	public int uID;
	public string name;
	public Color color;

	public enum Color_Grade
	{
		SS = 3001,
		S = 3002,
		A = 3003,
		B = 3004,
		C = 3005,
		D = 3006,
	};

	public enum Color_PlayStyle
	{
		RED = 4001,
		BLUE = 4002,
		GREEN = 4003,
		YELLOW = 4004,
	};

	public enum Color_Signature
	{
		Eff01_Sign = 5001,
		Eff01_Edge = 5002,
		Eff01_Shadow = 5003,
		Eff02_Sign = 5004,
		Eff02_Edge = 5005,
		Eff02_Shadow = 5006,
		Eff03_Sign = 5007,
		Eff03_Edge = 5008,
		Eff03_Shadow = 5009,
	};

	public UIColor uiColor
	{
		get
		{
			// The explicit cast to UIColor runs on every read.
			return (UIColor)color;
		}
	}

	public string haxColor
	{
		get
		{
			return uiColor.ToString();
		}
	}

	public ContentsColorData()
	{
	}
}
