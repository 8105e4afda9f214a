using UnityEngine;

/// <summary>
/// Team uniform panel of the team management screen; the uniform list and equipping are drawn by
/// TeamUniformEquipmentSceneUI, so this panel only holds its place in the screen's slots.
/// </summary>
public class TeamUniformSceneUI : UIBase
{
}
