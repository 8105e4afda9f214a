/// <summary>
/// Ids of system texts in the system string table (block 996300).
/// </summary>
public static class SystemMessageType
{
	/// <summary>
	/// Values run consecutively from 996301, and a new entry must not reuse an existing id. These
	/// are compile-time constants, so other assemblies see a changed value only after they are
	/// rebuilt against it.
	/// </summary>
	public const int ClubWarBoxUI_OpenState								= 996301;
	public const int ClubWarBoxUI_CloseState							= 996302;
	public const int ClubWarClubRankProgressInfoUI_Title				= 996303;
	public const int ClubWarClubRankProgressInfoUI_DetailClose			= 996304;
	public const int ClubWarClubRankProgressInfoUI_Score				= 996305;
	public const int ClubWarClubRankProgressInfoUI_DefenceWin			= 996306;
	public const int ClubWarClubRankProgressInfoUI_AttackWin			= 996307;
	public const int ClubWarClubRankProgressInfoUI_TotalWin				= 996308;
	public const int ClubWarClubRankProgressInfoUI_DefenceWinAdd		= 996309;
	public const int ClubWarClubRankProgressInfoUI_AttackWinAdd			= 996310;
	public const int ClubWarClubRankProgressInfoUI_Count1				= 996311;
	public const int ClubWarClubRankProgressInfoUI_Count2				= 996312;
	public const int ClubWarClubRankProgressInfoUI_Count3				= 996313;
	public const int ClubWarClubRankProgressInfoUI_UserRankingAll		= 996314;
	public const int ClubWarClubRankProgressInfoUI_UserRankingTitle		= 996315;
}
