using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 장면 인터페이스 클래스
/// </summary>
public class ClubInterface
{
    #region 멤버변수
    /// <summary>
    /// Yields null whenever the active scene is not the club scene. Every entry point below checks
    /// this first, so a call made from any other scene is silently dropped and nothing is sent.
    /// </summary>
    private static ClubScene        clubScene   { get { if (AppScene.sceneType != SceneType.ClubScene) return null; return AppScene.scene as ClubScene; } }
    /// <summary>
    /// Non-null only while the club scene's sub-scene manager is on Main. On any other sub-scene,
    /// or if currentObject is not a ClubMainScene, this is null and main-screen refreshes do
    /// nothing.
    /// </summary>
    private static ClubMainScene    mainScene   { get { if (clubScene == null) return null; if (clubScene.sceneMgr.currentScene != ClubSubScene.Type.Main) return null; return clubScene.sceneMgr.currentObject as ClubMainScene; } }
    private static ClubManager      clubMgr     { get { return Singleton<ClubManager>.Inst; } }
    private static NetworkManager   netMgr  { get { return Singleton<NetworkManager>.Inst; } }
    #endregion

    #region 함수
    /// <summary>
    /// C 서버 접속시 수행하는 인터페이스 함수
    /// </summary>
    public static void OnConnectCServer()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_CONNECT();
    }

    /// <summary>
    /// 클럽 입장 완료 함수
    /// </summary>
    public static void OnEnterCompelte()
    {
        // The state is switched before AdjustScene, so the relayout runs after the new state is
        // already set.
        if (clubScene == null)
            return;

        //상태 메인 전환
        clubMgr.OnStatus(ClubSceneState.Main);

        //레아아웃 재설정
        clubScene.AdjustScene();
    }

    /// <summary>
    /// 클럽 정보 수신 완료 함수
    /// </summary>
    public static void OnConnectComplete()
    {
        // The three requests go out in this order. The second and third use the club key held in
        // clubMgr.clubBase when this call is made.
        if (clubScene == null)
            return;

        //클럽 소속 기본 정보
        clubScene.sceneProtocol.OnSend_R_CLUB_MYCLUB_INFO();

        //클럽 소속 멤버 정보
        clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);

        //클럽 커뮤니티 정보
        clubScene.sceneProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubMgr.clubBase.clubKey);
    }

    /// <summary>
    /// 클럽 포인트 갱신 인터페이스 함수
    /// </summary>
    public static void RefreshClubPoint()
    {
        if (clubScene == null)
            return;

        if (mainScene == null)
            return;
        
        // The sub-scene UI can be absent even while Main is showing. In that case the point
        // refresh is skipped.
        if (mainScene.subSceneUI == null)
            return;

        mainScene.subSceneUI.RefreshInfoList();
    }

    /// <summary>
    /// 씬 이동 호출 함수
    /// </summary>
    /// <param name="sceneNo">씬 번호</param>
    /// <param name="subSceneNo">서브씬 번호</param>
    public static void OnMoveScene(int sceneNo, int subSceneNo)
    {
        // This is the one entry point with no club-scene guard, so it moves scenes from wherever
        // it is called.
        AppMove.Action(sceneNo, subSceneNo);
    }

    /// <summary>
    /// 클럽 서브 씬 이동 함수
    /// </summary>
    /// <param name="sceneState">씬 상태</param>
    public static void OnMoveSubScene(ClubSceneState sceneState)
    {
        // This follows the same order as the entry-complete step: set the state first, then adjust
        // the layout.
        if (clubScene == null)
            return;

        //상태 전환
        clubMgr.OnStatus(sceneState);

        //레이아웃 재조정
        clubScene.AdjustScene();
    }

    /// <summary>
    /// 클럽 생성 함수
    /// </summary>
    /// <param name="clubBase">클럽 정보</param>
    public static void OnClubCreate(Club.ClubBase clubBase)
    {
        if (clubScene == null)
            return;

        //전송
        clubScene.sceneProtocol.OnSend_R_CLUB_CREATE(clubBase.clubName, clubBase.description, clubBase.emblemKey, (byte)clubBase.joinType, (byte)clubBase.accessType, clubBase.nationNO);
    }

    /// <summary>
    /// 클럽 검색 함수
    /// </summary>
    /// <param name="clubName">클럽 이름</param>
    /// <param name="level">클럽 레벨</param>
    /// <param name="filterType">필터타입</param>
    /// <param name="sortType">정렬타입</param>
    /// <param name="pageNO">페이지 번호</param>
    public static void OnClubSearch(string clubName, byte level, byte filterType, byte sortType, byte pageNO)
    {
        if (clubScene == null)
            return;

        //전송
        clubScene.sceneProtocol.OnSend_R_CLUB_SEARCH(clubName, level, filterType, sortType, pageNO);
    }

    /// <summary>
    /// 클럽 가입 신청 이벤트 함수
    /// </summary>
    public static void OnClubEnter(int clubKey, string userDesc)
    {
        if (clubScene == null)
            return;

        //클럽 가입 신쳥
        clubScene.sceneProtocol.OnSend_N_CLUB_JOIN_SEND(clubKey, userDesc);
    }
    /// <summary>
    /// 클럽 가입 신청 취소 이벤트 함수
    /// </summary>
    /// <param name="clubKey">클럽 고유 번호</param>
    public static void OnClubEnterCancel(int clubKey)
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(clubKey);
    }

    /// <summary>
    /// 클럽원 보기 이벤트 함수
    /// </summary>
    public static void OnMemberView(int clubKey)
    {
        if (clubScene == null)
            return;

        //클럽 멤버 리스트
        clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubKey);
    }

    /// <summary>
    /// 클럽 가입자 승인 함수
    /// </summary>
    /// <param name="userKey">유저 고유 번호</param>
    public static void OnUserJoinConfirm(int userKey)
    {
        if (clubScene == null) return;
        if (clubMgr.myMemberInfo == null) return;

        var info = clubMgr.myMemberInfo;

        // The caller's own rank goes out with the approval, so this needs the local member record.
        // Without it the guard above returns and no request is made.
        clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(userKey, info.authLevel);
    }

    /// <summary>
    /// 클럽원 거절 이벤트 함수
    /// </summary>
    /// <param name="userKeys">유저 고유 번호 목록</param>
    public static void OnUserJoinReject(List<int> userKeys)
    {
        if (clubScene == null) return;
        if (clubMgr.myMemberInfo == null) return;

        var info = clubMgr.myMemberInfo;

        // All selected applicants are rejected in one request, together with the caller's rank. An
        // empty list is passed through as is.
        clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(userKeys, info.authLevel);
    }

    /// <summary>
    /// 클럽원 라인업 이벤트 함수
    /// </summary>
    /// <param name="userKey">유저 고유 번호</param>
    /// <param name="divisionNO">디비전 번호</param>
    public static void OnUserLineup(int userKey, byte divisionNO)
    {
        if (clubScene == null) return;

        // This goes through the global data protocol rather than the club scene's, but it still
        // only fires while the club scene is active.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userKey, divisionNO);
    }

    /// <summary>
    /// 클럽 탈퇴 이벤트 함수
    /// </summary>
    public static void OnClubQuit()
    {
        if (clubScene == null)
            return;

        //클럽 탈퇴
        clubScene.sceneProtocol.OnSend_R_CLUB_QUIT();
    }

    /// <summary>
    /// 클럽 공지 작성 이벤트 함수
    /// </summary>
    public static void OnWriteNotice(int idx, string desc)
    {
        if (clubScene == null) return;
        // Both the club record and the caller's member record are needed, because the notice
        // carries the club key and the caller's rank.
        if (clubMgr.clubBase == null) return;
        if (clubMgr.myMemberInfo == null) return;

        var clubBase  = clubMgr.clubBase;
        var clubInfo  = clubMgr.myMemberInfo;

        // The notice slot is cast to byte, so only 0 to 255 fit. In an unchecked context 256 wraps
        // to 0 and 300 wraps to 44.
        clubScene.sceneProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubBase.clubKey, clubInfo.authLevel, desc, (byte)idx);
    }

    /// <summary>
    /// 클럽 라이브톡 작성 이벤트 함수
    /// </summary>
    public static void OnWriteLiveTalk(string desc)
    {
        if (clubScene == null) return;
        if (clubMgr.clubBase == null) return;
        if (clubMgr.myMemberInfo == null) return;

        var clubBase  = clubMgr.clubBase;
        var clubInfo  = clubMgr.myMemberInfo;

        clubScene.sceneProtocol.OnSend_R_CLUB_CHAT(clubBase.clubKey, clubInfo.authLevel, desc);
    }

    /// <summary>
    /// 클럽 소식 정보 요청 이벤트 함수
    /// </summary>
    /// <param name="day">조회 기간</param>
    public static void OnRecvNewsFeedInfo(int day)
    {
        if (clubScene == null) return;
        if (clubMgr.clubBase == null) return;

        var clubBase = clubMgr.clubBase;

        clubScene.sceneProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubBase.clubKey, day);
    }

    /// <summary>
    /// 클럽 출석 보상 수령 이벤트 함수
    /// </summary>
    public static void OnDailyCheckRecv()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_RECV();
    }

    /// <summary>
    /// 클럽 출석 정보 이벤트 함수
    /// </summary>
    public static void OnDailyCheckInfo()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_INFO();
    }

    /// <summary>
    /// 클럽 수익 순위 요청 이벤트 함수
    /// </summary>
    /// <param name="pageNO">페이지 번호</param>
    public static void OnTopClubRank(int pageNO)
    {
        if (clubScene == null)
            return;

        //전송
        clubScene.sceneProtocol.OnSend_R_CLUB_TOP_RANK(pageNO);
    }

    /// <summary>
    /// 클럽 가입신청자 목록 요청 함수
    /// </summary>
    /// <param name="pageNO">페이징 번호</param>
    public static void OnClubJoinRecvList(int pageNO)
    {
        if (clubScene == null)
            return;

        // An extra guard on the manager singleton. Other methods read clubMgr without this check.
        if (clubMgr == null)
            return;

        if (clubMgr.myMemberInfo == null) 
            return;

        var info = clubMgr.myMemberInfo;

        clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_INFO(info.authLevel, pageNO);
    }

    /// <summary>
    /// 클럽 가입요청 목록 요청 함수
    /// </summary>
    public static void OnClubJoinSendList()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_INFO();
    }

    /// <summary>
    /// 클럽 초대요청 목록 요청 함수
    /// </summary>
    public static void OnClubInviteRecvList()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_INVITE_RECV_INFO();
    }

    /// <summary>
    /// 클럽원 권한 변경 이벤트 함수
    /// </summary>
    /// <param name="userKey">유저 고유 번호</param>
    /// <param name="authLevel">회원 레벨</param>
    public static void OnClubMemberAuthLevelChange(int userKey, ClubMemberLevel authLevel)
    {
        if (clubScene == null)
            return;

        // The outgoing request holds both the caller's current rank and the requested new rank for
        // the target member.
        clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(userKey, clubMgr.myMemberInfo.authLevel, authLevel);
    }

    /// <summary>
    /// 클럽원 추방 이벤트 함수
    /// </summary>
    /// <param name="userKey">유저 고유 번호</param>
    public static void OnClubMemberExpel(int userKey)
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, clubMgr.myMemberInfo.authLevel);
    }

    /// <summary>
    /// 클럽 정보 변경 요청 이벤트 함수
    /// </summary>
    /// <param name="setInfo">클럽 설정 정보</param>
    public static void OnClubInfoChange(ClubCreateBoxUI.SetInfo setInfo)
    {
        if (clubScene == null)
            return;

        // Rank, join type and access type are sent as int here, while club creation sends the same
        // two types as byte.
        clubScene.sceneProtocol.OnSend_R_CLUB_INFO_CHANGE((int)clubMgr.myMemberInfo.authLevel, setInfo.clubBase.clubName, setInfo.clubBase.description, setInfo.clubBase.emblemKey, (int)setInfo.clubBase.joinType, (int)setInfo.clubBase.accessType, setInfo.clubBase.nationNO);
    }

    /// <summary>
    /// 클럽원 온라인 유무 갱신 이벤트 함수
    /// </summary>
    public static void OnClubOnlineMember()
    {
        if (clubScene == null)
            return;

        // Online status is refreshed by requesting the whole member list again for the current
        // club key.
        clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);
    }

    /// <summary>
    /// 클럽 버프 리스트 함수
    /// </summary>
    public static void OnClubBuffList()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_BUFF_INFO();
    }

    /// <summary>
    /// 클럽 버프 장착 함수
    /// </summary>
    /// <param name="slotIdx">슬롯 번호</param>
    /// <param name="buffID">버프 ID</param>
    public static void OnClubBuffChange(int slotIdx, int buffID)
    {
        if (clubScene == null) return;
        if (clubMgr.myMemberInfo == null) return;

        // One buff is put in the slot, with the caller's rank.
        clubScene.sceneProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM((byte)clubMgr.clubBase.level, (byte)clubMgr.myMemberInfo.authLevel, (byte)slotIdx, buffID, 1);
    }

    /// <summary>
    /// 클럽 메인 씬 갱신 이벤트
    /// </summary>
    public static void RefreshMainScene()
    {
        if (clubScene == null)
            return;

        if (mainScene == null)
            return;

        mainScene.Refresh();
    }

    /// <summary>
    /// 클럽 배틀 정보 갱신 요청 인터페이스 함수
    /// </summary>
    public static void OnClubWarInfo()
    {
        if (clubScene == null)
            return;

        clubScene.sceneProtocol.OnSend_R_CLUB_BATTLE_INFO(clubMgr.clubBase.clubKey);
    }
    #endregion
}
