using System;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class MatchMiniMapRunner
{
    [SerializeField]
    TweenPosition tween_Pos;
    [SerializeField]
    UILabel label_Name;
    [SerializeField]
    UILabel label_Speed;

    public List<Vector3> lstPos = new List<Vector3>();
    public Action onFinishMove;

    public GameObject go;

    float tweenTime = 0f;

    int currIdx = 0;

    public bool isPlaying = false;

    public void Init()
    {
        // Registers OnFinished as the tween's completion callback, which advances the runner along
        // lstPos one waypoint at a time.
        tween_Pos.AddOnFinished(OnFinished);
    }

    public void Apply(MatchRelayMiniMapData data)
    {
        // Null or inactive data blanks both labels instead of showing stale values.
        if (data == null || !data.isActive)
        {
            UIUtil.SetLabel(label_Name, string.Empty);
            UIUtil.SetLabel(label_Speed, string.Empty);
            return;
        }

        UIUtil.SetLabel(label_Name, data.playerBase.name);
        UIUtil.SetLabel(label_Speed, data.speed.ToString());
    }

    public void Reset()
    {
        // Blanks the labels and empties the path, so a later SetTween does nothing until new
        // waypoints are added.
        Apply(null);
        lstPos.Clear();
    }

    public void SetActive(bool bActive)
    {
        UIUtil.SetActive(go, bActive);
    }

    public void SetTween(float time)
    {
        if (lstPos != null)
        {
            if (lstPos.Count > 0)
            {
                currIdx = 0;
                // The total time is split evenly across the waypoints. For example, 6 seconds over
                // 3 points gives each leg 2 seconds.
                tweenTime = time / lstPos.Count;
                isPlaying = true;
                StartTween();
            }
        }
    }

    void StartTween()
    {
        if (lstPos.Count <= 0)
        {
            return;
        }

        tween_Pos = TweenPosition.Begin(go, tweenTime, lstPos[currIdx]);
        // currIdx now points at the next waypoint, which OnFinished uses to tell whether the path
        // is done.
        currIdx++;
    }

    void OnFinished()
    {
        // Once every waypoint has been tweened, playback stops and onFinishMove fires. Otherwise
        // the next leg starts.
        if (lstPos.Count > 0 && currIdx >= lstPos.Count)
        {
            isPlaying = false;

            if (onFinishMove != null)
            {
                onFinishMove();
            }

            return;
        }

        StartTween();
    }
}
