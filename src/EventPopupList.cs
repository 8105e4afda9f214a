/*
 * Builds the event popup list from network packets, one entry per BuildEventPopup call. Fields are
 * read in a fixed order that must match the packet layout. Each entry gets a running index from a
 * counter that Cleanup resets. Each entry also copies the list's current isupcomming value, so
 * that value must be set before reading.
 */
using Manage;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class EventPopupList
{
    public List<EventPopupData> events
    {
        get;
        private set;
    }
    private int index;
    public int isupcomming;
    public void Cleanup()
    {
        // Resets both the list and the running index, so indices restart at 0.
        events = new List<EventPopupData>();
        index = 0;
    }

    public void BuildEventPopup(PacketRead reader)
    {
        // events stays null until Cleanup or the first build.
        if (this.events == null)
        {
            events = new List<EventPopupData>();
        }
        EventPopupData eventPopupData = new EventPopupData();
        eventPopupData.eventType = reader.ReadByte();
        eventPopupData.expireSecond = reader.ReadInt32();
        eventPopupData.title = reader.ReadString();
        eventPopupData.desc = reader.ReadString();
        eventPopupData.mainLink = reader.ReadUInt16();
        eventPopupData.subLink = reader.ReadUInt16();
        eventPopupData.url = reader.ReadStringA();
        eventPopupData.index = this.index++;
        eventPopupData.isupcomming = this.isupcomming;
        this.events.Add(eventPopupData);
    }
}
