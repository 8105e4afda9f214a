/// <summary>
/// Error codes the game server answers in a reply's result (Result.server).
/// </summary>
public static partial class Protocol
{
	public enum SERVER_ERRCODE : ushort
	{
		MAIL_INVENTORY_ERROR = 40,		// 선수/스태프 보관함이 가득 참
		MAIL_RECEIVE_FULL_CHECK,		// 한 번에 받을 수 있는 수를 넘음
		MAIL_EXPIRATION_ERROR,			// 기간이 지난 우편
		MAIL_OPEN_SERVER_ERROR,			// 열어 본 상자를 담을 자리가 없음
		MAIL_REWARD_ITEM_ERROR,			// 보상 아이템이 없음
		ITEMUSE_REWARD_NOT_FOUND,		// 사용한 아이템의 보상이 없음
		ITEMUSE_USER_INVENTORY_ERROR,	// 아이템 사용 결과를 담을 자리가 없음
		NOT_ENOUGH_ITEM,				// 교환 재료 부족
		ITEMEXCHANGE_NOT_ENOUGH_INVEN,	// 교환 결과를 담을 자리가 없음
		ITEMEXCHANGE_MAX,				// 교환 횟수를 다 씀
	}
}
