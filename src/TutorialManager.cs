/*
 * Tracks tutorial progress for the session. init loads one Tutorial object per table type into a
 * dictionary, ApplyComplete marks tutorials done from completed IDs, and Start and End switch
 * CurrentTutorial while sending logs and loading scenes. bCreate marks a newly created user, whose
 * in-game tutorial returns to team creation instead of the main menu. When that flag is set,
 * OnTutorialTry asks whether to play, and OnTutorial launches the match on Ok.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public int CompleteCount = 0;
    public int CurrentTutorialSubIndex = 0;
    public bool bCreate = false;
    public bool bForceTutorialTry = false;

    public Match.DataManager matchDataMgr;

    Dictionary<TutorialInfoTBL.TYPE, Tutorial> dicDatas = new Dictionary<TutorialInfoTBL.TYPE, Tutorial>();
    public TutorialInfoTBL.TYPE CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
    public int MaxCount { get { return dicDatas.Count; } }



    public void init()
    {
        // Loading happens only once; Clear empties the dictionary so that the next init reloads it
        // from the table.
        if (dicDatas.Count > 0)
            return;

        var infos = TutorialInfoTBL.GetData();

        for (int i = 0; i < infos.Count; i++)
        {
            Tutorial data = new Tutorial(infos[i]);
            // Add throws if the table lists the same type twice.
            dicDatas.Add(infos[i].type, data);
        }
    }

    public void Clear()
    {
        dicDatas.Clear();
        CompleteCount = 0;
        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
        CurrentTutorialSubIndex = 0;
        bCreate = false;
    }

    public Dictionary<TutorialInfoTBL.TYPE, Tutorial> Get()
    {
        return dicDatas;
    }

    public bool IsComplete()
    {
        // Equality with the loaded count stands for all tutorials done; with nothing loaded both
        // counts are 0, so this returns true.
        return CompleteCount == MaxCount;
    }
    public bool IsComplete(TutorialInfoTBL.TYPE type)
    {
        Tutorial data = Find(type);
        return data.bComplete;
    }

    public void OnTutorialTry()
    {
        if (bCreate)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnTutorial, NotiType.Notification, 0, 992005);
            // The flag is dropped as soon as the prompt opens, so a later call goes straight to
            // the daily check.
            bCreate = false;
            return;
        }

        // The shop popup opens when today's day of month differs from GameSetting.loginDate.
        if (DateTime.Today.Day != GameSetting.loginDate)
        {
            ShopPopUp.Open(12);
            return;
        }
    }

    void OnTutorial(MsgID id)
    {
        // Ok starts the in-game tutorial's match from the lobby; any other answer goes on to the
        // daily check.
        if (id == MsgID.Ok)
        {
            Start(TutorialInfoTBL.TYPE.InGame);
            TutorialLoader.Start(matchDataMgr, Singleton<UserBase>.Inst.TeamNo, TeamGroupTBL.GetData(Singleton<UserBase>.Inst.TeamNo).teamIsWithDH);
            AppScene.Load(SceneType.GamePlayScene);
            return;
        }

        if (DateTime.Today.Day != GameSetting.loginDate)
        {
            ShopPopUp.Open(12);
            return;
        }
    }

    public void Start(TutorialInfoTBL.TYPE contents)
    {
        if (dicDatas.ContainsKey(contents) == false)
        {
            Debug.LogErrorFormat("Tutorial does not contains key :{0}", contents);
            return;
        }

        // Each call resets the tutorial object before starting it, so Start can be repeated for a
        // tutorial already played.
        dicDatas[contents].Reset();
        dicDatas[contents].Start();

        CurrentTutorial = contents;
        CurrentTutorialSubIndex = 0;

        if (contents == TutorialInfoTBL.TYPE.Enchant)
            Log.LogSystem.OnSend_TutorialEnchant_Log(0);
        else if (contents == TutorialInfoTBL.TYPE.Roaster)
            Log.LogSystem.OnSend_TutorialRoster_Log(0);
        else if (contents == TutorialInfoTBL.TYPE.InGame)
            Log.LogSystem.OnSend_TutorialPlay_Log(0, bCreate ? TeamCreateManager.Inst.teamNo : Singleton<UserBase>.Inst.TeamNo);
    }

    public void End(TutorialInfoTBL.TYPE contents, bool bSuccess)
    {
        if (dicDatas.ContainsKey(contents) == false)
        {
            Debug.LogErrorFormat("Tutorial does not contains key :{0}", contents);
            return;
        }

        dicDatas[contents].SetEnd(true);

        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

        if (contents == TutorialInfoTBL.TYPE.InGame && bCreate)
        {   // 첫 생성자 튜토리얼 
            // 팀생성 호출
            AppScene.Load(SceneType.TeamCreateScene, 1, false);
            // Only this path sets bComplete and raises CompleteCount here; ending any other
            // tutorial just returns to the main menu.
            dicDatas[contents].bComplete = true;
            CompleteCount++;
            return;
        }

        AppScene.Load(SceneType.MainMenuScene, false);
    }

    public void ApplyComplete(int completeID)
    {
        // init makes sure the dictionary is loaded before the lookup. Unknown IDs and tutorials
        // already complete leave CompleteCount unchanged, so a repeated ID counts once.
        init();
        Tutorial tutorial = Find((TutorialInfoTBL.TYPE)completeID);

        if (tutorial == null)
            return;

        if (tutorial.bComplete == true)
            return;

        CompleteCount++;
        tutorial.bComplete = true;
    }

    public bool IsTutorial()
    {
        return CurrentTutorial != TutorialInfoTBL.TYPE.NONE;
    }

    Tutorial Find(TutorialInfoTBL.TYPE type)
    {
        Tutorial tutorial = null;
        dicDatas.TryGetValue(type, out tutorial);
        return tutorial;
    }
}
