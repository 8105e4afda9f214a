/*
 * Keeps a list of EventDelegate callbacks that End_Animation runs together, with methods to add
 * and remove entries. None of the methods creates the list, so when it is null every call does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectAniCheck : MonoBehaviour
{
    public List<EventDelegate>  onEvent;

    public void End_Animation()
    {
        if (null != this.onEvent)
            EventDelegate.Execute(this.onEvent);
    }

    public void AddEvent(MonoBehaviour target, string methodName)
    {
        if (this.onEvent != null)
            this.onEvent.Add(new EventDelegate(target, methodName));
    }
    public void AddEvent(EventDelegate events)
    {
        if (this.onEvent != null)
            this.onEvent.Add(events);
    }

    /// <summary>
    /// The index defaults to the first entry. An index outside the list's range makes List.RemoveAt
    /// throw.
    /// </summary>
    public void RemoveEvent(int index = 0)
    {
        if (this.onEvent != null)
            onEvent.RemoveAt(index);
    }
    public void RemoveEvent(MonoBehaviour target, string methodName)
    {
        if(this.onEvent != null)
            this.onEvent.Remove(new EventDelegate(target, methodName));
    }
    public void RemoveEvent(EventDelegate events)
    {
        if (this.onEvent != null)
            this.onEvent.Remove(events);
    }
    public void RemoveEventAll()
    {
        if(this.onEvent != null)
        {
            if (0 < this.onEvent.Count)
                this.onEvent.Clear();
        }
    }        
}
