using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The staff roll of the options: one label a line of StringStaffrollTBL, in the line's font size,
/// from the top of the scroll view.
/// </summary>
public class OptionStaffRollUI : UIBase
{
	[SerializeField] private UIScrollView Scroll;
	[SerializeField] private UIGrid Grid;
	[SerializeField] private GameObjectPool pool;

	/// <summary>
	/// Rebuilds every line; the pool is cleared first so repeated calls do not stack lines.
	/// </summary>
	public void Refresh()
	{
		pool.Remove(Grid.gameObject);

		List<StringStaffrollData> list = StringStaffrollTBL.GetDataList();
		for (int i = 0; i < list.Count; i++)
		{
			UILabel label = pool.AddChild(Grid.gameObject).GetComponent<UILabel>();
			UIUtil.SetLabel(label, list[i].szString);
			if (list[i].nFontSize > 0)
				label.fontSize = list[i].nFontSize;
		}

		Grid.Reposition();
		Scroll.ResetPosition();
	}
}
