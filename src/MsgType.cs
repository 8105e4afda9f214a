
/// <summary>
/// 메시지 박스의 종류입니다.
/// </summary>
public enum MsgType
{
    /// <summary>
    /// Ok is 0, so an unset MsgType shows only the confirm button.
    /// </summary>
    Ok, // 확인 버튼만 표시하는 메시지 박스(약식, 오류 파악용)
    OkCancel, // 확인, 취소 버튼을 표시하는 메시지 박스(기본)
    OK = Ok,
    YESNO = OkCancel,
};
