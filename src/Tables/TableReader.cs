using System;
using UnityEngine;

/// <summary>
/// Reads one text table: a row a line, its cells separated by tabs. Every table ships in one
/// folder, Resources/Table, as a text asset named after the file that the caller asks for (an
/// ending ".txt" or ".bytes" dropped, as Unity names text assets). The caller's folder says where
/// the table lay in the original build; here all tables lie together, so only the name is used.
/// Blank lines and lines starting with '#' (column headers, notes) are skipped; a "#version N"
/// line gives what ReadVersion reports. A row gives as many tokens as it has cells, so a short row
/// gives a short array and an empty cell an empty string.
/// </summary>
public class TableReader
{
	public const string FOLDER = "Table/";

	private const string VERSION = "#version";

	private string[] lines;
	private int lineNo;

	/// <summary>
	/// path holds the folder and the file name together, e.g. "dbdata/tblStringList.txt".
	/// </summary>
	public bool Open(string path, bool res = true)
	{
		int slash = path.LastIndexOf('/');
		return Open(path.Substring(0, slash + 1), path.Substring(slash + 1), res);
	}

	/// <summary>
	/// res tells whether the original build kept the table in a Resources folder (true) or in a
	/// data folder beside it (false); both are found in Resources/Table here. Returns false when
	/// there is no such table.
	/// </summary>
	public bool Open(string path, string file, bool res = true)
	{
		Close();

		string name = file;
		if (name.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
			name = name.Substring(0, name.Length - 4);
		else if (name.EndsWith(".bytes", StringComparison.OrdinalIgnoreCase))
			name = name.Substring(0, name.Length - 6);

		TextAsset asset = Resources.Load<TextAsset>(FOLDER + name);
		if (asset == null)
		{
			Debug.LogErrorFormat("[TableReader] no table {0}{1} (asked as '{2}' '{3}')", FOLDER, name, path, file);
			return false;
		}

		lines = asset.text.TrimStart('\uFEFF').Split('\n');
		lineNo = 0;
		return true;
	}

	/// <summary>
	/// Gives the next row's cells; false once the rows are used up (tokens is then null).
	/// </summary>
	public bool ReadLine(out string[] tokens)
	{
		tokens = null;
		if (lines == null)
			return false;

		while (lineNo < lines.Length)
		{
			string line = lines[lineNo++].TrimEnd('\r');
			if (line.Trim().Length == 0 || line[0] == '#')
				continue;

			tokens = line.Split('\t');
			return true;
		}

		return false;
	}

	/// <summary>
	/// The number on the table's "#version N" line; false when the table has none.
	/// </summary>
	public bool ReadVersion(out int version)
	{
		version = 0;
		if (lines == null)
			return false;

		foreach (string line in lines)
		{
			if (line.StartsWith(VERSION))
				return int.TryParse(line.Substring(VERSION.Length).Trim(), out version);
		}

		return false;
	}

	public void Close()
	{
		lines = null;
		lineNo = 0;
	}
}

public static class TableReaderExtension
{
	/// <summary>
	/// Gives the next row whole, as one text (for tables that keep one value a line). An extension,
	/// so that ReadLine(out var) still means the row's cells.
	/// </summary>
	public static bool ReadLine(this TableReader reader, out string line)
	{
		string[] tokens;
		line = null;
		if (reader.ReadLine(out tokens) == false)
			return false;

		line = string.Join("\t", tokens);
		return true;
	}
}
