/*
 * Builds the season screen's state machine. Initialize checks the scene, runs the base setup, then
 * registers thirteen sub-scene states that share one SeasonScene; Destroy tears this down.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SeasonSceneManager : TStateManager<SeasonSubScene.Type>
{
	public SeasonSceneManager() : base(null)
	{
	}
	
	SeasonScene scene { get; set; }
	/// <summary>
	/// This reads through scene, so it throws a NullReferenceException before Initialize succeeds
	/// or after Destroy.
	/// </summary>
	SeasonSceneUI sceneUI		{ get { return scene.sceneUI; } }
	SeasonManager seasonMgr		{ get { return Singleton<SeasonManager>.Inst; } }
	
	public bool Initialize(IScene obj)
	{
		scene = obj as SeasonScene;
		// If the argument is not a SeasonScene, the cast yields null, no states are registered,
		// and the caller gets false.
		if (scene == null)
		{
			Debug.LogError("Invalid scene");
			return false;
		}
		Initialize();
		
		Add(SeasonSubScene.Type.SeasonLoad, new SeasonLoadScene(scene));
		Add(SeasonSubScene.Type.SeasonCreate, new SeasonCreateScene(scene));
		Add(SeasonSubScene.Type.SeasonMain, new SeasonMainScene(scene));
		Add(SeasonSubScene.Type.SeasonResult, new SeasonResultScene(scene));
		Add(SeasonSubScene.Type.SeasonFinish, new SeasonFinishScene(scene));
		Add(SeasonSubScene.Type.MatchSimul, new SeasonMatchSimulScene(scene));
		Add(SeasonSubScene.Type.MatchResult, new SeasonMatchResultScene(scene));
		Add(SeasonSubScene.Type.MatchFinish, new SeasonMatchFinishScene(scene));
		Add(SeasonSubScene.Type.SeriesFinish, new SeriesFinishScene(scene));
		Add(SeasonSubScene.Type.HRDerbySimul, new SeasonHRDerbySimulScene(scene));
		Add(SeasonSubScene.Type.HRDerbyResult, new SeasonHRDerbyResultScene(scene));
		Add(SeasonSubScene.Type.HRDerbyFinish, new SeasonHRDerbyFinishScene(scene));
		Add(SeasonSubScene.Type.AllStarGame, new SeasonAllStarGameScene(scene));
		
		return true;
	}

	public void Destroy()
	{
		// Guarding on scene turns a repeated Destroy, or one before a successful Initialize, into
		// a no-op.
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

}
