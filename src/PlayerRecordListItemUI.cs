using UnityEngine;
using UnitEnum;
using Unit;

/// <summary>
/// One player row of a record list: the number, the player and the record columns the list's
/// headers name. Lists of one match derive from it.
/// </summary>
public class PlayerRecordListItemUI : UIBase
{
	[SerializeField]
	protected UILabel label_Idx;
	[SerializeField]
	protected UISprite sprite_RecordBG;
	[SerializeField]
	protected UISprite sprite_Rank;
	[SerializeField]
	protected PlayerBaseUI uiPlayer;
	[SerializeField]
	protected PlayerRecordUI uiRecord;

	/// <summary>
	/// A row of a list that has no team owner: index is the row's number.
	/// </summary>
	public void Apply(int index, IRecord record, bool isPitcher)
	{
		if (isPitcher)
		{
			PitcherRecord pRecord = record as PitcherRecord;
			if (null != pRecord)
				SetPlayerInfo(pRecord.playerUID, index, 1, pRecord.position, pRecord.enchant, pRecord.rank);
		}
		else
		{
			BatterRecord bRecord = record as BatterRecord;
			if (null != bRecord)
				SetPlayerInfo(bRecord.playerUID, index, 1, bRecord.position, bRecord.enchant, bRecord.rank);
		}

		if (null != uiRecord)
			uiRecord.Apply(record);
		SetBG(index, false);
	}

	public void SetRecordType(int index, PlayerRecord recType)
	{
		if (null != uiRecord)
			uiRecord.SetType(index, recType);
	}

	/// <summary>
	/// An order above 1 hides the number with "-"; order 0 or 1 shows it.
	/// </summary>
	protected void SetPlayerInfo(int pID, int no, int order, int position, byte enchant, byte rank)
	{
		UIUtil.SetLabel(label_Idx, 1 >= order ? no.ToString() : "-");

		PlayerBase player = PlayerFactory.BuildNewCard(pID, enchant, rank);
		if (null != player && null != uiPlayer)
		{
			uiPlayer.SetPlayerName(player, NameType.Name_Only);
			uiPlayer.SetPlayerPosition((PlayerPosition)position, true);
			uiPlayer.SetPlayerEnchant(player, Size.Large);
			uiPlayer.SetPlayerRank(player, Size.Large);
		}
	}

	/// <summary>
	/// The user's team rows get their own background; the first three places their own badge
	/// colour.
	/// </summary>
	protected void SetBG(int slotNo, bool isUserTeamMark)
	{
		UIUtil.SetColor(sprite_RecordBG, isUserTeamMark ? CustomColor.Color_20 : CustomColor.Color_09);
		UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));
	}

	Color GetColorByRankBG(int rank)
	{
		switch (rank)
		{
			case 1:
				return new UIColor(170, 141, 83);
			case 2:
				return CustomColor.Color_04;
			case 3:
				return new UIColor(132, 68, 53);
		}

		return CustomColor.Color_08;
	}
}
