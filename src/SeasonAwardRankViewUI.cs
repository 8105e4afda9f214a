/*
 * Shows the top three players for one season award. Apply maps the award type to a group key, and
 * ApplyInfo asks the season manager's position ranking for up to three top players in that group.
 * It then hands each slot its rank and entry. A slot with no entry gets null, which clears its
 * team name and point and hides its card.
 */
using UnityEngine;

public class SeasonAwardRankViewUI : UIBase
{
	#region Using Tables
	#endregion // Using Tables
	#region Fields

	/// <summary>
	/// ApplyInfo indexes slots 0 to 2, so at least three must be wired.
	/// </summary>
	[SerializeField] AwardCardInfoUI[] uiAwardCardInfo;
	
	#endregion

	#region Properties

	SeasonManager seasonMgr{ get{ return Singleton<SeasonManager>.Inst; } }
	int userTeamID { get{ return seasonMgr.userTeamID; } }

	#endregion
	#region UseCashe
	#endregion

	#region Behaviours

	#endregion

	#region Public Methods

	public override void Init ()
	{
		base.Init ();
	}

	public override void Clear ()
	{
		base.Clear ();
	}

	public void Apply(Season.PlayerAwardType type)
	{
		switch(type)
		{
			case Season.PlayerAwardType.Best_Pitcher : ApplyInfo(type, 1); break;
			// Season_MVP uses the default group key 0, while Series_MVP fills nothing and leaves
			// the slots as they were.
			case Season.PlayerAwardType.Season_MVP : ApplyInfo(type); break;
			case Season.PlayerAwardType.Best_Batter : 	ApplyInfo(type, 2); break;
			case Season.PlayerAwardType.Series_MVP : break;
			case Season.PlayerAwardType.Best_CP : ApplyInfo(type, 3); break;
		}
	}
	#endregion

	#region Private Methods

	private void ApplyInfo(Season.PlayerAwardType type, int groupKey = 0)
	{
		var awardList = seasonMgr.playerPosRanking.GetTopPlayerList(groupKey, 3);

		// Example: if two players come back, slots 1 and 2 get data and slot 3 gets rank 3 with a
		// null entry.
		for(int i = 0; i < 3; i++)
		{
			Season.PlayerPoint info = null;
			if(i < awardList.Count)
				info = awardList[i];

			uiAwardCardInfo[i].Apply((i+1), info);
		}
	}

	#endregion

	#region Protected Methods
	#endregion

	#region Event Handlers
	#endregion

	[System.Serializable]
	public class AwardCardInfoUI
	{
		public UISprite sprite_RankBG;
		public UILabel label_Rank;
		public UILabel label_TeamName;
		public UILabel label_Point;


		public GameObject goCardRoot;
		public GameObject prefab_Card;

		int rank;
		Season.PlayerPoint info;

		public void Apply(int rank, Season.PlayerPoint info)
		{
			this.rank = rank;
			this.info = info;
			
			SetRank();
			SetTeamName();
			SetPoint();
			SetCard();			
		}

		void SetRank()
		{
			UIUtil.SetColor(sprite_RankBG,Manage.Utility.GetColorByRankBG(rank));
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(911227, rank));
		}

		void SetTeamName()
		{
			var teamName = string.Empty;
			if(info != null)
			{
				// The name is requested in Korean at full length; with no entry the label is
				// cleared.
				teamName = Manage.Utility.GetTeamNameFromID(info.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
			}

			UIUtil.SetLabel(label_TeamName, teamName);
		}

		void SetPoint()
		{
			var point = 0;
			if(info != null)
			{
				point = info.point;				
			}
			
			// A point of zero, including the null case, shows an empty label rather than 0.
			UIUtil.SetLabel(label_Point, (point != 0) ? point.ToString() : string.Empty);
		}

		void SetCard()
		{
			if(info == null)
			{
				UIUtil.SetActive(goCardRoot, false);
				return;
			}

			UIUtil.SetActive(goCardRoot, true);

			var pb = Season.Utility.GetPlayerBase(info.record);
			// If the player base lookup fails, the root stays active but the card is not
			// refreshed.
			if(pb != null)
			{
				var card = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card, false);
				if(card != null)
				{
					UIUtil.SetActive(card, true);
					card.Apply(pb);
				}
			}
		}
	}
}
