/*
 * Keeps the season scene's panels in slots indexed by the UI enum, each tied to a resource name.
 * Init sizes the slot table from Max, runs base initialization, then applies the serialized
 * scene-unit component if one is assigned. Each Active method requests its panel by slot and
 * resource name, logging an error when the result is null. The Inactive methods either Remove the
 * slot and return null, or return whatever Inactive yields for that slot.
 */
using UnityEngine;

public class SeasonSceneUI : UIManager 
{
	enum UI
	{
		SeasonCreate,
		SeasonResult,
		SeasonMain,
		SeasonMatchResult,
		SeasonHRDerbyResult,
		SeasonAllStarGame,

		/// <summary>
		/// Max is the slot count passed to NewBases, so new panels must be listed above it; with
		/// six entries Max is 6 and the valid slots are 0 to 5.
		/// </summary>
		Max,
	}


	[SerializeField]
	Unit.SceneUnitUI uiSceneUnit;

	public override void Init()
	{
		// The slot table is sized before base.Init runs.
		NewBases((int)UI.Max);
		base.Init();
		// uiSceneUnit is optional; when it is not assigned in the inspector, Apply is skipped.
		if(uiSceneUnit!=null) uiSceneUnit.Apply();

	}

	public override void Clear()
	{
		base.Clear();
	}

#region SeasonCreate

	public SeasonCreateSceneUI ActiveSeasonCreateUI()
	{
		SeasonCreateSceneUI newBase = Active<SeasonCreateSceneUI>((int)UI.SeasonCreate, new UIResc("SmonBase_SeasonCreate"));
		// A null result is only logged, so callers still receive null and must check it.
		if(newBase==null) Debug.LogErrorFormat("Failed: !!!ActiveSeasonCreateUI - Instance");
		return newBase;

	}
	public SeasonCreateSceneUI InactiveSeasonCreateUI()
	{
		// Always returns null, so assigning the result clears a caller's stored reference.
		Remove((int)UI.SeasonCreate);
		return null;

	}
#endregion

#region SeasonResult
	public SeasonResultSceneUI ActiveSeasonResultUI()
	{
		SeasonResultSceneUI newBase = Active<SeasonResultSceneUI>((int)UI.SeasonResult, new UIResc("monbase_seasonresult"));
		if(newBase==null) Debug.LogErrorFormat("Failed: !!!ActiveSeasonResultUI - Instance");
		return newBase;

	}
	public SeasonResultSceneUI InactiveSeasonResultUI()
	{
		Remove((int)UI.SeasonResult);
		return null;

	}
#endregion

#region SeasonMain
	public SeasonMainSceneUI ActiveSeasonMainUI()
	{
		SeasonMainSceneUI newBase = Active<SeasonMainSceneUI>((int)UI.SeasonMain, new UIResc("monbase_seasonmain"));
		if(newBase==null) Debug.LogErrorFormat("Failed: !!!ActiveSeasonMainUI - Instance");
		return newBase;

	}
	public SeasonMainSceneUI InactiveSeasonMainUI()
	{
		// Unlike the SeasonCreate, SeasonResult and MatchResult panels, this one goes through
		// Inactive instead of Remove, and the result of Inactive is returned.
		return Inactive<SeasonMainSceneUI>((int)UI.SeasonMain);

	}
#endregion

#region SeasonMatchResult
	public SeasonMatchResultSceneUI ActiveMatchResultUI()
	{
		SeasonMatchResultSceneUI newBase = Active<SeasonMatchResultSceneUI>((int)UI.SeasonMatchResult, new UIResc("monbase_seasonmatchresult"));
		if(newBase==null) Debug.LogErrorFormat("Failed: !!!ActiveMatchResultUI - Instance");
		return newBase;

	}
	public SeasonMatchResultSceneUI InactiveMatchResultUI()
	{
		Remove((int)UI.SeasonMatchResult);
		return null;

	}
#endregion

#region SeasonHRDerbyResult
	public SeasonHRDerbyResultSceneUI ActiveHRDerbyResultUI()
	{
		SeasonHRDerbyResultSceneUI newBase = Active<SeasonHRDerbyResultSceneUI>((int)UI.SeasonHRDerbyResult, new UIResc("monbase_seasonhrderbyresult"));
		if(newBase==null) Debug.LogErrorFormat("Failed: !!!ActiveHRDerbyResultUI - Instance");
		return newBase;

	}
	public SeasonHRDerbyResultSceneUI InactiveHRDerbyResultUI()
	{
		// Uses Inactive like SeasonMain, so the returned value comes from the base class instead
		// of a fixed null.
		return Inactive<SeasonHRDerbyResultSceneUI>((int)UI.SeasonHRDerbyResult);
	}
#endregion

#region SeasonAllStarGame
	public SeasonAllStarGameSceneUI ActiveAllStarGameUI()
	{
		SeasonAllStarGameSceneUI newBase = Active<SeasonAllStarGameSceneUI>((int)UI.SeasonAllStarGame, new UIResc("monbase_seasonallstargame"));
		if(newBase==null) Debug.LogErrorFormat("Failed: !!! ActiveAllStarGameUI - Instance");
		return newBase;

	}
	public SeasonAllStarGameSceneUI InactiveAllStarGameUI()
	{
		return Inactive<SeasonAllStarGameSceneUI>((int)UI.SeasonAllStarGame);

	}
#endregion

}
