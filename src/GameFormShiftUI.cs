/*
 * Drives the defense-formation picker during a match: a main button that shows the current
 * formation, and a hideable list of slots for auto mode and for each formation in the stadium's
 * group. On entering the pitch-prep state, Apply builds the button and the list from the defense
 * team and the formation tables. It then calls ApplyItem, which marks the selected slot, passes
 * the formation to the game interface and redraws the button. Clicking a slot changes the
 * auto-defense setting before ApplyItem runs, so the isAuto property, which reads that setting on
 * every use, already gives the new mode. The list opens and closes through OnClickButton and
 * OnCloseList, and a RefreshShift event redraws only the main button.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFormShiftUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// 切换防守位置的唯一按钮
    /// </summary>
    [SerializeField]
    MainButton mainButton;

    /// <summary>
    /// 整個列表物件
    /// </summary>
    [SerializeField]
    GameObject object_List;

    /// <summary>
    /// 內部物件列表
    /// </summary>
    [SerializeField]
    UIGrid grid_Object;

    /// <summary>
    /// 防守陣型切換用的按鈕；[0]自動防守陣型，[1]自選防守陣型
    /// </summary>
    [SerializeField]
    GameFormShiftItem[] shiftItems;


    //------------------ get; set;
    Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.Team defenceTeam { get { return gameMgr == null ? null : gameMgr.defenseTeam; } }
    //球場的id也是group的id
    int stadiumID { get { return dataMgr.setInfo.stadiumID; } }
    /// <summary>
    /// With no defense team this counts as auto, and an opposing defense team is never auto. Only
    /// when the player's own team defends does the stored auto-defense setting decide. The value is
    /// read fresh on every use, so it follows setting changes at once.
    /// </summary>
    bool isAuto { get { return defenceTeam == null ? true : !defenceTeam.isMyTeam ? false : GameSetting.IsPlayOptionAutoDefShift; } }

    public override void Init()
    {
        base.Init();

        // Lets the game interface call Refresh under the name RefreshShift; gameMgr must already
        // exist when Init runs, because it is read here.
        gameMgr.gameInterface.AttachDelegate("RefreshShift", Refresh);
    }

    /// <summary>
    /// Full rebuild, used on entering the pitch-prep state. It expects a defense team, whose
    /// members are read here without a null check.
    /// </summary>
    public void Apply()
    {
        ApplyMainButton();

        ApplyList();

        // Apply always starts with the list closed, and ApplyItem closes it again at the end.
        if (object_List != null)
            UIUtil.SetActive(object_List, false);

        // Reselects the team's current formation so the slot highlights match it; this also sends
        // that id through OnSwitchDefenseFormation.
        ApplyItem(defenceTeam.defenseForm.formationId);
    }

    /// <summary>
    /// 主按鈕
    /// </summary>
    void ApplyMainButton()
    {
        // 目前防守陣形
        FormationData oCurrForm = null;
        if (mainButton != null )
        {
            // The stadium id doubles as the formation group id. If the table has no match,
            // oCurrForm stays null and SetFormation leaves the previous name and icon on the
            // button.
            oCurrForm = DefenseFormationTBL.GetFormationData_ByGroupID(stadiumID, defenceTeam.defenseForm.formationId);
        }

        // SetMyTeam runs after SetFormation and sets both name backgrounds again, so they are
        // correct even when SetFormation returned early on null data. SetBatterMode comes last, so
        // its group label overrides the one SetFormation wrote.
        if (mainButton != null)
        {
            // 陣型資訊
            mainButton.SetFormation(oCurrForm, isAuto);
            // 我隊顯示
                mainButton.SetMyTeam(defenceTeam.isMyTeam, isAuto);
            // 按鈕開關
            mainButton.SetEnable(defenceTeam.isMyTeam);
            // 電腦打者防守
            if (gameMgr.attackTeam.isMyTeam)
                mainButton.SetBatterMode();
        } 
    }

    /// <summary>
    /// 列表內物件
    /// </summary>
    void ApplyList()
    {
        if (shiftItems != null)
        {
            // 球場做為Group ID 取得一括表列表
            List<FormationData> formList = DefenseFormationTBL.GetDataList_ByStadium(stadiumID);
            if (formList == null)
                return;

            // Sorts ascending by orderNo through SortFormData, so slot positions follow table
            // order; for example, orderNo values 3, 1, 2 fill slots 0, 1, 2 with orders 1, 2, 3.
            formList.Sort(SortFormData);

            for (int i = 0; i < shiftItems.Length; ++i)
            {
                // Null slots are skipped and get no click handler. Slot 0 is first reset to its
                // default auto state and then, like the others, receives the formation at its
                // index.
                if (shiftItems[i] == null)
                    continue;

                // auto按鈕
                if (i == 0)
                    shiftItems[i].SetDefault();

                // Slot i takes the i-th sorted formation. A slot past the end of the list, such as
                // slots 3 and 4 when five slots meet three formations, or one whose entry has a
                // negative orderNo, is cleared with null data.
                if (i < formList.Count && formList[i].orderNo >= 0)   // order小於0的隱藏起來
                {
                    // Auto-formation data is looked up by the formation's group id and passed to
                    // the slot together with the current isAuto.
                    AutoFormationData autoFormationData = AutoDefenseFormationTBL.GetDataFromGroupID(formList[i].group_ID);
                    shiftItems[i].SetFormation(formList[i], autoFormationData, isAuto);
                }
                else
                {
                    shiftItems[i].SetFormation(null, null, false);
                }
                // This is plain assignment, not +=, so repeated Apply calls leave one handler per
                // slot.
                shiftItems[i].onClickItem = new System.Action<int>(OnClickItem);
            }

            if (grid_Object != null)
            {
                // Forces the grid to lay out its children again now that slots may have been
                // emptied or filled.
                grid_Object.repositionNow = true;
                grid_Object.Reposition();
            }
        }
    }

    /// <summary>
    /// 啟閉按鈕開關
    /// </summary>
    /// <param name="bEnable"></param>
    public void SetEnable(bool bEnable)
    {
        if (mainButton != null)
            mainButton.SetEnable(bEnable);
    }

    /// <summary>
    /// 點下列表內物件
    /// </summary>
    public void OnClickItem(int formID)
    {
        // 自動防守陣型
        if (formID == 0)
        {
            // Id 0 selects auto mode, and the setting is written only when it differs. The change
            // must happen before ApplyItem, whose isAuto reads the setting.
            if (!GameSetting.IsPlayOptionAutoDefShift)
                GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefShift, true);
        }
        // 剩餘隊形
        else if (formID > 0)
        {
            // Any positive id is a manual formation and turns auto mode off; a negative id leaves
            // the setting as it is.
            if (GameSetting.IsPlayOptionAutoDefShift)
                GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefShift, false);
        }

        // 切換陣型
        ApplyItem(formID);
    }

    /// <summary>
    /// Slot 0 is selected exactly when isAuto is true. Any other slot is selected only when isAuto
    /// is false and its formID equals formID. For example, with auto off and formID 5, only the
    /// slot holding formation 5 is selected; with auto on, only slot 0 is selected, whatever formID
    /// is.
    /// </summary>
    void ApplyItem(int formID)
    {
        for(int i = 0; i < shiftItems.Length; ++i)
        {
            if (shiftItems[i] != null)
            {
                // auto部分
                shiftItems[i].SetSelected(i == 0 ? isAuto : !isAuto && formID == shiftItems[i].formID ? true : false);

                shiftItems[i].SetAuto(isAuto);
            }
        }

        // The chosen id, 0 for auto, goes to the game interface before the main button is redrawn
        // from the defense team's formation.
        gameMgr.gameInterface.OnSwitchDefenseFormation(formID);
        ApplyMainButton();
        OnCloseList();
    }

    /// <summary>
    /// 關閉列表
    /// </summary>
    public void OnCloseList()
    {
        if (object_List != null)
            UIUtil.SetActive(object_List, false);
    }

    /// <summary>
    /// mainButton按下去
    /// </summary>
    public void OnClickButton()
    {
        // Toggles list visibility; in this class it is the only call that can show the list.
        if (object_List != null)
            UIUtil.SetActive(object_List, !object_List.activeSelf);
    }

    /// <summary>
    /// 排序陣形表順序
    /// </summary>
    /// <param name="lhs"></param>
    /// <param name="rhs"></param>
    /// <returns></returns>
    int SortFormData(FormationData lhs, FormationData rhs)
    {
        // Comparer for List.Sort, ascending by orderNo. Equal orders return 0, and List.Sort does
        // not keep such entries in their original relative order.
        if (lhs.orderNo > rhs.orderNo)
            return 1;
        else if (lhs.orderNo < rhs.orderNo)
            return -1;

        return 0;
    }
    /// <summary>
    /// 更新
    /// </summary>
    public void Refresh(object[] args)
    {
        // Redraws only the main button; the slots and the list keep their current state.
        ApplyMainButton();
    }

    //----------------- override
    public void OnEnter(Match.StateType state)
    {
        // SetActive(state) decides visibility first, and nothing else runs while the UI is hidden.
        SetActive(state);
        if (isActive == false)
            return;

        // Only pitch prep rebuilds and enables the UI. The other visible pitch states keep the
        // last layout but close the list and disable the main button.
        if (state == Match.StateType.PitchAndSteal)      // 準備投球
        {
            Apply();
            SetEnable(true);
        }
        else
        {
            // 將list關掉
            OnCloseList();

            // 半自動化關掉
            SetEnable(false);
        }
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {

    }

    public void SetActive(Match.StateType state)
    {
        bool active = false;

        // The UI is visible only in the pitch-sequence states below, and hidden in all of them
        // when gameMgr.isHomerun is set; any other state hides it.
        switch (state)
        {
            case Match.StateType.PitchAndSteal:     // 準備投球
            case Match.StateType.ThrowWait:         // 投球等待
            case Match.StateType.ThrowStart:        // 投球開始
            case Match.StateType.Throw:             // 投球中
            case Match.StateType.Hit:               // 擊球
            case Match.StateType.ThrowEnd:          // 投球結束
            case Match.StateType.Hold:              // 投了一半的等待狀態
            case Match.StateType.Control:           // 一對一操控
            case Match.StateType.ControlEnd:        // 一對一操控結束
                // Hidden in a homerun game even in the pitch states.
                active = !gameMgr.isHomerun;
                break;
        }
        
        // Calls the bool overload, not this method.
        SetActive(active);
    }

    /// <summary>
    /// Serialized group of the main button's widgets; every member is null-checked before use, so
    /// any of them may be left unassigned.
    /// </summary>
    [System.Serializable]
    public class MainButton
    {
        /// <summary>
        /// 按鈕啟用及圖片背景
        /// </summary>
        public UIButton button_Object;

        /// <summary>
        /// 按鈕背景object
        /// </summary>
        public UISprite sprite_Button;
        
        /// <summary>
        /// 按鈕icon
        /// </summary>
        public UISprite sprite_Icon;

        /// <summary>
        /// 用於表示自選及auto的不同背景
        /// </summary>
        public UISprite sprite_NameBG_A;

        /// <summary>
        /// 用於表示自選及auto的不同背景
        /// </summary>
        public UISprite sprite_NameBG_N;

        /// <summary>
        /// 有時可能會有都不選陣型情況, 需要group欄位
        /// </summary>
        public UILabel label_GroupName;

        /// <summary>
        /// form的名稱
        /// </summary>
        public UILabel label_FormName;
        
        /// <summary>
        /// 啟閉按鈕開關
        /// </summary>
        /// <param name="bEnable"></param>
        public void SetEnable(bool bEnable)
        {
            if (button_Object != null)
                UIUtil.SetButtonEnable(button_Object, bEnable);

            // The background sprite is hidden together with disabling the button.
            if (sprite_Button != null)
                UIUtil.SetActive(sprite_Button, bEnable);
        }

        /// <summary>
        /// 設定是否為我隊，非我隊為自選
        /// </summary>
        /// <param name="bMyTeam"></param>
        public void SetMyTeam(bool bMyTeam, bool bAuto)
        {
            // Exactly one of the two backgrounds is shown: A only for the player's team in auto
            // mode, N in every other case.
            if (sprite_NameBG_A != null)
                UIUtil.SetActive(sprite_NameBG_A, bMyTeam && bAuto);
            if (sprite_NameBG_N != null)
                UIUtil.SetActive(sprite_NameBG_N, !bMyTeam || !bAuto);  // 若是非我隊則直接啟用自選
        }

        /// <summary>
        /// 資訊秀出
        /// </summary>
        /// <param name="formData"></param>
        /// <param name="isAuto"></param>
        public void SetFormation(FormationData formData, bool isAuto)
        {
            // On null data nothing changes, including the backgrounds and the group label.
            if (formData == null)
                return;

            // form名稱
            if (label_FormName != null)
                UIUtil.SetLabel(label_FormName, Manage.Utility.GetString(formData.formNameID));

            // icon圖片
            if (sprite_Icon != null)
                UIUtil.SetSprite(sprite_Icon, formData.mapIcon);

            // group名稱,and否則顯示出自動防守陣形字串
            if (sprite_NameBG_N != null)
                UIUtil.SetActive(sprite_NameBG_N, !isAuto);

            if (sprite_NameBG_A != null)
                UIUtil.SetActive(sprite_NameBG_A, isAuto);

            // The group label gets one of two fixed ids, chosen by isAuto.
            if (label_GroupName != null)
                UIUtil.SetLabel(label_GroupName, isAuto ? 910067 : 910068);
        }

        /// <summary>
        /// 電腦打者防守時封包無防守陣型id及group_id
        /// </summary>
        public void SetBatterMode()
        {
            // Replaces the group label with another fixed id; ApplyMainButton calls this after
            // SetFormation when the attacking team is the player's.
            if (label_GroupName != null)
                UIUtil.SetLabel(label_GroupName, 910122);
        }
    }
}
