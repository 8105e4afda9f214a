/*
 * Shows a tag label that is hidden for tag 0 and shows one of two localized texts for tags 1 and
 * 2.
 */
using UnityEngine;

public class EventTagUI : UIBase
{
	[SerializeField]
	private UISprite sprite_BG;

	[SerializeField]
	private UILabel label_Tag;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(this.label_Tag, string.Empty, null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Any nonzero tag other than 1 or 2 leaves the object visible with an empty label.
	/// </summary>
	public void Apply(int tag)
	{
		UIUtil.SetActive(base.gameObject, tag != 0);
		this.SetLabel(tag);
	}

	private void SetLabel(int tag)
	{
		switch (tag)
		{
		case 1:
			UIUtil.SetLabel(this.label_Tag, 900942, null);
			break;
		case 2:
			UIUtil.SetLabel(this.label_Tag, 900943, null);
			break;
		default:
			UIUtil.SetLabel(this.label_Tag, string.Empty, null);
			break;
		}
	}
}
