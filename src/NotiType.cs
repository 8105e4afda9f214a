/// <summary>
/// Notification kinds: Notification is 0, Question is 1 and Alert is 2.
/// </summary>
public enum NotiType
{
	Notification = 0,
	Question = 1,
	Alert = 2,
}
