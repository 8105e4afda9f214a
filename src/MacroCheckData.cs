/*
 * Builds a randomized number-pad check. Apply shuffles the digits 1 to 9 into listSelectNo and
 * listSelectName, then draws distinct digit strings into checkSelNo and listMacroNo. SetUserSelNo
 * stores entries that IsEqualSelNo compares with listMacroNo, and Reset clears them. Every array
 * and list must be assigned before Apply is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MacroCheckData
{
	public string[] userSelNo;
	public string[] checkSelNo;

	public List<int> listSelectNo;
	public List<string> listSelectName;

	public List<string> listMacroNo;

	List<int> listPrevNo;
	List<string> listPrevName;

	int[] padInt = new int[]
	{
			1, 2, 3,
			4, 5, 6,
			7, 8, 9,
	};

	string[] padString = "1,2,3,4,5,6,7,8,9".Split(',');

	public void Apply()
	{
		SetRandomPadNo();
		SetMacroCheckNo();
	}

	public void Reset()
	{
		for (int index = 0; index < userSelNo.Length; index++)
		{
			userSelNo[index] = null;
		}
	}

	public void SetUserSelNo(int index, string userSelNo)
	{
		// Entries beyond slot 4 are dropped without any error.
		if (index >= 5)
			return;

		this.userSelNo[index] = userSelNo;
	}

	public bool IsEqualSelNo()
	{
		for (int index = 0; index < userSelNo.Length; index++)
		{
			// The comparison ignores case under the current culture, and listMacroNo must hold at
			// least userSelNo.Length entries.
			if (string.Equals(listMacroNo[index], userSelNo[index], StringComparison.CurrentCultureIgnoreCase) == false)
				return false;
		}

		return true;
	}

	void SetPadInfo()
	{
		listPrevNo.Clear();
		for (int index = 0; index < padString.Length; index++)
		{
			listPrevNo.Add(padInt[index]);
		}

		listPrevName.Clear();
		for (int index = 0; index < padString.Length; index++)
		{
			listPrevName.Add(padString[index]);
		}
	}

	void SetRandomPadNo()
	{
		SetPadInfo();

		listSelectName.Clear();
		listSelectNo.Clear();
		for (int index = 0; index < padString.Length; index++)
		{
			int random = UnityEngine.Random.Range(0, listPrevName.Count);
			string str = listPrevName[random];
			int no = listPrevNo[random];
			listSelectName.Add(str);
			listSelectNo.Add(no);

			// Each digit occurs only once, so removing by value takes the same position from both
			// pools and keeps them aligned.
			listPrevName.Remove(str);
			listPrevNo.Remove(no);
		}
	}

	void SetMacroCheckNo()
	{
		SetPadInfo();

		listMacroNo.Clear();
		// Each pick leaves the pool, so checkSelNo never repeats a digit.
		for (int index = 0; index < checkSelNo.Length; index++)
		{
			int random = UnityEngine.Random.Range(0, listPrevName.Count);
			string str = listPrevName[random];
			checkSelNo[index] = str;
			listMacroNo.Add(str);

			listPrevName.Remove(str);
		}
	}
}
