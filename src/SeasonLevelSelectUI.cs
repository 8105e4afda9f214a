/*
 * Shows a scrollable list of season difficulty items built from a Season.CreateInfo and tracks
 * which level is centered, updating the title, the lock text and the create button for it. Init
 * sets the labels, pools the list items and hooks the grid's centering callback. Apply then adds
 * the items and records the smallest and largest difficulty. Each time the grid finishes centering
 * on a child, OnFinishedScrollCenter highlights that item, refreshes the lock state, reports the
 * level through onSelectLevel and hides an arrow at either end. The first centering after Init
 * forces level 4 and recenters on it; the prev and next buttons step one level and center on the
 * matching item.
 */
using UnityEngine;

public class SeasonLevelSelectUI : UIBase
{
	/// <summary>
	/// Called with the level number whenever OnSelectLevel runs, whether from an item click or from
	/// a finished centering.
	/// </summary>
	public dgOnUIEventArg1 onSelectLevel = null;

	[SerializeField]
	private UILabel label_SeasonTitle = null;
	[SerializeField]
	private UILabel label_LockDesc = null;

	[SerializeField]
	private UIButton button_Create = null;

	[SerializeField]
	private Unit.StringUIs stringUIs = null;

	[SerializeField]
	private Unit.ScrollViewUI uiScrollView = null;

	[SerializeField]
	private UIButton button_Left = null;
	[SerializeField]
	private UIButton button_Right = null;

	/// <summary>
	/// currLevel is the level the arrows step from; firstLevel and lastLevel decide arrow
	/// visibility, with 0 meaning no difficulty seen yet, and they keep their values between Apply
	/// calls.
	/// </summary>
	private int currLevel = 0;
	private int firstLevel = 0;
	private int lastLevel = 0;


	private Season.CreateInfo seasonCreateInfo = null;

	
	/// <summary>
	/// Stays true until the first centering callback after Init.
	/// </summary>
	private bool isFirstSetting = true;
	

	public override void Init()
	{
		base.Init();

		// StringUIs
		{
			Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString(911230));
			Unit.StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString(911001));
			Unit.StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString(911234));
		}

		// ScrollView
		{
			uiScrollView.MakeGameObjectPool(6, 1);
			// UICenterOnChild calls OnFinishedScrollCenter each time a child ends up centered,
			// which drives every refresh below.
			uiScrollView.grid.GetComponent<UICenterOnChild>().onCenter = OnFinishedScrollCenter;

			currLevel = 0;
		}

		isFirstSetting = true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Season.CreateInfo info)
	{
		// A null info only empties the list; seasonCreateInfo and the level bounds keep their
		// previous values.
		if (info == null)
		{
			uiScrollView.RemoveAll();
			return;
		}

		seasonCreateInfo = info;

		int count = info.lstCreateInfo.Count;

		foreach (var data in info.lstCreateInfo.Values)
		{
			// Example with difficulties 3, 1, 5 in that order: firstLevel goes 3, 1, 1 and
			// lastLevel goes 3, 3, 5.
			if (0 == firstLevel)
			{
				firstLevel = data.difficult;
			}

			if (firstLevel > data.difficult)
			{
				firstLevel = data.difficult;
			}

			if (firstLevel >= data.difficult)
			{
				firstLevel = data.difficult;
			}

			// lastLevel takes the first difficulty seen, then ends as the largest difficulty seen.
			if (0 == lastLevel)
			{
				lastLevel = data.difficult;
			}
			else if (lastLevel < data.difficult)
			{
				lastLevel = data.difficult;
			}

			AddItem(data);
		}

		uiScrollView.ResetPosition();
	}

	private void AddItem(Season.CreateBaseInfo info)
	{
		if (info == null)
		{
			return;
		}

		var item = uiScrollView.AddItem<SeasonLevelSelectListItem>();
		if (null != item)
		{
			item.Apply(info);

			item.name = string.Format(Strings.Value.Demo.Info.SEASON_LEVEL_SELECT_UI_LIST_ITEM_NAME, info.difficult);

			// A click on an item goes through OnSelectLevel, which stores the level as currLevel
			// and forwards it.
			item.onSelectLevel = OnSelectLevel;
		}
	}

	private void RefreshListItem(int selectedLevel)
	{
		// If no child matches or the table has no entry, lowerVicto stays 0 and the title stays
		// null.
		int lowerVicto = 0;
		int itemcount = uiScrollView.grid.transform.childCount;
		string title = null;
		for (int index = 0; index < itemcount; ++index)
		{
			var item = uiScrollView.grid.GetChild(index).GetComponent<SeasonLevelSelectListItem>();
			// Every child is visited, so only the selected item keeps its highlight.
			if (item.SEASON_LEVEL == selectedLevel)
			{
				var data = SeasonSettingDifficultTBL.GetData(selectedLevel);
				if (data != null)
				{
					lowerVicto = item.SEASON_INFO.victoryCount;

					title = Strings.Value.Demo.Info.SEASON_VALUE_FMT(Manage.Utility.GetString(data.nameStringID), Manage.Utility.GetString(data.gameCountStringID));
				}

				item.RefreshBackgroundEffect(true);
			}
			else
			{
				item.RefreshBackgroundEffect(false);
			}
		}

		SetTitle(title);
		SetLockGroup(lowerVicto, SeasonSettingDifficultTBL.GetData(selectedLevel));
	}

	// 제목 설정
	private void SetTitle(string title)
	{
		UIUtil.SetLabel(label_SeasonTitle, title);
	}

	// 잠금 그룹
	private void SetLockGroup(int victoryCount, SeasonSettingDifficult info)
	{
		string info_openTermsString = string.Empty;
		bool isLock = true;
		// Unlocked once victories reach openTermsValue. For example, a value of 3 with 2 victories
		// stays locked and formats the text with (3, 2, 3), while a value of 1 uses the
		// unformatted string.
		if (victoryCount >= info.openTermsValue)
		{
			isLock = false;
		}
		else
		{
			info_openTermsString = (1 == info.openTermsValue) ? Manage.Utility.GetString(info.openTermsStringID) : Manage.Utility.GetStringFormat(info.openTermsStringID, new object[] { info.openTermsValue, victoryCount, info.openTermsValue });

			isLock = true;
		}

		UIUtil.SetLabel(label_LockDesc, info_openTermsString);
		UIUtil.SetActive(label_LockDesc, isLock);
		// Creation is allowed only for an unlocked level.
		UIUtil.SetButtonEnable(button_Create, !isLock);
	}

	// 스크롤 뷰 갱신
	private void RefreshScrollViewUI(int selectState = 0)
	{
		// Assumes the grid's children line up with the entries in lstCreateInfo.
		int maxLevel = seasonCreateInfo.lstCreateInfo.Count;

		var centerObj = null as SeasonLevelSelectListItem;

		// Looks for the item at currLevel + selectState, so currLevel 4 with selectState 1
		// searches for level 5. If none matches, centerObj is left at the last child checked.
		for (int index = 0; index < maxLevel; ++index)
		{
			centerObj = uiScrollView.grid.GetChild(index).GetComponent<SeasonLevelSelectListItem>();
			if (null == centerObj)
			{
				return;
			}

			if (centerObj.SEASON_LEVEL == currLevel + selectState)
			{
				break;
			}
		}

		// currLevel moves by selectState whether or not a matching item was found.
		currLevel += selectState;

		// Centering fires OnFinishedScrollCenter again, which resets currLevel to the level of the
		// item that ends up centered.
		uiScrollView.grid.GetComponent<UICenterOnChild>().CenterOn(centerObj.transform);
	}

	private void RefreshAutoScrollButton()
	{
		// Each arrow is hidden when the current level sits at that end of the range.
		UIUtil.SetActive(button_Left, firstLevel != currLevel);
		UIUtil.SetActive(button_Right, lastLevel != currLevel);
	}

	public void OnFinishedScrollCenter(GameObject center)
	{
		if (isFirstSetting)
		{
			// The flag is cleared before recentering, so the callback that the recentering
			// triggers takes the normal path below.
			isFirstSetting = false;
			currLevel = 4;
			RefreshListItem(currLevel);

			RefreshScrollViewUI();

			return;
		}

		var item = center.GetComponent<SeasonLevelSelectListItem>();
		if (null == item)
		{
			return;
		}

		RefreshListItem(item.SEASON_LEVEL);

		// Reports the centered level to listeners and stores it as currLevel before the arrows are
		// refreshed.
		OnSelectLevel(item.SEASON_LEVEL);

		RefreshAutoScrollButton();
	}

	public void OnSelectLevel(int level)
	{
		currLevel = level;

		if (onSelectLevel != null)
		{
			onSelectLevel(level);
		}
	}

	public void OnClickPrev()
	{
		RefreshScrollViewUI(-1);
	}

	public void OnClickNext()
	{
		RefreshScrollViewUI(1);
	}
}
