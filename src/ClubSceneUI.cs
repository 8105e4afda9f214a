/*
 * Manages the three club scene views, Main, Search and War, as slots indexed by UIType. Init
 * reserves the slots before the base init runs. ActiveClubSceneUI loads the view from the path
 * GetResc returns and logs an error when activation gives null.
 */
using UnityEngine;

public class ClubSceneUI : UIManager
{
	public enum UIType : int
	{
		Main = 0,
		Search = 1,
		War = 2,
		Max = 3
	}

	[SerializeField]
	private Unit.SceneUnitUI uiSceneUnit;
	public ClubSceneUI()
	{
	}

	public override void Init()
	{
		// The slot count equals UIType.Max, so each real view type has one slot.
		NewBases(3);
		base.Init();
		if (uiSceneUnit != null)
		{
			uiSceneUnit.Apply();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public T ActiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		UIResc resc = GetResc(type);
		T val = Active<T>((int)type, resc, null, false, true);
		if (val == null)
		{
			Debug.LogErrorFormat("Unity class instance is not created. uiType:{0}", type.ToString());
		}
		return val;
	}

	public T InactiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}

	private UIResc GetResc(UIType type)
	{
		switch (type)
		{
		case UIType.Main:
			return new UIResc("UI/Guild/AllianceView");
		case UIType.Search:
			return new UIResc("UI/Guild/AllianceSearchView");
		case UIType.War:
			return new UIResc("UI/Guild/GuildWarView");
		// Max or any value outside the list gets a default UIResc.
		default:
			return default(UIResc);
		}
	}
}
