/*
 * Shows one day's item slot: Apply fills the item icon, the Active methods toggle the check,
 * effect and block visuals, and clicks or the end of the check effect are passed on to the onClick
 * and endCheckAnimation delegates.
 */
using UnityEngine;

public class Element_Daily : UIBase
{
	[SerializeField] Unit.ItemUnitUI itemUI;

	[SerializeField] GameObject group_Animation;
	[SerializeField] GameObject group_Normal;
	[SerializeField] UILabel label_Day;
	[SerializeField] UISprite sprite_Day;
	[SerializeField] UISprite sprite_Block;

	
	public UILabel label {
		get { return label_Day; }
	}

	public UISprite sprite {
		get { return sprite_Day; }
	}

	public int day { get; set; }

	public dgOnUIEventArg1 onClick;
	public dgOnUIEvent endCheckAnimation;


	/// <summary>
	/// Hides the block sprite first; item setup and effect wiring happen only when itemUI is
	/// assigned.
	/// </summary>
	public void Apply(int itemUID, int itemCnt) {
		UIUtil.SetActive(sprite_Block, false);

		if(itemUI != null) {
			itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
			itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0));
			itemUI.Apply(new ItemUnit(itemUID, itemCnt), false);

			// 이펙트 
			var check = group_Animation.GetComponent<EffectAniCheck>();

			if(check != null) {
				// Clearing first keeps repeated Apply calls from stacking duplicate listeners.
				check.onEvent.Clear();
				check.AddEvent(this, "EndCheckAnimation");
			}
		}
	}

	public void ActiveCheck(bool active) {
		if(group_Normal != null) {
			UIUtil.SetActive(group_Normal, active);
		}
	}

	public void ActiveCheck_Effect(bool active) {
		if(group_Animation != null) {
			UIUtil.SetActive(group_Animation, active);
		}
	}

	public void ActiveBlock(bool active) {
		UIUtil.SetActive(sprite_Block, active);
	}

	public void OnClickElement() {
		if(onClick != null) {
			// Sends this element's day so one shared handler can tell the slots apart.
			onClick(day);
		}
	}

	public void EndCheckAnimation() {
		if(endCheckAnimation != null) {
			endCheckAnimation();
		}
	}

	public void SetDayActive(bool bActive=true)
	{
		UIUtil.SetActive(label_Day, bActive);
	}

}
