/// <summary>
/// Numbered from 0 in the order listed, Detail through FriendVersus, so the order is the value.
/// </summary>
public enum ClubMemberControllMenuType
{
	Detail,         // 상세보기
	LineupView,     // 라인업보기
	Withdraw,       // 클럽탈퇴 시키기
	ModifyAuth,     // 권한 설정하기
	FriendRequest,  // 친구 요청하기
	FriendVersus,   // 이전 대전상대보기
}
