/*
 * Loads a table of slang entries (an ID and a text) into a list and answers whether a given text
 * contains any loaded entry as a substring. Everything is reached through the singleton instance,
 * so Initialize must run before IsContain can find anything, and Destroy empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonSlangTBL : Singleton<CommonSlangTBL>, ITable
{
	List<CommonSlangData> lst;

	public CommonSlangTBL()
	{
		lst = new List<CommonSlangData>();
	}

	public override string ToString()
	{
		return string.Format(Module1.ke<string>(2265622520u), lst.Count);
	}

	public bool Initialize()
	{
		return this.LoadData(Module1.kf<string>(893929039u), Module1.ki<string>(584686051u));
	}

	public void Destroy()
	{
		lst.Clear();

	}

	bool LoadData(string path, string file)
	{
        var reader = new TableReader();

		if(reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] list;
		while (reader.ReadLine(out list))
		{
			var data = new CommonSlangData();

			int i=0;

			// Each row needs at least two columns: int.Parse throws on a non-numeric ID, and
			// indexing throws on a shorter row.
			data.uID = int.Parse(list[i++]);
			data.value = list[i++];

			lst.Add(data);
		}

		reader.Close();
		return true;
	}

	public static bool IsContain(string text)
	{
		// The substring test is case-sensitive and returns at the first match; an empty list gives
		// false.
		for (int i = 0; i < Singleton<CommonSlangTBL>.Inst.lst.Count; ++i)
		{
			if (text.Contains(Singleton<CommonSlangTBL>.Inst.lst[i].value))
				return true;
		}

		return false;
	}
}
