using UnityEngine;

/// <summary>
/// The versus match start screen's title: the mode's name.
/// </summary>
public class VersusMatchTop : UIBase
{
	[SerializeField] UILabel	label_Title;
	[SerializeField] GameObject	go_StartMark;

	/// <summary>
	/// isStart marks the screen shown before the match starts.
	/// </summary>
	public void Initalize(VersusInfo info, bool isStart)
	{
		UIUtil.SetActive(go_StartMark, isStart);
		if (info == null)
			return;

		// The simulation mode has its own title; every other mode shows the action title.
		UIUtil.SetLabel(label_Title, info.modeType == Versus.eModeType.Simulation ? 912012 : 912013);
	}
}
