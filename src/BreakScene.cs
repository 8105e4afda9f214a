/*
 * Registers the scene, opens its screen UI while hiding the waiting indicator and both main bars,
 * and answers back presses with the game-exit prompt.
 */
using UnityEngine;

public class BreakScene : MonoBehaviour, IScene
{
	public BreakSceneUI sceneUI { get; private set; }

	void Start()
	{
		AppScene.Push( this );

        WaitingUI.Active( false );
		sceneUI = MainUI.ActiveUI< BreakSceneUI >( UI.BreakScene, new UIResc( "16049" ), true, false );
		
		MainTopUI.Active( false );
		MainBottomUI.InActive();
	}
	
	void OnDestroy()
	{
		Destroy();  
	}        

	public bool OnBack()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove( int subScene )
	{
		// 공통적으로 안내이동을 지원하지 않는다.
	    return true;
	}

	private void Destroy()
	{
		// Only clears the UIs if the screen was opened, so a repeated call does nothing.
		if ( sceneUI != null )
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
    }
}
