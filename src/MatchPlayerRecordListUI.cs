/*
 * Shows a header row and a scrolling, pooled list of per-player match records, in either pitcher
 * or batter layout depending on recordType. Each list-taking Apply sets the column titles, returns
 * any rows already under the grid to the pool, adds one row per record, and then resets the scroll
 * view to its start. The rows and the header take their layout from the same serialized
 * recordType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchPlayerRecordListUI : UIBase
{
	public enum Type
	{
		Pitcher,
		Batter
	}
	
	[SerializeField]
	private Type				recordType = Type.Pitcher;

	[SerializeField]
    private UIScrollView		sv			= null;
    [SerializeField]
    private UIGrid				grid		= null;
    [SerializeField]
    private GameObjectPool		goPool		= null;

	[SerializeField]
	private UILabel				label_No		= null;
	[SerializeField]
	private UILabel				label_Name		= null;
	[SerializeField]
	private UILabel				label_Enchant	= null;
	[SerializeField]
	private UILabel				label_Potision	= null;
	[SerializeField]
    private UILabel[]			label_Records	= new UILabel[10];

	public override void Init()
	{
		base.Init();
		// The pool is built from the row prefab only when none was assigned in the inspector.
		if(null == goPool) goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("MatchPlayerRecordListItem_UI")), 10, 10);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Sets the titles only and leaves any rows already in the list.
	/// </summary>
	public void Apply()
	{
		SetRecordTitle();
	}

	public void Apply(List<BatterRecord> records)
	{
		SetRecordTitle();
		ClearPool();

		int slotIDX = 0;
		foreach(var e in records)
		{
			// The pre-increment numbers rows from 1, so three records get slots 1, 2 and 3.
			SetPlayerRecord(e, ++slotIDX);
			grid.Reposition();
		}
		sv.ResetPosition();
	}

	public void Apply(List<PitcherRecord> records)
	{
		SetRecordTitle();
		ClearPool();

		int slotIDX = 0;
		foreach(var e in records)
		{
			SetPlayerRecord(e, ++slotIDX);
			grid.Reposition();
		}
		sv.ResetPosition();
	}


	private void SetRecordTitle()
	{
		UIUtil.SetLabel(label_Name, 900251);
		UIUtil.SetLabel(label_Enchant, 900252);

		// The position header is written only in the batter branch; in pitcher layout it keeps
		// whatever text it already had.
		if(recordType == Type.Batter)
		{
			UIUtil.SetLabel(label_No, 900250);
			UIUtil.SetLabel(label_Potision, 900253);
            
            UIUtil.SetLabel(label_Records[0], 900115);
            UIUtil.SetLabel(label_Records[1], 900113);
            UIUtil.SetLabel(label_Records[2], 900114);
            UIUtil.SetLabel(label_Records[3], 900106);
            
            UIUtil.SetLabel(label_Records[4], 900107);
            UIUtil.SetLabel(label_Records[5], 900108);
            UIUtil.SetLabel(label_Records[6], 900110);
            UIUtil.SetLabel(label_Records[7], 900111);
            
            UIUtil.SetLabel(label_Records[8], 900117);
            UIUtil.SetLabel(label_Records[9], 900116);
        }
		else
		{
			UIUtil.SetLabel(label_No, 900254);
            
            UIUtil.SetLabel(label_Records[0], 900135);
            UIUtil.SetLabel(label_Records[1], 900133);
            UIUtil.SetLabel(label_Records[2], 900128);
            UIUtil.SetLabel(label_Records[3], 900126);
            
            UIUtil.SetLabel(label_Records[4], 900127);
            UIUtil.SetLabel(label_Records[5], 900129);
            UIUtil.SetLabel(label_Records[6], 900110);
            UIUtil.SetLabel(label_Records[7], 900112);
            
            UIUtil.SetLabel(label_Records[8], 900136);
            UIUtil.SetLabel(label_Records[9], 900137);
        }
	}

	private void SetPlayerRecord(IRecord record, int slotNo)
	{
		GameObject go = goPool.AddChild(grid.gameObject);
		if(null == go) return;

		var uiItem = go.GetComponent<MatchPlayerRecordListItemUI>();
		if(null == uiItem) return;

		// The pitcher flag comes from recordType, not from the record itself.
		uiItem.Apply(record, (recordType == Type.Pitcher) , slotNo);
	}

	private void ClearPool()
	{
		// The grid is re-laid out only when Remove reports that it took rows back.
		if(goPool.Remove(grid.gameObject))
		{
			grid.Reposition();
		}
	}
}
