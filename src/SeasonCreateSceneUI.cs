/*
 * Panel for creating a season, holding three child panels: level select, rewards and
 * recommendations. Init loads each one from its prefab. A level chosen in the select panel is
 * passed up through onSelectLevel. ApplyBottomInfoUI then refreshes the reward and recommendation
 * panels for that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonCreateSceneUI : UIManager {
    public enum UI {
        LevelSelect,
        RewardInfo,
        RecommendInfo, 
        
        /// <summary>
        /// Max is used as the panel count in Init, so it must stay the last member.
        /// </summary>
        Max
    }

    [SerializeField] UIButton button_Create;

    public dgOnUIEvent onCreate;
    public dgOnUIEventArg1 onSelectLevel;
    
    public SeasonLevelSelectUI uiLevelSelect { get; private set; }
    public SeasonRewardInfoUI uiRewardInfo { get; private set; }
    public SeasonRecommendInfoUI uiRecommendInfo { get; private set; }

    public override void Init() {
        // Slots are allocated for every UI member before the base class initializes and the panels
        // are activated into them.
        NewBases((int)UI.Max);

        base.Init();

        uiLevelSelect = Active<SeasonLevelSelectUI>((int)UI.LevelSelect, new UIResc("Prefabs/UIBase/Season/UISeasonLevelSelect"));

        if (uiLevelSelect != null) {
            // This relays the child list's selection up to whoever set onSelectLevel.
            uiLevelSelect.onSelectLevel = OnSelectLevel;
        }

        uiRewardInfo = Active<SeasonRewardInfoUI>((int)UI.RewardInfo, new UIResc("Prefabs/UIBase/Season/UISeasonRewardInfo"));
        uiRecommendInfo = Active<SeasonRecommendInfoUI>((int)UI.RecommendInfo, new UIResc("Prefabs/UIBase/Season/UISeasonRecommendInfo"));

        UIUtil.SetButton(button_Create, true, 911005);
    }

    public override void Clear() {
        base.Clear();
    }

    public void ApplyLevelSelectUI(Season.CreateInfo info) {
        if (uiLevelSelect != null) {
            uiLevelSelect.Apply(info);
            // After the list is filled, level 4 is preselected.
            uiLevelSelect.OnSelectLevel(4);
        }
    }

    public void ApplyBottomInfoUI(int level) {
        if (uiRewardInfo != null) {
            uiRewardInfo.Apply(level);
        }

        if (uiRecommendInfo != null) {
            uiRecommendInfo.Apply(level); 
        }
    }

    public void OnCreate() {
        // The confirm sound plays even when no onCreate handler is set.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onCreate != null) {
            onCreate();
        }
    }

    public void OnSelectLevel(int level) {
        if (onSelectLevel != null) {
            onSelectLevel(level);
        }
    }
}
