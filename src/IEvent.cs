/// <summary>
/// Active takes a dgEventFinish callback and returns a bool; Break takes no arguments and returns
/// nothing.
/// </summary>
public interface IEvent
{
    bool Active(dgEventFinish onFinish);
    void Break();
}
