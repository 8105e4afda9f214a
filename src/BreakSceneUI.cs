/*
 * Screen UI that, after base setup, applies its serialized scene unit view when one is assigned.
 */
using UnityEngine;

public class BreakSceneUI : UIManager
{
    [SerializeField]
    private Unit.SceneUnitUI    uiSceneUnit = null;

    public override void Init()
	{
        base.Init();

		if ( uiSceneUnit != null )
		{
			uiSceneUnit.Apply();
		}
	}

    public override void Clear()
    {
        base.Clear();
    }
}
