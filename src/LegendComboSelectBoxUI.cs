/// <summary>
/// Fills a scrollable drop-down with the choices for one legend filter type and passes the chosen
/// row's index to the onSelectCombo subscriber. Apply empties the list, then adds one
/// LegendComboSelectListItem per table row through ApplyItem, and finally calls RefreshUI to lay
/// out the rows and decide whether scrolling is allowed. A click on any row goes through
/// OnClick_SelectComboItem to onSelectCombo. Init must run before Apply so that the scroll view's
/// object pool exists.
/// </summary>
public class LegendComboSelectBoxUI : UIBase
{
	[UnityEngine.SerializeField]	private	Unit.ScrollViewUI	scrollViewUI;
	public	dgOnUIEventArg1		onSelectCombo;

	public override void	Init()
	{
		base.Init();

		// The pool is created only when the serialized scroll view is assigned. Apply and OnClose
		// use scrollViewUI without a null check.
		if (scrollViewUI != null)	scrollViewUI.MakeGameObjectPool(4, 5);
	}

	public override void	Clear()
	{
		base.Clear();
	}

	public void	SetPanelDepth(int depth)
	{
		UIPanel	panel = this.gameObject.GetComponent<UIPanel>();
		
		if (panel != null)	panel.depth = depth;
	}

	public void	Apply(Legend.FilterType type, int selectedIndex)
	{
		scrollViewUI.RemoveAll();
		
		//따로 Legend(혹은 용병단) 필터에는 None 속성이 없음.

		byte index	= 0;
		bool isActiveNoticeMark;
		if (type == Legend.FilterType.Team)
		{
			foreach (TeamGroupData data in TeamGroupTBL.GetListDataWithoutGroup())
			{
				++index;

				isActiveNoticeMark = Manage.Utility.CheckLegendMaterialRegist(type, index);

				ApplyItem(index, selectedIndex, data.teamNameShortNo, isActiveNoticeMark);
			}
		}
		else if (type == Legend.FilterType.Position)
		{
			foreach (PlayerDefinePositionIdData data in PlayerDefinePositionIdTBL.GetDataList().Values)
			{
				++index;

				if (data.uID == (int)PlayerDefinePositionID.User)	continue;
				if (data.uID == (int)PlayerDefinePositionID.None)	continue;

				// Skipped User and None rows still advance index, and the "- 1" starts numbering
				// at 0. For example, if row one is None it uses up 1, and the next kept row gets 1
				// - 1 = 0... (2 - 1) = 1.
				isActiveNoticeMark = Manage.Utility.CheckLegendMaterialRegist(type, index - 1);
				ApplyItem((byte)(index - 1), selectedIndex, data.stringID, isActiveNoticeMark);
			}
		}
		else if (type == default(Legend.FilterType))
		{
			foreach (LegendLaunchTBLData data in LegendLaunchTBL.GetDataList())
			{
				++index;

				isActiveNoticeMark = Manage.Utility.CheckLegendMaterialRegist(type, index);

				ApplyItem(index, selectedIndex, data.stringDescID, isActiveNoticeMark);
			}
		}

		RefreshUI();
	}

	private void	ApplyItem(byte index, int selectedIndex, int stringID, bool isActiveNoticeMark)
	{
		LegendComboSelectListItem	selectListItem	= scrollViewUI.AddItem<LegendComboSelectListItem>();
		if (selectListItem != null)
		{
			selectListItem.Apply(index, selectedIndex, stringID, isActiveNoticeMark);
			// Each item reports its own index back through this method.
			selectListItem.onSelectCombo = OnClick_SelectComboItem;
		}
	}

	private void	RefreshUI()
	{
		if (scrollViewUI != null)
		{
			scrollViewUI.Reposition();
			scrollViewUI.ResetPosition();

			// Scrolling is turned on only with at least 5 rows in the grid. With 4 or fewer rows
			// the list stays fixed.
			scrollViewUI.scrollView.enabled = (scrollViewUI.grid.transform.childCount >= 5);
		}
	}

	public void	OnClick_SelectComboItem(int index)
	{
		if (onSelectCombo != null)
		{
			// The item's index is passed on unchanged. Nothing happens if there is no subscriber.
			onSelectCombo(index);
		}
	}

	public void	OnClose()
	{
		scrollViewUI.ResetPos();
		SetActive(false);
	}
}
