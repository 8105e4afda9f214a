/*
 * Loads slang words from Slangtbl and offers two static checks over them. IsContain reports
 * whether any entry occurs in a text, and ReplaceSlang masks each occurrence with three asterisks.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonClubSlangData
{
	public int uID;
	public string value;
}

public class CommonClubSlangTBL : Singleton<CommonClubSlangTBL>, ITable
{
	List<CommonClubSlangData> lst;

	public CommonClubSlangTBL()
	{
		lst = new List<CommonClubSlangData>();
	}

	public override string ToString()
	{
		return string.Format("{0} : {1}", StringTable.Get( eTextTable.Table, "Revision_Slangtbl" ), lst.Count);
	}

	public bool Initialize()
	{
		return LoadData(PATH.LOCAL_TABLEDATA_PATH, "Slangtbl");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file))
			return false;

		string[] cols;
		while (reader.ReadLine(out cols))
		{
			CommonClubSlangData temp = new CommonClubSlangData();

			int seek = 0;

			temp.uID	= int.Parse(cols[seek++]);
			temp.value	= cols[seek++];

			lst.Add(temp);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Matching is an ordinal substring test against the text exactly as passed, and it returns on
	/// the first hit.
	/// </summary>
	public static bool IsContain(string text)
	{
		for (int i = 0; i < Inst.lst.Count; ++i)
		{
			if (false == text.Contains(Inst.lst[i].value))
				continue;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Lowercases the text before matching, so a result with any replacement comes back fully
	/// lowercased. For example, with an entry "bad", "Hi BAD" becomes "hi ***". With no match, the
	/// original text is returned with its casing intact.
	/// </summary>
	public static string ReplaceSlang(string text)
	{
		bool bChange = false;
		string changed = text.ToLower();


		for (int i = 0; i < Inst.lst.Count; ++i)
		{
			if (false == changed.Contains(Inst.lst[i].value))
				continue;

			bChange = true;
			// Replacements run in list order on the already-changed string, so later entries are
			// matched against text that may already contain asterisks.
			changed = changed.Replace(Inst.lst[i].value, "***");
		}

		if (false == bChange)
			return text;

		return changed;
	}
}
