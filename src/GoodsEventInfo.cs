/// <summary>
/// Holds a category and an event list; Copy shares the source's list rather than duplicating it.
/// </summary>
public class GoodsEventInfo
{
    public byte category;
    public System.Collections.Generic.List<byte> eventList;

    public void Copy(GoodsEventInfo info)
    {
        category = info.category;
        eventList = info.eventList;
    }
}
