/*
 * Owns the four UI slots of the team-create flow. Each sub-scene type (team select, name, nation,
 * final) has a fixed slot index and prefab, and ActiveUI and InActiveUI must use the same index
 * for the same type.
 */
using UnityEngine;
using Manage;
public class TeamCreateSceneUI : UIManager
{
	[SerializeField]
	private Unit.SceneUnitUI uiSceneUnit;
	public override void Init()
	{
		// Allocates the four slots before base initialisation; the indices 0–3 used below must
		// stay within this count.
		NewBases(4);
		base.Init();
		// The scene unit UI is optional and is applied only when assigned.
		if (uiSceneUnit != null)
		{
			uiSceneUnit.Apply();
		}
	}
	public override void Clear()
	{
		base.Clear();
	}
	/// <summary>
	/// Loads or shows the prefab for the type in its slot and returns it. Returns null for unknown
	/// types, which callers cast without checking.
	/// </summary>
	public UIBase ActiveUI(TeamCreateSubScene.Type type)
	{
		UIBase result;
		switch (type)
		{
		case TeamCreateSubScene.Type.TeamSelect:
			result = Active<TeamSelectUI>(0, new UIResc(AppResc.prefab_TeamSelectUI), gameObject, false, true);
			break;
		case TeamCreateSubScene.Type.TeamName:
			result = Active<TeamNameSelectSceneUI>(1, new UIResc("UI/Scene_SuperstarMake/prefab/Capsule_EntryTeamNameSet"), gameObject, false, true);
			break;
		case TeamCreateSubScene.Type.TeamNation:
			result = Active<TeamNationSelectSceneUI>(2, new UIResc("UI/Scene_SuperstarMake/prefab/Capsule_EntryNationDecide"), gameObject, false, true);
			break;
		case TeamCreateSubScene.Type.Final:
			result = Active<TeamCreateFinalSceneUI>(3, new UIResc("UI/Scene_SuperstarMake/prefab/Capsule_EntryFinish"), gameObject, false, true);
			break;
		default:
			result = null;
			break;
		}
		return result;
	}
	public void InActiveUI(TeamCreateSubScene.Type type)
	{
		switch (type)
		{
		case TeamCreateSubScene.Type.TeamSelect:
			Inactive<TeamSelectUI>(0);
			break;
		case TeamCreateSubScene.Type.TeamName:
			Inactive<TeamNameSelectSceneUI>(1);
			break;
		case TeamCreateSubScene.Type.TeamNation:
			Inactive<TeamNationSelectSceneUI>(2);
			break;
		case TeamCreateSubScene.Type.Final:
			Inactive<TeamCreateFinalSceneUI>(3);
			break;
		}
	}
}
