/*
 * Displays one legend card in the list: player photo, team emblem, overall, year and name, plus a
 * progress panel handled by the nested CardStateUI. Apply(playerID) builds the player, looks up
 * cardInfo and materialInfo by legendUID, which the list sets beforehand, and then fills the
 * player info, state panel and notice mark. While a card is in Manufacture, Update polls its timer
 * every frame to rewrite the remaining-time label, and it switches the state to Complete once the
 * timer expires. A click forwards legendUID through onClickLegendCard.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Legend;

public class LegendPlayerCardItemUI : UIBase 
{
	public Action<int> onClickLegendCard;

	[Serializable]
	public class CardStateUI
	{
		[SerializeField] UISlider			uiSlider;
		[SerializeField] GameObject			go_MaterialGroup;
		[SerializeField] UILabel			label_Value;
		[SerializeField] GameObject			go_ManufactureGroup;
		[SerializeField] UILabel			label_Manufacture;
		[SerializeField] GameObject			go_CompleteGroup;
		[SerializeField] GameObject			go_CompleteEfx;
		[SerializeField] UISprite			sprite_Check;

		public MaterialInfo materialInfo = null;

		/// <summary>
		/// Does nothing while materialInfo is null. In None the slider shows the registration
		/// ratio, for example 3 of 4 gives 0.75 and the label "75". Complete and FinalComplete
		/// force 1, giving "100". Manufacture leaves the slider value as it was.
		/// </summary>
		public void Apply(CardState state)
		{
			if(materialInfo == null)	{	return;	}
			switch(state)
			{
			case CardState.None:
				{
					ActiveGroup(false, state);
					uiSlider.value = (float)materialInfo.registerCount / materialInfo.totalMaterialCount;
					break;
				}
			case CardState.Manufacture:
				{
					ActiveGroup(true, state);
					break;
				}
			case CardState.Complete:
			case CardState.FinalComplete:
				{
					ActiveGroup(true, state);
					uiSlider.value = 1f;
					break;
				}
			}
			// Only Complete gets this literal color; every other state, FinalComplete included,
			// uses entry 18 of ContentsColorTBL.
			sprite_Check.color = state == CardState.Complete ? new Color(0f, 154f/255f, 1f) : ContentsColorTBL.GetColor(18);

			// The percentage is truncated, not rounded: 0.666 becomes 66.
			UIUtil.SetLabel(label_Value, ((int)(uiSlider.value * 100)).ToString());
		}

		/// <summary>
		/// bActive swaps the material group for the manufacture group. The complete group and
		/// effect follow the two complete states, and the time label follows Manufacture alone.
		/// </summary>
		void ActiveGroup(bool bActive, CardState state)
		{
			go_MaterialGroup.SetActive(!bActive);
			go_ManufactureGroup.SetActive(bActive);
			UIUtil.SetActive(	go_CompleteGroup	, state == CardState.Complete		||		state == CardState.FinalComplete	);
			UIUtil.SetActive(	go_CompleteEfx		, state == CardState.Complete		||		state == CardState.FinalComplete	);
			UIUtil.SetActive(	label_Manufacture	, state == CardState.Manufacture										);
		}

		public void SetManufactureLabel(string time)
		{
			UIUtil.SetLabel(label_Manufacture, time);
		}
	}

	[SerializeField] CardStateUI	cardStateUI;

	[SerializeField] UITexture		texture_Emblem;
	[SerializeField] UITexture		texture_Player;
	[SerializeField] UILabel		label_Overall;
	[SerializeField] UILabel		label_Name;
	[SerializeField] UILabel		label_Year;
	[SerializeField] UISprite		sprite_NoticeMark;

	public int				legendUID = 0;
	public Legend.CardInfo	cardInfo;

	/// <summary>
	/// On expiry only cardInfo.cardState and the label change here; the panel's groups and slider
	/// are rebuilt only by a later Apply.
	/// </summary>
	public void Update()
	{
		if(cardInfo != null)
		{
			if(cardInfo.cardState == CardState.Manufacture)
			{
				string manufactureString = string.Empty;
				if(cardInfo.timer.isExpire)
				{
					cardInfo.cardState = CardState.Complete;
					manufactureString = Manage.Utility.GetString(940005);
				}
				else
				{
					// The format is chosen from the largest unit. Over 24 hours shows days, hours
					// and minutes, and over 60 minutes shows hours and minutes. Over 60 seconds
					// shows minutes, so 90 seconds left gives totalMinutes 1.5 and the minutes
					// format. At 60 seconds or less the minute count is shown as 1.
					if(24f < cardInfo.timer.totalHours)
					{
						manufactureString = string.Format( Manage.Utility.GetString(940002), cardInfo.timer.days, cardInfo.timer.hours, cardInfo.timer.minutes );
					}
					else
					{
						if(60f < cardInfo.timer.totalMinutes)
						{
							manufactureString = string.Format( Manage.Utility.GetString(940003), cardInfo.timer.hours, cardInfo.timer.minutes );
						}
						else
						{
							if(60f < cardInfo.timer.totalSeconds)
							{
								manufactureString = string.Format( Manage.Utility.GetString(940004), cardInfo.timer.minutes );
							}
							else
							{
								manufactureString = string.Format( Manage.Utility.GetString(940004), 1 );
							}
						}

					}
				}
				cardStateUI.SetManufactureLabel(manufactureString);
			}
		}
	}
	
	public void Apply(int playerID)
	{
		// If no player can be built, this returns before the lookups, so cardInfo and materialInfo
		// keep their earlier values.
		PlayerBase playerBase = PlayerFactory.BuildNewCard(playerID);	if(playerBase == null)	{	return;	}

		cardInfo = LegendManager.Inst.FindCard(legendUID);
		cardStateUI.materialInfo = LegendManager.Inst.FindMaterial(legendUID);

		ApplyPlayerInfo(playerBase);
		ApplyCardStateUI();
		ApplyNoticeMark();
	}

	#region Apply
	void ApplyPlayerInfo(PlayerBase playerBase)
	{
		ApplyEmblem(playerBase.teamID);
		Card.Utility.SetPlayerPhoto(texture_Player, UnitEnum.Size.Large, playerBase);

		UIUtil.SetLabel(label_Overall, playerBase.overall);
		UIUtil.SetLabel(label_Name, string.Format("{0} {1}", Card.Utility.GetYearText(playerBase.playerData), playerBase.name));
	}

	void ApplyEmblem(int teamID)
	{
		TeamListData teamListData = TeamListTBL.GetData(teamID);	if(teamListData == null)	{	return;	}

		UIUtil.SetTexture(texture_Emblem, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp02));
	}

	void ApplyCardStateUI()
	{
		// A card with no cardInfo is shown as None.
		CardState state = cardInfo != null ? cardInfo.cardState : CardState.None;
		cardStateUI.Apply(state);
	}

	void ApplyNoticeMark()
	{
		// A legendUID of 0 hides the mark without any lookup.
		if(legendUID == 0)	{	UIUtil.SetActive(sprite_NoticeMark, false);	return;	}

		List<PlayerMaterial> lstMaterial = LegendManager.Inst.FindMaterial(legendUID).lstPlayer;
		if(lstMaterial == null)	{	UIUtil.SetActive(sprite_NoticeMark, false);	return;	}

		// The mark shows only for a card in None that has any material either registrable or of
		// type FixEnchant. In other states every iteration is skipped and the mark is hidden.
		foreach(PlayerMaterial material in lstMaterial)
		{
			if( cardInfo.cardState != CardState.None )	{	continue;													}
			if(	material.registerState	== RegisterState.Possible )	{	UIUtil.SetActive(sprite_NoticeMark, true);	return;		}
			if(	material.cardType		== CardType.FixEnchant )	{	UIUtil.SetActive(sprite_NoticeMark, true);	return;		}
		}
		UIUtil.SetActive(sprite_NoticeMark, false);
	}
	#endregion
	#region OnClick_
	public void OnClickPlayerCard()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onClickLegendCard != null)	{	onClickLegendCard(legendUID);	}
	}
	#endregion
}
