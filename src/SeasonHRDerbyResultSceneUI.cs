/*
 * Builds the home run derby result screen from two serializable groups. TitleGroup creates a match
 * title child and writes the heading and the season subtitles. RewardGroup fills the outcome
 * reward frame and the home run count reward frame. Init must run first, since it creates the
 * title child and sets the fixed labels. Apply then reads the season manager and hands both groups
 * their data. The screen's action button runs onAction, which the result scene points at its next
 * page step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonHRDerbyResultSceneUI : UIBase {
    [SerializeField] private Unit.StringUIs  unit_strings;

    [SerializeField] private TitleGroup  group_title;
	
    [SerializeField] private RewardGroup  group_reward;

    public dgOnUIEvent  onAction;


    public override void Init()
    {
        base.Init();
        this.unit_strings.Apply(0, 911718); //閉じる
        this.unit_strings.Apply(1, 911717); //結果表示Top

        this.group_title .Init();
        this.group_reward.Init();
    }

    public override void Clear()
    {
                this.group_title .Clear();
                this.group_reward.Clear();
        base.Clear();
    }

    public void Apply(SeasonManager sMgr)
    {
        this.group_title .ApplyTitle (sMgr);
        this.group_reward.ApplyReward(sMgr);
    }

    public void OnAction()
    {
        if (null != this.onAction) {
            this.onAction();
        }
    }


    [Serializable]
    public class TitleGroup {
        [SerializeField] private GameObject    root_object;

        [SerializeField] private MatchTopTitleUI    prefab_object;


        public MatchTopTitleUI  uiObject
        { get; private set; }

        public bool  isValid
        { get {
            // True only between an Init that found a root object and the next Clear.
            return (null != this.uiObject) ? true : false;
        } }
        

        public void Init()
        {
            // Without a root object no child is made, and ApplyTitle later returns at once.
            if (null != this.root_object) {
                this.uiObject = UIBase.MakeUI<MatchTopTitleUI>(
                    this.root_object,
                    new UIResc("UI/Capsule/MatchTopTitleUI", this.prefab_object)
                );
            }
        }

        public void Clear()
        {
            if (null != this.uiObject) {
                this.uiObject.Clear();
                // Set to null so that isValid turns false and a later ApplyTitle does nothing
                // until Init runs again.
                this.uiObject = null;
            }
        }

        public void ApplyTitle(SeasonManager  sMgr)
        {
            if (null == this.uiObject) {
                return;
            }

            // Difficulty data keyed by season level supplies the game count and the name string
            // for the subtitles; if none is found, the main title and subtitles are left as they
            // were.
            var sDifficult = Season.Utility.GetSeasonDifficultData(sMgr.seasonLevel);
            if (null == sDifficult) {
                return;
            }


            this.uiObject.ApplyMainTitle(
                Manage.Utility.GetString(911716), //ホームランダービー結果
                null
            );
            this.uiObject.ApplySubTitle(
                Manage.Utility.GetStringFormat(911142, sDifficult.gameCount),                                                  //シーズン{0}
                Manage.Utility.GetStringFormat(911036, Manage.Utility.GetString(sDifficult.nameStringID))                   //キャリアモード［{0}］
            );
        }
    }

    [Serializable]
    public class RewardGroup {
        [SerializeField] private UILabel  label_title;
        [SerializeField] private UILabel  label_count;
        [SerializeField] private UILabel  label_deco;

        [SerializeField] private MatchRewardViewFrameUI  frame_result;

        [SerializeField] private MatchRewardViewFrameUI  frame_count;


        public  void  Init()
        {
            UIUtil.SetLabel(this.label_title, 911719, CustomColor.Color_09); //報酬
            UIUtil.SetLabel(this.label_deco, 911722, CustomColor.Color_20); //well done
            if (null != this.frame_result) {
                this.frame_result.SetTitle(911720); //勝敗報酬
            }
            if (null != this.frame_count) {
                this.frame_count.SetTitle(911721); //本日の成績による追加報酬
            }
        }

        public void Clear()
        {
        }

        public void ApplyReward(SeasonManager  sMgr)
        {
            // The outcome title is written before the rewards, and it replaces the frame title set
            // in Init.
            SetResultTitle(sMgr.hrDerbyMgr.info.resultRound);
            SetResultReward(sMgr);
            SetHRCountReward(sMgr);
        }
        private void SetResultTitle(int  resultRound)
        {
            var text_id = 0;
            // Cmp, NG and Ongoing or Continue each get their own title, and every other value
            // falls back to 911730.
            switch(resultRound)
            {
                case (int)SeasonHomerunResult.Cmp:
                    text_id = 911731;
					break;
                case (int)SeasonHomerunResult.NG:
                    text_id = 911726;
					break;
                case (int)SeasonHomerunResult.Ongoing:
                case (int)SeasonHomerunResult.Continue:
                    text_id = 911725;
					break;
                default:
                    text_id = 911730;
					break;
            }

                           this.frame_result.SetTitle(text_id);
        }
        private void SetResultReward(SeasonManager  sMgr)
        {
            if (null != this.frame_result) {
                // Starts from a new item unit so that a missing reward table still reaches the
                // itemID check; only a positive itemID shows the item, and otherwise string 911163
                // is shown instead.
                var reward = new global::ItemUnit();
                var rewards = SeasonHomerunResultRewardTBL.GetData(sMgr.seasonLevel);
                if (null != rewards) {
                    reward = rewards.GetRoundReward(sMgr.hrDerbyMgr.info.resultRound);
                }

                if (0 < reward.itemID) {
                    this.frame_result.SetItemValue(reward);
                }
                else {
                    this.frame_result.SetItemValue(911163);
                }
            }
        }
        private void SetHRCountReward(SeasonManager  sMgr)
        {
            // The raw home run count is shown in the label and is also the key for the count
            // reward lookup.
            var value = sMgr.hrDerbyMgr.info.homerunCount;
                        UIUtil.SetLabel(this.label_count, value, CustomColor.Color_20);
            
            if (null != this.frame_count) {
                var rewards = SeasonHomerunNumberRewardTBL.GetData(sMgr.seasonLevel);
                // GetRewards fills items through ref; a missing table, a null list or an empty
                // list all fall back to string 911163.
                List<ItemUnit> items = null;
                if (null != rewards) {
                    rewards.GetRewards(value, ref items);
                }
                if (null == items || 0 >= items.Count) {
                    this.frame_count.SetItemValue(911163);
                }
                else {
                    this.frame_count.SetItemValue(items);
                }
            }
        }
    }
}
