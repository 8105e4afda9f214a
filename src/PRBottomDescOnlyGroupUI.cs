/*
 * A bottom panel with one description label, filled by SetDesc; Shuts returns true with no
 * conditions.
 */
using UnityEngine;

public class PRBottomDescOnlyGroupUI : UIBase
{
	[SerializeField]	UILabel		label_Desc;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	public void SetDesc(string desc)
	{
		UIUtil.SetLabel(label_Desc, desc);
	}
}
