/*
 * Shows the result of a player rank-up attempt. The static Open activates the UI and calls Apply,
 * which fills in the result card, the old and new overall ratings, the bonus text and the price,
 * and on success a before/after stat table; Apply also stores startTime, resPlayer and isSuccess.
 * The card effect later calls SetAnimtaionClip, and OnEvt_Animaion plays the outcome sound; both
 * read the state Apply stored. OnClickOK closes the screen only once six seconds have passed since
 * Apply.
 */
using TeamManage.Upgrade.RankUp;
using UnityEngine;

public class EffectPlayerRankUp : UIBase
{
	[SerializeField]
	private GameObject go_CardRoot;
	[SerializeField]
	private EffectRankUpCard effRankUpCard;
	[SerializeField]
	private Animation anim_Eff_Card;
	[SerializeField]
	private GameObject go_Eff_Success;
	[SerializeField]
	private GameObject go_Eff_Fail;
	[SerializeField]
	private GameObject group_SuccessInfo;
	[SerializeField]
	private GameObject[] group_SuccessStat;
	[SerializeField]
	private UILabel label_Result;
	[SerializeField]
	private UILabel label_OVR_Old;
	[SerializeField]
	private UILabel label_OVR_New;
	[SerializeField]
	private UILabel label_RankUp_Bonus_Title;
	[SerializeField]
	private UILabel label_RankUp_Bonus_String;
	[SerializeField]
	private UILabel label_PriceTitle;
	[SerializeField]
	private UILabel label_PriceValue;
	[SerializeField]
	private UILabel label_ButtonOK;

	/// <summary>
	/// Left at its default when Apply bails out early; a default DateTime is far in the past, so
	/// IsClosable would already return true.
	/// </summary>
	private System.DateTime startTime;
	/// <summary>
	/// Created by Init. Apply does nothing but close while this is null, so Init must run before
	/// Apply.
	/// </summary>
	private FrontCardItem resPlayerCard;
	private PlayerBase resPlayer;
	/// <summary>
	/// Read later by SetAnimtaionClip and OnEvt_Animaion, so it must be set by Apply before those
	/// run.
	/// </summary>
	private bool isSuccess;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_RankUp_Bonus_Title, 925565, null);
		UIUtil.SetLabel(label_PriceTitle, 933156, null);
		// The card prefab is created only on the first Init, and later calls reuse it.
		if (resPlayerCard == null)
		{
			resPlayerCard = UIUtil.GetPrefab<FrontCardItem>(go_CardRoot, AppResc.frontCardItem, false);
		}
		if (effRankUpCard != null)
		{
			// The callback reads resPlayer and isSuccess, so it gives a meaningful clip choice
			// only after Apply has stored them.
			effRankUpCard.SetAnitaionClip(SetAnimtaionClip);
		}
		UIUtil.SetLabel(label_ButtonOK, 932107, null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		// Ignores the base result and always reports true.
		base.Shuts();
		return true;
	}

	public static EffectPlayerRankUp Open(PlayerBase prevPlayer, PlayerBase resPlayer, bool isSuccess)
	{
		// If ActiveUI yields null or a destroyed object, the Unity bool test fails, Apply is
		// skipped and that value is returned unchanged. If Apply fails, the UI has already closed
		// itself and null is returned.
		EffectPlayerRankUp effectPlayerRankUp = MainUI.ActiveUI<EffectPlayerRankUp>(UI.PlayerEnchant, new UIResc("Prefab/UI/EffectPlayerRankUp"));
		if (effectPlayerRankUp && !effectPlayerRankUp.Apply(prevPlayer, resPlayer, isSuccess))
		{
			return null;
		}
		return effectPlayerRankUp;
	}

	public bool Apply(PlayerBase prevPlayer, PlayerBase resPlayer, bool isSuccess)
	{
		// resPlayer is not checked here but is dereferenced right below, so callers must pass a
		// non-null result player.
		if (prevPlayer != null && resPlayerCard != null)
		{
			// Starts the six-second window during which OnClickOK will not close the screen.
			startTime = System.DateTime.Now;
			this.resPlayer = resPlayer;
			this.isSuccess = isSuccess;
			// The bonus row is looked up by the new rank. If there is no row, control falls to
			// Close and false, after resPlayer and isSuccess have already been overwritten.
			ManageRankUpStatUpData data = ManageRankUpStatUpTBL.GetData(this.resPlayer.rank);
			if (data != null)
			{
				UIUtil.SetActive(go_Eff_Success, isSuccess);
				UIUtil.SetActive(go_Eff_Fail, !isSuccess);
				UIUtil.SetLabel(label_Result, (!this.isSuccess) ? 925569 : 925568, (!this.isSuccess) ? ContentsColorTBL.GetColor(15) : ContentsColorTBL.GetColor(22));
				resPlayerCard.Apply(this.resPlayer);
				UIUtil.SetLabel(label_OVR_Old, prevPlayer.overall);
				UIUtil.SetLabel(label_OVR_New, this.resPlayer.overall);
				UIUtil.SetLabel(label_RankUp_Bonus_String, Manage.Utility.GetString(data.rankBonusStringNo));
				// "N0" adds group separators and drops decimals, so 1234567 prints as "1,234,567"
				// under an English culture; the separator follows the current culture.
				UIUtil.SetLabel(label_PriceValue, this.resPlayer.price.ToString("N0"));
				UIUtil.SetActive(group_SuccessInfo, this.isSuccess);
				// On failure this call writes nothing, and group_SuccessInfo was just hidden, so
				// the stat rows keep whatever text they held before.
				SetSuccessStat(prevPlayer, this.resPlayer, isSuccess);
				AppSound.PlayUISound(UIEffectSound.RankUp_Start, true);
				return true;
			}
		}
		Close();
		return false;
	}

	/// <summary>
	/// lpb is the player before the rank-up and rpb the result. For each of seven rows it sets
	/// three child labels by name: ADD_ gets the stat name, SIGN_ the old value and UP_ the new
	/// value in the success color. Only lpb.isPitcher picks between batting and pitching stats;
	/// rpb's role is not checked.
	/// </summary>
	private void SetSuccessStat(PlayerBase lpb, PlayerBase rpb, bool success)
	{
		Color color = default(Color);
		if (success)
		{
			color = ContentsColorTBL.GetColor(22);
			if (!lpb.isPitcher)
			{
				UIUtil.SetLabel(group_SuccessStat[0], "ADD_BT_LCONTACT", Manage.Utility.GetString(900008), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[0], "SIGN_BT_LCONTACT", lpb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[0], "UP_BT_LCONTACT", rpb.GetStat(PlayerAddStat.B_LContact).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[1], "ADD_BT_RCONTACT", Manage.Utility.GetString(900007), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[1], "SIGN_BT_RCONTACT", lpb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[1], "UP_BT_RCONTACT", rpb.GetStat(PlayerAddStat.B_RContact).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[2], "ADD_BT_POWER", Manage.Utility.GetString(900009), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[2], "SIGN_BT_POWER", lpb.GetStat(PlayerAddStat.B_Power).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[2], "UP_BT_POWER", rpb.GetStat(PlayerAddStat.B_Power).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[3], "ADD_BT_EYE", Manage.Utility.GetString(900010), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[3], "SIGN_BT_EYE", lpb.GetStat(PlayerAddStat.B_Eye).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[3], "UP_BT_EYE", rpb.GetStat(PlayerAddStat.B_Eye).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[4], "ADD_BT_THROW", Manage.Utility.GetString(900013), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[4], "SIGN_BT_THROW", lpb.GetStat(PlayerAddStat.B_Throw).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[4], "UP_BT_THROW", rpb.GetStat(PlayerAddStat.B_Throw).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[5], "ADD_BT_DEF", Manage.Utility.GetString(900012), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[5], "SIGN_BT_DEF", lpb.GetStat(PlayerAddStat.B_Defense).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[5], "UP_BT_DEF", rpb.GetStat(PlayerAddStat.B_Defense).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[6], "ADD_BT_SPEED", Manage.Utility.GetString(900011), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[6], "SIGN_BT_SPEED", lpb.GetStat(PlayerAddStat.B_Speed).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[6], "UP_BT_SPEED", rpb.GetStat(PlayerAddStat.B_Speed).ToString(), color);
			}
			else
			{
				UIUtil.SetLabel(group_SuccessStat[0], "ADD_BT_CTRL", Manage.Utility.GetString(900001), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[0], "SIGN_BT_CTRL", lpb.GetStat(PlayerAddStat.P_Control).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[0], "UP_BT_CTRL", rpb.GetStat(PlayerAddStat.P_Control).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[1], "ADD_BT_MOVE", Manage.Utility.GetString(900002), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[1], "SIGN_BT_MOVE", lpb.GetStat(PlayerAddStat.P_Movement).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[1], "UP_BT_MOVE", rpb.GetStat(PlayerAddStat.P_Movement).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[2], "ADD_BT_POWER", Manage.Utility.GetString(900000), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[2], "SIGN_BT_POWER", lpb.GetStat(PlayerAddStat.P_Power).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[2], "UP_BT_POWER", rpb.GetStat(PlayerAddStat.P_Power).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[3], "ADD_BT_SPEED", Manage.Utility.GetString(900003), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[3], "SIGN_BT_SPEED", lpb.GetStat(PlayerAddStat.P_Speed).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[3], "UP_BT_SPEED", rpb.GetStat(PlayerAddStat.P_Speed).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[4], "ADD_BT_STAMINA", Manage.Utility.GetString(900004), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[4], "SIGN_BT_STAMINA", lpb.GetStat(PlayerAddStat.P_Stamina).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[4], "UP_BT_STAMINA", rpb.GetStat(PlayerAddStat.P_Stamina).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[5], "ADD_BT_YOUKI", Manage.Utility.GetString(900005), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[5], "SIGN_BT_YOUKI", lpb.GetStat(PlayerAddStat.P_Spirits).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[5], "UP_BT_YOUKI", rpb.GetStat(PlayerAddStat.P_Spirits).ToString(), color);
				UIUtil.SetLabel(group_SuccessStat[6], "ADD_BT_RECOVER", Manage.Utility.GetString(900006), CustomColor.Color_04);
				UIUtil.SetLabel(group_SuccessStat[6], "SIGN_BT_RECOVER", lpb.GetStat(PlayerAddStat.P_Recovery).ToString(), CustomColor.Color_07);
				UIUtil.SetLabel(group_SuccessStat[6], "UP_BT_RECOVER", rpb.GetStat(PlayerAddStat.P_Recovery).ToString(), color);
			}
		}
	}

	private void SetAnimtaionClip()
	{
		if (anim_Eff_Card)
		{
			string text = "anim_rankupsuccess_phase";
			// Rank 1 always uses "phase1" whatever the outcome. Other ranks use "phase2+" on
			// failure and "phase3+" on success, so rank 3 with success gives
			// "anim_rankupsuccess_phase3+".
			text = ((resPlayer.rank == 1) ? (text + "1") : ((!isSuccess) ? (text + "2+") : (text + "3+")));
			AnimationClip clip = anim_Eff_Card.GetClip(text);
			if (clip != null)
			{
				anim_Eff_Card.clip = clip;
				// Play, Rewind, Sample, Stop poses the card at the clip's first frame without
				// leaving it running. If the clip is missing, the Animation keeps its previous
				// clip.
				anim_Eff_Card.Play(clip.name);
				anim_Eff_Card.Rewind();
				anim_Eff_Card.Sample();
				anim_Eff_Card.Stop();
			}
		}
	}

	private void Close()
	{
		// Hides the object instead of destroying it, after Clear resets it.
		Clear();
		SetActive(false);
	}

	private bool IsClosable()
	{
		// For example, a click 5.9 seconds after Apply fails the test and is ignored; the player
		// must click again once 6.0 seconds have passed.
		return (System.DateTime.Now - startTime).TotalSeconds >= 6.0;
	}

	/// <summary>
	/// Picks the outcome sound from isSuccess as stored by the last Apply.
	/// </summary>
	public void OnEvt_Animaion()
	{
		if (isSuccess)
		{
			AppSound.PlayUISound(UIEffectSound.RankUp_Success, true);
		}
		else
		{
			AppSound.PlayUISound(UIEffectSound.RankUp_Fail, true);
		}
	}

	public void OnClickOK()
	{
		// The click sound plays even when the click is ignored because the six-second window is
		// still open.
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		if (IsClosable())
		{
			Close();
		}
	}
}
