/// <summary>
/// Registers the four team-creation sub-scenes under their Type keys and forwards back requests to
/// the active one. Scene must be set through Initialize before sceneUI is read.
/// </summary>
public class TeamCreateSceneManager : TStateManager<TeamCreateSubScene.Type>
{
	public TeamCreateScene	scene { get; set; }
	
	public 	TeamCreateSceneUI	sceneUI
	{
		get { return scene.sceneUI; }
	}
	public TeamCreateSubScene currentScene
	{
		get { return this.currentObject as TeamCreateSubScene; }
	}
	
	public bool Initialize(TeamCreateScene obj)
	{
		scene = obj;

		if (scene == null)
			return false;

		Initialize();

		Add(TeamCreateSubScene.Type.TeamSelect, new 	TeamSelectScene(scene));
		Add(TeamCreateSubScene.Type.TeamName, new 		TeamNameSelectScene(scene));
		Add(TeamCreateSubScene.Type.TeamNation, new 	TeamNationSelectScene(scene));
		Add(TeamCreateSubScene.Type.Final, new 			TeamCreateFinalScene(scene));
		return true;
	}
	
	public void Destroy()
	{
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}
	
	public bool OnBack()
	{
		// With no active sub-scene, a back request tears the manager down and reports the request
		// as unhandled.
		if (currentScene == null)
		{
			base.Destroy();
			scene = null;
			return false;
		}
		else
		{
			return currentScene.OnBack();
		}
	}	
}
