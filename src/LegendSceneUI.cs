using UnityEngine;

/// <summary>
/// Holds the legend list screen and the manufacture screen, one slot each.
/// </summary>
public class LegendSceneUI : UIManager
{
	public override void Init()
	{
		NewBases((int)LegendSubScene.Type.Max);
		base.Init();
	}

	public UIBase ActiveUI(LegendSubScene.Type type)
	{
		switch (type)
		{
			case LegendSubScene.Type.Main:
				return Active<LegendMainSceneUI>((int)type, new UIResc("SceneUI/LegendScene/LegendMainSceneUI"));
			case LegendSubScene.Type.Manufacture:
				return Active<LegendManufactureSceneUI>((int)type, new UIResc("SceneUI/LegendScene/LegendManufactureSceneUI"));
		}
		return null;
	}

	public void InActiveUI(LegendSubScene.Type type)
	{
		Remove((int)type);
	}
}
