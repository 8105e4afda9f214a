/*
 * Fills the active-point panel. Init sets the fixed headings and the trophy block. Apply adds one
 * reward row to the scroll view for each entry of TurnVersusPointResultItemTBL, and it builds the
 * list only once, because later calls find the grid already holding children.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

/// <summary>
/// RTATのアクティブポイント情報
/// </summary>
public class TurnVersusActiveInfo : UIBase {

	[SerializeField] UILabel					label_AccumPoint;
	[SerializeField] UILabel					label_Reward;
	[SerializeField] UITexture					texture_Trophy;
	[SerializeField] UILabel					label_TrophyName;
	[SerializeField] UILabel					label_TrophyCount;
	[SerializeField] UILabel					label_TrophyDesc;
	[SerializeField] Unit.ScrollViewUI			uiScrollView;



	public override void Init() {
		base.Init();

		//見出し設定
		UIUtil.SetLabel( label_AccumPoint, 915103);
		UIUtil.SetLabel( label_Reward, 915065);
		UIUtil.SetLabel(label_TrophyDesc, 915111);
		SetTrophyInfo();


	}
	public override void Clear() {
		base.Clear();
	}

	public void Apply()
	{
		// A non-empty grid means an earlier call already built the rows, so the method returns
		// here rather than adding a second copy of them.
		if ( this.uiScrollView.grid.transform.childCount != 0)
		{
			return;
		}

		uiScrollView.RemoveAll();

		List<TurnVersusPointResultItemData> datas = TurnVersusPointResultItemTBL.GetDataList();
		
		for (int index = 0; index < datas.Count; index++)
		{
			TurnVersusActivePointRewardItem item = this.uiScrollView.AddItem<TurnVersusActivePointRewardItem>();
            
			if (item != null)
			{
				item.Init();
				item.Apply(datas[index]);
				
			}
		}
		
		uiScrollView.ResetPosition();
		uiScrollView.Reposition();
	}
	

	private void SetTrophyInfo()
	{
		//トロフィー情報
		TrophyTBLData trophy = TrophyTBL.GetDataByType(TrophyDefineType.eGCOM_TRUNBATTLE_INNING_POINT_RESULT);
		// When no trophy of this type exists, these defaults still flow into the texture and label
		// calls below, as an empty icon name and an id of 0.
		string trophyName = string.Empty;
		int trophyDesc = 0;

		if( trophy != null )
		{
			trophyName = trophy.iconName;
			trophyDesc = trophy.name;
		}


	 	UIUtil.SetTexture(texture_Trophy, Utility.GetTrophyIcon( trophyName ), false);
		UIUtil.SetLabel(label_TrophyName, Utility.GetString(trophyDesc));
		// The count label is set to "0" whatever the trophy data holds.
		UIUtil.SetLabel(label_TrophyCount, "0");

	}
}
