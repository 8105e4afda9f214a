/*
 * Shows one player card in an auction lineup slot. Apply creates a CardUI from the prefab under
 * the card root when a player is given, routes its click and press events to this item's
 * onClickCard and onPressCard delegates, then fills and shows or hides the slot labels. The
 * playerBase, uniqueID and playerID properties read through that card and return null or 0 until
 * it exists. SetSelected needs the card from Apply.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Manage;

public class AuctionLineupCardItemUI : UIBase
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;

	[SerializeField] UILabel label_LineupPosition;
	[SerializeField] UILabel label_SlotNo;
	[SerializeField] UISprite label_SlotNoBG;
	[SerializeField] GameObject goCardRoot;
	[SerializeField] GameObject prefab_Card;

	[SerializeField][Header("Line")] PlayStyleLineGroupUI lineGroup;
	
	CardUI uiCard;

	public PlayerBase playerBase { get { return uiCard ? uiCard.playerBase : null; } }
	public int uniqueID { get { return uiCard ? uiCard.uniqueID : 0; } }
	public int playerID { get { return uiCard ? uiCard.playerID : 0; } }

	public void Apply(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		if (player != null)
		{
			uiCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card);
			uiCard.Apply(player);
			uiCard.onClick = new CardUI.dgOnClickCard(OnClickCard);
			uiCard.onPressEvent = new CardUI.dgOnClickCard(OnPressCard);
		}

		SetLineupInfo(setInfo, player);
		SetNameDeco(player);
	}

	void SetLineupInfo(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		if (player.IsPitcher())
		{
			// Pitchers number by pitcherIndex plus one in lineup type 0 and by batterIndex plus
			// one otherwise; pitcherIndex 2 shows "3".
			switch(setInfo.lineupType)	
			{
				case 0:
					UIUtil.SetLabel(label_SlotNo, (player.pitcherIndex + 1).ToString());
					break;
					
				default:
					UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());
					break;
			}
			UIUtil.SetLabel(label_LineupPosition, GetLineupItemPitcherName(player.pitcherIndex));
			return;
		}

		// A batter shows its one-based order, so batterIndex 0 shows "1", with the English
		// position name.
		UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());
		UIUtil.SetLabel(label_LineupPosition, Utility.GetPositionNameENG(player.batterPosition));
		
	}

	void SetNameDeco(PlayerBase player)
	{
		if (player.IsPitcher())
		{
			// Pitcher indexes 0 to 4 keep the number badge and shift the position label to x 7.
			// Index 5 and up hide the badge and centre the label at x 0.
			if (player.pitcherIndex < 5)
			{
				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7f, 1f, 0f);
				}
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);
			}
			else
			{
				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0f, 1f, 0f);
				}
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);
			}
		}
		else
		{
			// The batter rule is the same with a cutoff of 9, so indexes 0 to 8 keep the badge.
			if (player.batterIndex < 9)
			{
				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7f, 1f, 0f);
				}
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);
			}
			else
			{
				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0f, 1f, 0f);
				}
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);
			}
		}
	}

	public void SetLine(bool isActive)
	{
		if (null != lineGroup)
		{
			lineGroup.Init();
			lineGroup.SetLine(isActive);
		}
	}
	public void SetEndLine(bool isActive)
	{
		if (null != lineGroup)
		{
			lineGroup.Init();
			lineGroup.SetEndLine(isActive);
		}
	}
	
	/// <summary>
	/// Indexes 0 to 4 share one string and 5 to 10 each get their own. Any other index gets
	/// "DEFENSE".
	/// </summary>
	string GetLineupItemPitcherName(int slotIndex)
	{
		switch (slotIndex)
		{
			case 0: 
			case 1: 
			case 2:
			case 3: 
			case 4: 
				return Utility.GetString(900026); // 선발투수

			case 5: return Utility.GetString(900034);
			case 6: return Utility.GetString(900035);
			case 7: return Utility.GetString(900036);
			case 8: return Utility.GetString(900037);
			case 9: return Utility.GetString(900038);
			case 10: return Utility.GetString(900028);

			default: return "DEFENSE";
		}
	}

	public void SetSelected(LineupBoxSetInfo setInfo)
	{
		// Clearing first keeps a card with no positive player ID unselected. Otherwise the card is
		// marked when selPlayers holds its ID.
		uiCard.SetSelected(false, Card.SelectType.Dest);
		if (playerID > 0)
		{
			uiCard.SetSelected(setInfo.selPlayers.Contains(playerID), Card.SelectType.Dest);
		}
	}

	/// <summary>
	/// Passes the card's value on only when a listener is set.
	/// </summary>
	void OnClickCard(int _playerID)
	{
		if (onClickCard != null)
		{
			onClickCard(_playerID);
		}
	}

	void OnPressCard(int uID)
	{
		if (onPressCard != null)
		{
			onPressCard(uID);
		}
	}
}
