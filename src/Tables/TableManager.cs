using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the registered tables and loads them in the order they were registered; a table
/// registered again (a second login) is kept once and loaded afresh.
/// isValid is true only when every table loaded; each table that did not is logged by name.
/// </summary>
public class TableManager : Singleton<TableManager>
{
	private List<ITable> lstTable = new List<ITable>();

	public bool isValid { get; private set; }

	public void Register(ITable table)
	{
		if (lstTable.Contains(table) == false)
			lstTable.Add(table);
	}

	public void Initialize()
	{
		isValid = true;

		foreach (ITable table in lstTable)
		{
			bool loaded = false;
			try
			{
				table.Destroy();
				loaded = table.Initialize();
			}
			catch (Exception e)
			{
				// A malformed row throws from the table's LoadData.
				Debug.LogException(e);
			}

			if (loaded == false)
			{
				Debug.LogErrorFormat("[TableManager] {0} failed to load", table.GetType().Name);
				isValid = false;
			}
		}
	}

	/// <summary>
	/// Releases every table and forgets the registrations, so the next AppTables.Initialize
	/// registers them afresh.
	/// </summary>
	public void Destroy()
	{
		foreach (ITable table in lstTable)
		{
			table.Destroy();
		}

		lstTable.Clear();
		isValid = false;
	}
}
