/*
 * Runs the equipment combine screen. Three slots show the chosen material items, and four toggles
 * show the range of ranks the result can have. Apply(setInfo) fills the slots from the selection
 * and works out that rank range from the summed mix values. If an effect was playing, it first
 * rewinds the animation to its first frame. OnSelectEquip puts an item into the first empty slot.
 * OnCombinePlay stores the result equipment and starts the animation; when endAniCheck fires
 * OnEndCombinePlay, a result dialog opens and onEndCombinePlay is called. Clear empties every slot
 * and drops the end-of-animation handlers.
 */
using System;
using System.Text;
using Unit;
using UnityEngine;

/// <summary>
/// 장비 조합 연출 UI
/// </summary>
public class EquipCombineMainUI : UIBase
{
    /// <summary>
    /// One slot. Its only state is whether label_NoneSelect is visible, so filled versus empty is
    /// read back from the UI itself.
    /// </summary>
    [Serializable]
    public class EquipItemUI
    {
        #region Private Variables
        [SerializeField]
        private UILabel label_NoneSelect;
        [SerializeField]
        private ItemIconUI unit_ItemIcon;
        [SerializeField]
        private UILabel label_ItemName;
        [SerializeField]
        private UILabel label_ItemStat;
        #endregion //Private Variables

        #region Public
        /// <summary>
        /// 선택 했는지 체크
        /// </summary>
        public bool isSelected
        {
            get
            {
                // A slot with no placeholder label always counts as empty, so OnSelectEquip would
                // keep choosing it.
                return null != label_NoneSelect && !label_NoneSelect.gameObject.activeSelf;
            }
        }

        /// <summary>
        /// 지정
        /// </summary>
        /// <param name="itemID"></param>
        public void Apply(int itemID)
        {
            // An id of zero or below, or a failed item or equip lookup, falls through to the empty
            // state at the bottom.
            if (0 < itemID)
            {             
                ItemTBLData itemData = Manage.Utility.GetItemData(itemID);
                PlayerEquipData equipData = null;
                Manage.Utility.GetEquipData(itemID, out equipData);

                if (null != itemData && null != equipData)
                {
                    UIUtil.SetActive(label_NoneSelect, false);
                    UIUtil.SetActive(unit_ItemIcon, true);
                    UIUtil.SetActive(label_ItemName, true);
                    UIUtil.SetActive(label_ItemStat, true);

                    if (null != unit_ItemIcon)
                        unit_ItemIcon.Apply(itemID, true);

                    if (null != label_ItemName)
                        UIUtil.SetLabel(label_ItemName, itemData.GetItemName(), null);

                    if (null != label_ItemStat)
                    {
                        StringBuilder strBuffer = new StringBuilder();
                        strBuffer.Length = 0;
                        // Only stats with a positive value are listed, with newlines between them;
                        // stats valued 5, 0 and 3 give two lines.
                        for (int i = 0; equipData.addStat.Length > i; ++i)
                        {
                            if (0 < equipData.addStat[i].statValue)
                            {
                                if (0 < strBuffer.Length)
                                    strBuffer.Append(System.Environment.NewLine);
                                strBuffer.AppendFormat("{0}: {1}", Manage.Utility.GetAddStatName(equipData.addStat[i].statType), equipData.addStat[i].statValue);
                            }
                        }
                        UIUtil.SetLabel(label_ItemStat, strBuffer.ToString(), null);
                    }
                    // Returning here keeps the empty-state block below from hiding what was just
                    // shown.
                    return;
                }
            }

            UIUtil.SetActive(label_NoneSelect, true);
            UIUtil.SetActive(unit_ItemIcon, false);
            UIUtil.SetActive(label_ItemName, false);
            UIUtil.SetActive(label_ItemStat, false);
        }
        #endregion //Public
    }

    public override void Init()
    {
        base.Init();

        // Fills entries 0 to 8 of string_Static, so that array needs at least nine entries.
        Unit.StringUIs.SetLabel(this.string_Static, 0, 929024);//합성하다
        Unit.StringUIs.SetLabel(this.string_Static, 1, 929032);//합성장비

        Unit.StringUIs.SetLabel(this.string_Static, 2, 929124);
        Unit.StringUIs.SetLabel(this.string_Static, 3, 929124);
        Unit.StringUIs.SetLabel(this.string_Static, 4, 929124);
        Unit.StringUIs.SetLabel(this.string_Static, 5, 929126);

        Unit.StringUIs.SetLabel(this.string_Static, 6, 929127);
        Unit.StringUIs.SetLabel(this.string_Static, 7, 929128);

        Unit.StringUIs.SetLabel(this.string_Static, 8, 929125);//예상 랭크

        // Clear removes this handler later through onEvent.Clear.
        if(null != this.endAniCheck)
        this.endAniCheck.AddEvent(this, "OnEndCombinePlay");
    }

    public override void Clear()
    {
        // Empties the slots before the base class clears up.
        Reset();

        base.Clear();

        if(null != this.endAniCheck )
            this.endAniCheck.onEvent.Clear();
    }

    /// <summary>
    /// 초기화 하기
    /// </summary>
    private void Reset()
    {
        for (int i = 0; ui_EquipItems.Length > i; ++i)
            SetEquipItem(i, 0);
    }

    /// <summary>
    ///  애니메이션 실행
    /// </summary>
    /// <param name="_equipData"></param>
    public void OnCombinePlay(EquipBase _equipData)
    {
        // The stored result is read later by OnEndCombinePlay and combineUID. isEffectPlay is set
        // even when there is no animation.
        equipData = _equipData;

        if (null != this.animation)
        {
            this.animation.Play();            
        }

        this.isEffectPlay = true;
    }

    /// <summary>
    /// 합성 연출 종료
    /// </summary>
    public void OnEndCombinePlay()
    {
        // With no stored result, no dialog opens, but onEndCombinePlay below is still called.
        if(null != this.equipData)
        {
            int itemID = this.equipData.itemID;
            var equipListTB_data = EquipListTBL.GetData(this.equipData.itemEffValue);

            // Fills the localized format string with the result item's name for a quantity of one.
            string message = string.Format(Manage.Utility.GetString(929085), Manage.Utility.GetItemName(new ItemUnit(itemID, 1), true));
            MessageItemBoxExUI.OpenDialog(
                itemID,
                1,
                MsgType.Ok,
                null,
                NotiType.Notification,
                title: null,
                msg: message,
                ok: null,
                cancel: null
            );
        }

        if (null != this.onEndCombinePlay)
        {
            this.onEndCombinePlay();
        }
    }

    /// <summary>
    /// 장비 선택
    /// </summary>
    /// <param name="itemID"></param>
    public void OnSelectEquip(int itemID)
    {
        if (ui_EquipItems == null)
            return;

        // Fills only the first slot that isn't selected; when all three are full, the id is
        // ignored.
        for (int i = 0; ui_EquipItems.Length > i; i++)
        {
            if (ui_EquipItems[i].isSelected)
                continue;
            else
                SetEquipItem(i, itemID);

            return;
        }
    }

    /// <summary>
    ///  슬롯에 아이템 설정하기
    /// </summary>
    /// <param name="slotID"></param>
    /// <param name="itemID"></param>
    private void SetEquipItem(int slotID, int itemID)
    {
        // Slot indices past the end of the array are ignored.
        if (ui_EquipItems == null || ui_EquipItems.Length <= slotID)
            return;

        ui_EquipItems[slotID].Apply(itemID);
    }

    /// <summary>
    /// 합성 결과 표시 (UI 결과시점으로 보여줌.)
    /// </summary>
    /// <param name="setInfo">선택한 재료 아이템 정보</param>
    public void Apply(EquipUpgrade.SetInfo setInfo)
    {        
        // Plays, sets the clip to time 0, samples and stops, which leaves the objects posed at the
        // first frame, so the result view shows the state before the effect.
        if (this.isEffectPlay)
        {
            if (null != this.animation)
            {
                this.animation.Play();
                animation[this.animation.clip.name].time = 0;
                this.animation.Sample();
                this.animation.Stop();
            }
            this.isEffectPlay = false;
        }

        // 선택한 아이템 세팅
        int index = 0;
        // index moves on only when an item is used; with selItemCount 2, slots 0 and 1 get items
        // and slot 2 gets 0, which shows the empty placeholder.
        SetEquipItem(0, index >= setInfo.selItemCount ? 0 : setInfo.selItemDatas[index++].itemID);
        SetEquipItem(1, index >= setInfo.selItemCount ? 0 : setInfo.selItemDatas[index++].itemID);
        SetEquipItem(2, index >= setInfo.selItemCount ? 0 : setInfo.selItemDatas[index++].itemID);

        // 예상 랭크 세팅
        SetExpectRank(setInfo);        
    }

    /// <summary>
    /// 장비 랭크 예상 세팅
    /// </summary>
    /// <param name="setInfo"></param>
    private void SetExpectRank(EquipUpgrade.SetInfo setInfo)
    {
        // Turns every toggle off before the selected ones are switched back on.
        ResetExpentRank();

        int totalMixValue = 0;

        // Sums over every entry in selItemDatas; an entry with no EquipListTBL row adds nothing.
        for (int i = 0; setInfo.selItemDatas.Count > i; ++i)
        {
            var equipListTB_data = EquipListTBL.GetData(setInfo.selItemDatas[i].itemEffValue);
            if (equipListTB_data != null)
            {
                totalMixValue += ItemCostsTBL.GetItemMixValue(equipListTB_data.grade);
            }
        }

        int max = 0;
        int min = 0;        
        // The row for the total holds one flag per rank, telling which result ranks are possible.
        itemMixGuaranteed data = ItemMixTBL.GetData(totalMixValue);
        if (null != data)
        {
            // min is the first true flag and max the last. For flags false, true, true, false, min
            // is 1 and max is 2. With no row or no true flag, both stay 0 and only toggle 0
            // lights.
            for (int j = 0; data.grade.Length > j; ++j)
            {
                if(data.grade[j])
                {
                    min = j;
                    break;
                }
            }

            int k = data.grade.Length - 1;
            if (0 <= k)
            {
                for (; k >= 0; --k)
                {
                    if (data.grade[k])
                    {
                        max = k;
                        break;
                    }
                }
            }
        }

        SetExpectRank(min, max);
    }

    /// <summary>
    /// 예상 장비 등급 표기 최소~최대
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    private void SetExpectRank(int min, int max)
    {        
        int idx = 0;
        // Writes exactly toggles 0 to 3, so the array must have at least four. A rank outside 0 to
        // 3 lights nothing.
        toggle_ExpectRanks[idx++].Set(min <= 0 && 0 <= max, true);
        toggle_ExpectRanks[idx++].Set(min <= 1 && 1 <= max, true);
        toggle_ExpectRanks[idx++].Set(min <= 2 && 2 <= max, true);
        toggle_ExpectRanks[idx++].Set(min <= 3 && 3 <= max, true);
    }

    /// <summary>
    /// 예상 장비 등급 초기화
    /// </summary>
    private void ResetExpentRank()
    {
        // Only this method covers every toggle; SetExpectRank(int, int) writes just the first
        // four.
        for (int i = 0; toggle_ExpectRanks.Length > i; ++i)
            toggle_ExpectRanks[i].Set(false, true);
    }

    /// <summary>
    /// 장비 랭크
    /// </summary>
    public enum RankGradeType
    {
        /// <summary>
        /// Values 0 to 3 match the toggle indices used in SetExpectRank.
        /// </summary>
        C_Rank = 0,
        B_Rank = 1,
        A_Rank = 2,
        S_Rank = 3,
        SS_Rank = 4,
    }

    #region Getter & Setter
    /// <summary>
    /// 장비 정보
    /// </summary>
    public EquipBase equipData { get; private set; }

    /// <summary>
    /// 합성 UID
    /// </summary>
    public int combineUID { get { return this.equipData != null ? this.equipData.uniqueID : 0; } }

    /// <summary>
    /// 연출 중이냐?
    /// </summary>
    public bool isEffectPlay { get; private set; }
    #endregion //Getter & Setter

    #region Private Variables
    [SerializeField]
    private Animation animation;
    [SerializeField]
    private EffectAniCheck endAniCheck;
    [SerializeField]
    private EquipItemUI[] ui_EquipItems = new EquipItemUI[3];
    [SerializeField]
    private UIToggle[] toggle_ExpectRanks = new UIToggle[4];
    [SerializeField]
    private Unit.StringUIs string_Static = new Unit.StringUIs(9);
    #endregion //Private Variables

    #region Public Variables

    /// <summary>
    /// Called at the end of OnEndCombinePlay, whether or not a result was stored.
    /// </summary>
    public System.Action onEndCombinePlay;

    #endregion //Public Variables
}
