/// <summary>
/// 모션 트리거 이벤트
/// </summary>
/// <param name="TriggerName"></param>
public delegate void MotionTriggerDelegate(string TriggerName);
