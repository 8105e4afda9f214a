using UnityEngine;

/// <summary>
/// UIManager.Add with the render-texture cache flag that some screens pass (RouletteSceneUI,
/// TeamUniformEquipmentSceneUI). Nothing is rendered to a texture here, so the flag changes nothing.
/// </summary>
public static class UIManagerAdd
{
	public static T Add<T>(this UIManager manager, int index, GameObject go, GameObject parent, bool active, bool bCacheRenderTexuture) where T : UIBase
	{
		return manager.Add<T>(index, go, parent, active);
	}
}
