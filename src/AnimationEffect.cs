/*
 * Registers each listed clip on the Animation component at Awake, then queues them all DelayTime
 * seconds after the object is enabled; disabling stops playback, and destroying also cancels a
 * delayed start that has not yet run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationEffect : MonoBehaviour
{
    public List<AnimationClip> cliplist = new List<AnimationClip>();
    public float DelayTime = 0.0f;
    public Animation anim = null;

    public void Awake()
    {
        for (int index = 0; index < cliplist.Count; ++index)
        {
            anim.AddClip(cliplist[index], cliplist[index].name);
        }
    }

    void Play()
    {
        for (int index = 0; index < cliplist.Count; ++index)
        {
            // CompleteOthers makes each queued clip wait for the ones before it, so the clips play
            // one after another in list order.
            anim.PlayQueued(cliplist[index].name, QueueMode.CompleteOthers);
        }
    }

    void OnEnable()
    {
        Invoke("Play", this.DelayTime);
    }

    void OnDisable()
    {
        anim.Stop();
    }

    void OnDestroy()
    {
        anim.Stop();
        CancelInvoke();
    }
}
