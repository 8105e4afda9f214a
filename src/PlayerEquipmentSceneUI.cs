using UnityEngine;

/// <summary>
/// Player equipment panel of the team management screen; the equipment screens draw into their
/// own panels, so this one only holds its place in the screen's slots.
/// </summary>
public class PlayerEquipmentSceneUI : UIBase
{
}
