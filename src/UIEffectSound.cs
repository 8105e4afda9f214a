/// <summary>
/// The UI's sound effects (AppSound.PlayUISound). Max is the count.
/// </summary>
public enum UIEffectSound
{
	Ok,
	Cancel,
	MenuSelect,
	Card_Draft_Start,
	Card_Draft_Start1,
	Card_Draft_Start2,
	Card_Draft_Open,
	Card_Draft_Good,
	Card_Draft_Legend,
	Capsule_Result,
	Capsule_Result01,
	Capsule_Result02,
	TeamPackage,
	TeamPackage25,
	TeamPower_Increase,
	TeamPower_RankUp,
	RankUp_Start,
	RankUp_Success,
	RankUp_Fail,
	Enchant_Restore,
	Max,
}
