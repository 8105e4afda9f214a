using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fixed set of slots, one item per root object. Each item's selection is passed on through
/// onSelectEquip.
/// </summary>
public class EquipSelectEquipInfosWrapItemsUI : UIBase
{
	/// <summary> 초대신분 선택 이벤트 액션 </summary>
	public Action<EquipBase> onSelectEquip;

	#region Properties

	/// <summary> slot 갯수  </summary>
	public int slotCount { get
		{
			return this.object_ItemRoots == null ? 0 : this.object_ItemRoots.Length;
		}
	}

	#endregion // Properties

	#region Extensions

	public override void Init ()
	{
		base.Init ();

		if (itemEquipInfos == null)
			itemEquipInfos = new List<EquipSelectEquipInfoItemUI>();

		if (object_ItemRoots == null)
			return;

		for ( int i = 0; i < object_ItemRoots.Length; i++ ) {
			EquipSelectEquipInfoItemUI ui = UIUtil.GetPrefab<EquipSelectEquipInfoItemUI> (this.object_ItemRoots [i], new UIResc (this.itemPrefab));
			// A root whose prefab comes back null is skipped, so itemEquipInfos can be shorter
			// than slotCount.
			if (ui != null) {
				ui.onSelectEquip = OnSelectEquip;
				itemEquipInfos.Add (ui);
			}
		}
	}

	/// <summary> 리스트에 표시할 장비 표시 슬록 갯수 </summary>
	public void Apply(List<EquipBase> lstData) {
		// Hides every slot first, so slots beyond the new data stay hidden.
		this.Reset ();

		int maxCount = 0;

		if(lstData!=null)
			maxCount = lstData.Count;
		
		// At most slotCount items are shown. For example, 12 entries into 8 slots shows the first
		// 8. A null or empty list leaves every slot hidden.
		int dataCount = Mathf.Min (maxCount, this.slotCount);
		if (dataCount <= 0)
			return;
		dataCount = Mathf.Min (dataCount, this.itemEquipInfos.Count);

		int i = 0;
		while (i < dataCount) {
			this.itemEquipInfos [i].SetActive (true);
			this.itemEquipInfos [i].Apply (lstData [i]);

			i++;
		}
	}


	/// <summary> 슬롯 별 표시할 컨트를 상태 초기화 </summary>
	public void Reset() {
		if (this.itemEquipInfos != null && this.itemEquipInfos.Count > 0) {
			foreach( EquipSelectEquipInfoItemUI equipUI in this.itemEquipInfos ) {
				equipUI.SetActive( false );
			}
		}
	}

	/// <summary> 보유 상한을 넘었을때 삭제 상태 표시 </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo){
		if (this.itemEquipInfos != null && this.itemEquipInfos.Count > 0) {
			foreach (EquipSelectEquipInfoItemUI equipUI in this.itemEquipInfos) {
				equipUI.SetSelected (setInfo);
			}
		}
	}

	/// <summary> 강화할 소재 선택하기 </summary>
	public void SetSelected(EquipUpgrade.SetInfo setInfo) {
		if (this.itemEquipInfos != null && this.itemEquipInfos.Count > 0) {
			foreach (EquipSelectEquipInfoItemUI equipUI in this.itemEquipInfos) {
				equipUI.SetSelected (setInfo);
			}
		}
	}

	/// <summary>
	/// Relays the item's selection unchanged. With no handler set, the selection is dropped.
	/// </summary>
	public void OnSelectEquip(EquipBase eqListData)	{

		if( this.onSelectEquip != null )
			this.onSelectEquip(eqListData);
	}

	#endregion // Extensions

	#region Internal Controls

	/// <summary> 아이템 표시 바탕 오브젝트 </summary>
	[SerializeField] UnityEngine.GameObject[] object_ItemRoots;

	/// <summary> item 선택 그리드 </summary>
	[SerializeField] UIGrid uiGrid;

	/// <summary> 다이어리 아이템 프리팹 </summary>
	[SerializeField] UIBase itemPrefab;

	private List<EquipSelectEquipInfoItemUI> itemEquipInfos;

	#endregion // Internal Controls
}
