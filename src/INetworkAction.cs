using System;


/// <summary>
/// 네트워크 모듈에서 ui단에 액션을 요청하는 모듈
/// </summary>
public interface INetworkAction
{

    /// <summary>
    /// Network code calls these to drive the UI. Unlike GoToLoginScene this takes no force flag, so
    /// whether to confirm first is left to the implementer.
    /// </summary>
    void GoToMenuScene();

    /// <summary>
    /// 로그인 화면으로 이동
    /// </summary>
    /// <param name="force">치명적 에러시에는 확인창 없이 바로 인트로로 나감</param>
    void GoToLoginScene(bool force);

    /// <summary>
    /// 게임 진행 중 서버 연결이 끊어졌을때 처리
    /// </summary>
    void OnBreakGamePlay();

    /// <summary>
    /// 서버와 소켓이 끊어졌을때 재접속
    /// </summary>
    /// <param name="reconnent">완료시 접속 동작을 수행할 델리게이트 리턴</param>
    void OnReconnectMode(Action reconnent);

    /// <summary>
    /// 패킷 두번 받았을때 리턴
    /// </summary>
    void OnPacketDisorder();

    /// <summary>
    /// 캐치예외 상황 핸들링
    /// </summary>
    /// <param name="msg">터지 예외 메시지</param>
    void OnException(string msg);

    /// <summary>
    /// 어플 포커스 상황 변경 핸들링
    /// </summary>
    /// <param name="focusStatus">true 포커스 얻음, false 포커스 잃음</param>
    void OnFocusApp(bool focusStatus);

}
