/*
 * Manages the homerun scene's UI panels, using one slot per UI enum value. Init sizes the slot
 * array, applies the optional scene unit, then runs base initialisation. Each sub-scene has an
 * Active method that loads its prefab from a fixed resource path into its slot, and an Inactive
 * method that removes the slot and returns null.
 */
using UnityEngine;

public class HomerunSceneUI: UIManager
{
	// 게임 UI 종류
	//Controls UI Script by Idx
	public enum UI
	{
		HomerunMain	= 0,
		HomerunStart,
		HomerunResult,
		/// <summary>
		/// Max is the slot count passed to NewBases, so any new UI must be added before it.
		/// </summary>
		Max
	}

	[SerializeField]Unit.SceneUnitUI		uiSceneUnit = null;
	
	//! 생성시 처리
	//! Create processing
	public override void Init()
	{
		// Slots are created before base.Init runs.
		NewBases((int)UI.Max);
		
		if(null != uiSceneUnit)
			uiSceneUnit.Apply();
		
		base.Init();
	}
	
	//! 삭제시 처리
	//! Processing when deleting
	public override void Clear()
	{
		base.Clear();
	}
    
    public HomerunMainSceneUI ActiveHomerunMainUI()
	{
        // Logs an error and returns null if the prefab cannot be activated, so callers must check
        // for null.
        var obj = Active<HomerunMainSceneUI>((int)UI.HomerunMain, new UIResc("UI/Homerun/HomerunMainUI"), null, false);
		
		if(null == obj)
			Debug.LogErrorFormat("homerun main ui is invalid[ Active ]");
        
        return obj;
	}
    
    public HomerunMainSceneUI InactiveHomerunMainUI()
    {
        Remove((int)UI.HomerunMain);
        return null;
    }
    
    public HomerunStartSceneUI ActiveHomerunStartUI()
	{
		var obj = Active<HomerunStartSceneUI>((int)UI.HomerunStart, new UIResc("UI/Homerun/HomerunStartUI"), null, false);
		
		if(null == obj)
			Debug.LogErrorFormat("homerun start ui is invalid[ Active ]");
        
        return obj;
	}
    
    public HomerunStartSceneUI InactiveHomerunStartUI()
    {
        Remove((int)UI.HomerunStart);
        return null;
    }
    
    public HomerunResultSceneUI ActiveHomerunResultUI()
	{
		var obj = Active<HomerunResultSceneUI>((int)UI.HomerunResult, new UIResc("UI/Homerun/HomerunResultUI"), null, false);
		
		if(null == obj)
			Debug.LogErrorFormat("homerun result ui is invalid[ Active ]");
        
        return obj;
	}
    
    public HomerunResultSceneUI InactiveHomerunResultUI()
    {
        Remove((int)UI.HomerunResult);
        return null;
    }
}
