/*
 * Fills one award ranking panel. Apply stores the record type, sets the fixed labels and the
 * title, then places up to five ranked players from the given list into preset row slots. A row is
 * shown only when its list entry and the player base looked up from its record are both present.
 * The first row's player also gets a small card, and that player's ID is kept so a click can
 * report it through onClickPlayerDetail. An empty list hides the list group and shows the empty
 * group instead.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Unit;


public class SeasonAwardRankItemUI : UIBase
{
	//text
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_TopRank;


	//object
	[SerializeField] private GameObject go_RankingListGroup;
	[SerializeField] private GameObject go_RankingEmptyGroup;


	//ui object
	[SerializeField] private UILabel label_EmptyDesc;
	[SerializeField] private UnityEngine.GameObject go_CardDummy;
	[SerializeField] private UnityEngine.GameObject prefab_SmallCard;
	/// <summary>
	/// Both loops are fixed at five, so this array must hold five wired rows or indexing throws.
	/// </summary>
	[SerializeField] private AwardRankPlayerItemUI[] uiRankPlayer = new AwardRankPlayerItemUI[5];


	//data
	private UnitEnum.PlayerRecord currRecordType;
	/// <summary>
	/// Set only when the first-ranked player's card is built; otherwise it keeps its previous value
	/// (0 at first), and that value is what the click handler reports.
	/// </summary>
	private int playerID;


	public dgOnUIEventArg1 onClickPlayerDetail { get; set; }





	public void Apply(UnitEnum.PlayerRecord recordType, List<Season.TopRankerInfo> playerList)
	{
		currRecordType = recordType;
		// currRecordType is assigned first because SetTitle and SetPlayerListInfo both read it.
		SetDefaultUI();
		SetTitle();

		SetPlayerListInfo(playerList);
	}

	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_TopRank, Manage.Utility.GetStringFormat(900414, 1));
		UIUtil.SetLabel(label_EmptyDesc, Manage.Utility.GetString(911145));
	}

	private void SetTitle()
	{
		var awardName = Manage.Utility.GetRecordName(currRecordType);
		UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(911108, awardName));
	}

	private void SetPlayerListInfo(List<Season.TopRankerInfo> playerList)
	{
		var listCount = playerList.Count;
		if (listCount > 0)
		{
			UIUtil.SetActive(go_RankingListGroup, true);
			UIUtil.SetActive(go_RankingEmptyGroup, false);

			// Example: with three entries, rows 0 to 2 are filled if their player base is found,
			// and rows 3 and 4 are hidden; entries past index 4 are never shown.
			for (var n = 0; n < 5; ++n)
			{
				if (n < listCount)
				{
					var topRanker = playerList[n];
					if (topRanker != null)
					{
						var playerbase = Season.Utility.GetPlayerBase(topRanker.record);

						if (playerbase != null)
						{
							uiRankPlayer[n].SetActive(true);
							uiRankPlayer[n].Apply(currRecordType, playerbase, topRanker.ranking, topRanker.record, topRanker.isUserTeam);

							// Only index 0 drives the card, so if the first entry is null or has
							// no player base, no card is set and playerID keeps its old value.
							if (n == 0)
							{
								SetTopRankPlayerCard(playerbase);
							}
						}
						else
						{
							uiRankPlayer[n].SetActive(false);
						}
					}
					else
					{
						uiRankPlayer[n].SetActive(false);
					}
				}
				else
				{
					uiRankPlayer[n].SetActive(false);
				}
			}
		}
		else
		{
			UIUtil.SetActive(go_RankingListGroup, false);
			UIUtil.SetActive(go_RankingEmptyGroup, true);

			for (var n = 0; n < 5; ++n)
			{
				uiRankPlayer[n].SetActive(false);
			}
		}
	}

	private void SetTopRankPlayerCard(PlayerBase player)
	{
		if (player != null)
		{
			playerID = player.playerID;
			// Fetches a CardUI under go_CardDummy from prefab_SmallCard; the card is activated and
			// filled only if one comes back.
			var goPrefab = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_SmallCard, false);
			if (goPrefab != null)
			{
				UIUtil.SetActive(goPrefab, true);

				goPrefab.Apply(player);
			}
		}
		else
		{
			Debug.LogWarning("1등 선수 정보가 없음???");
			Debug.Break();
		}
	}

	public void OnClickValueListItem()
	{
		// Does nothing when no handler is attached.
		if (this.onClickPlayerDetail != null)
		{
			this.onClickPlayerDetail(this.playerID);
		}
	}



	/// <summary>
	/// Plain serializable row holder wired in the inspector rather than a component; SetActive
	/// toggles the root object it references.
	/// </summary>
	[Serializable]
	public class AwardRankPlayerItemUI
	{
		[SerializeField] private GameObject gameObject;
		[SerializeField] private PlayerBaseUI uiPlayerBase;
		[SerializeField] private PlayerRecordUI uiPlayerRec;
		[SerializeField] private UISprite sprite_Check;
		[SerializeField] private UISprite sprite_Rank;
		[SerializeField] private UILabel label_Rank;


		public void Apply(UnitEnum.PlayerRecord type, PlayerBase pb, int rank, IRecord record, bool userTeam)
		{
			this.uiPlayerBase.Apply(pb);

			UIUtil.SetLabel(this.label_Rank, rank);
			UIUtil.SetColor(this.sprite_Rank, Manage.Utility.GetColorByRankBG(rank));
			UIUtil.SetActive(this.sprite_Check, userTeam);

			// SetType runs before Apply so the record view has its sort mode and record type when
			// it fills.
			this.uiPlayerRec.SetType(RecordSortType.RECORD_AWARD, type);			
			this.uiPlayerRec.Apply(record);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(this.gameObject, bActive);
		}
	}

}
