using System.Collections.Generic;
using UnityEngine;

public class GameNoticeData
{
    public int uid { get; private set; }
    public List<string> notice;

    public int remainTime { get; private set; }
    public int repeatTerm { get; private set; }

    public bool isRegisted = false;            // 등록되어 있는지 여부

    public ExpireTimer remainTimer = new ExpireTimer();           // 종료시간 타이머
    public ExpireTimer nextTermTimer;         // 다음 공지까지 타이머


    /// <summary>
    /// isRegisted and both timers are left untouched.
    /// </summary>
    public void Init()
    {
        uid = 0;

        if (null != notice)
        {
            notice.Clear();
        }
        else
        {
            notice = new List<string>(5);
        }

        remainTime = 0;
        repeatTerm = 0;

    }

    public void Clear()
    {
        Init();
    }

    public void SetNotice(int uid, int remainTime, int repeatTerm, List<string> notice)
    {
        this.uid = uid;
        this.remainTime = remainTime;
        this.repeatTerm = repeatTerm;
        // The caller's list is stored by reference, so a
        // later Init or Clear empties the caller's list too.
        remainTimer.Active(remainTime);

        this.notice = notice;
    }
}
