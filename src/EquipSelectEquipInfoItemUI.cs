using System;
using UnityEngine;

/// <summary>
/// One selectable equipment slot. A click selects it, and press-and-hold shows its tooltip.
/// </summary>
public class EquipSelectEquipInfoItemUI : UIBase
{
	/// <summary> 초대신분 아이템 선택 이벤트 액션 </summary>
	public Action<EquipBase> onSelectEquip;

	#region Properties

	/// <summary> 장비 데이터 </summary>
	public EquipBase equipBase { get; private set; }

	/// <summary> 초대신분 아이템 데이터 </summary>
	public ItemTBLData itemData { get { return this.equipBase == null ? null : this.equipBase.itemData; } }

	/// <summary> 획득한 장비 고유 식별 데이터 </summary>
	public PlayerEquipData equipData { get { return this.equipBase == null ? null : this.equipBase.equipData; } }

	/// <summary> 획득한 장비 고유 ID </summary>
	public int uID { get { return this.equipBase == null ? 0 : this.equipBase.uniqueID; } }

	/// <summary> 장비 ID </summary>
	public int itemID { get { return this.equipBase == null ? 0 : this.equipBase.itemID; } }

	/// <summary> 장비 유효 여부 </summary>
	public bool isValid { get { return this.equipBase != null && this.equipBase.isValid; } }

	#endregion // Properties

	#region Extensions

	/// <summary> 상위 종류별 표시할 컨트롤 초기화 </summary>
	public void Reset() {
		UIUtil.SetActive (this.sprite_SelectedBG, false);
	}

	/// <summary> 적용 </summary>
	public void Apply(EquipBase _eqBase) {
		// Reset runs first so the highlight is cleared even when null data makes the method return
		// early.
		this.Reset ();

		if (_eqBase == null) {
			Debug.LogError ("EquipSelectEquipInfoItemUI.Apply - unitData null");
			return;
		}

		this.equipBase = _eqBase;
		this.SetItem ();

		// Hides any tooltip left from earlier data and clears isPress, so the next click is not
		// ignored.
		this.OnReleaseEquipTooltip ();
	}

	/// <summary> 선택한 장비 아이템 정보 적용 </summary>
	void SetItem() {
		if (this.equipBase != null && this.equipBase.isValid) {

			// Shows only the first bonus stat, e.g. value 1234 gives "+name:1,234" through n0
			// grouping. addStat needs at least one entry.
			string expStr = string.Format ("+{0}:{1:n0}", Manage.Utility.GetAddStatName(equipBase.equipData.addStat[0].statType), equipBase.equipData.addStat[0].statValue);
			UIUtil.SetLabel (this.label_EquipStat, expStr);

			UIUtil.SetLabel (this.label_EquipExp, string.Empty);

			if (this.uiItemUnit != null) {
				this.uiItemUnit.SetItemIconPrefab (new UIResc (AppResc.uiItemIconCMK64), false);
				// The icon is built from itemID with a count of 1.
				this.uiItemUnit.Apply (new ItemUnit (itemID, 1), true);
				this.uiItemUnit.SetToolTip (Singleton<ItemToolTip>.Inst, false);
				this.uiItemUnit.SetViewer (new Unit.ItemUnitUI.Viewer (true, true, 0));
			}
		} else {
			Debug.LogErrorFormat("EquipSelectEquipInfoItemUI.SetItem : {0} , {1}", equipBase.uniqueID, equipBase.itemEffValue);
		}
	}

	/// <summary>  선택한 정상돌파 정보 적용 </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo) {
		if (this.isValid) {
			// Highlights when setInfo holds equipment equal to this one. An invalid slot keeps its
			// current highlight.
			this.SetSelected (setInfo.equipBase != null && this.equipBase.Equals (setInfo.equipBase));
		}
	}

	public void SetSelected(EquipUpgrade.SetInfo setInfo) {
		this.SetSelected (setInfo.IsEqurls (this.equipBase));	
	}

	/// <summary>  아이코 선택 정보 적용 </summary>
	public void SetSelected(bool bActive) {
		UIUtil.SetActive (this.sprite_SelectedBG, bActive);
	}

	/// <summary> 아이콘 선택 버튼 클릭 </summary>
	public void OnClickEquipSelect() {
		// Clicks are ignored while isPress is set by the press handler.
		if (this.isPress)
			return;

		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		if (this.onSelectEquip != null)
			this.onSelectEquip (equipBase);
	}

	/// <summary> 툴 팁 버튼 클릭 </summary>
	public void OnPressEquipTooltip() {
		if (this.uiItemUnit != null) {
			this.uiItemUnit.OnShowToolTip (this.goRootTooltip);
			// isPress is only set when an item icon exists to show the tooltip.
			this.isPress = true;
		}
	}

	/// <summary> 툴 팁 버튼 클릭 해제-메세지 지우기 </summary>
	public void OnReleaseEquipTooltip() {
		if (this.uiItemUnit != null) {
			this.uiItemUnit.OnHideToolTip ();
			this.isPress = false;
		}
	}

	#endregion // Extensions

	#region Internal Controls

	/// <summary> 초대신분 공용 프리팹 </summary>
	[SerializeField] Unit.ItemUnitUI uiItemUnit;

	/// <summary> 초대신분(특화도) 시간[경험치] 라벨 </summary>
	[SerializeField] UILabel label_EquipExp;

	/// <summary> 초대신분(특화도) 스텟[경험치] 라벨 </summary>
	[SerializeField] UILabel label_EquipStat;

	/// <summary> 선택 풀 버튼 </summary>
	[SerializeField] UISprite sprite_SelectedBG;

	/// <summary> 툴팁을 표시할 위치 </summary>
	[SerializeField] private GameObject goRootTooltip;

	/// <summary> 툴팁 손가락으로 클릭 유뮤 확인 </summary>
	public bool isPress = false;

	#endregion // Internal Controls
}
