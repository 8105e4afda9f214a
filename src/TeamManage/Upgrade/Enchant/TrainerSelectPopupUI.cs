/*
 * Shows a popup listing every enchant trainer in ManageEnchantTrainerTBL.dic and hands the chosen
 * trainer's data back to a caller. Open activates the popup through MainUI and calls Apply, which
 * takes one pooled TrainerItem per table entry, marks the entry matching the given grade, and
 * sorts the grid. Clicks go through OnClickTrainer, which keeps at most one item selected and
 * refreshes the bonus text. OnClickOk passes the selected data, or null, to the stored callback.
 * The static Close hides the popup and returns every item to the pool, so the next Apply starts
 * from an empty list.
 */
using System;
using UnityEngine;
using Manage;
using System.Collections.Generic;
using Net;

namespace TeamManage.Upgrade.Enchant
{
    public class TrainerSelectPopupUI : UIBase
    {
        [SerializeField]
        private GameObject go_Event;

        [Header("NGUI")]
        [SerializeField]
        private UILabel label_TrainerTitle;
        [SerializeField]
        private UILabel label_TrainerDesc;
        [SerializeField]
        private UILabel label_PopupDesc;
        [SerializeField]
        private UILabel label_EvtDesc;
        [SerializeField]
        private UILabel label_BtnMoveToShop;
        [SerializeField]
        private UILabel label_BtnCancel;
        [SerializeField]
        private UILabel label_BtnOk;

        [SerializeField]
        private UIGrid grid;

        [SerializeField]
        [Header("Prefab")]
        private GameObject prefab_TrainerItem;


        /// <summary>
        /// Created once in Init and then reused, so items can be recycled across openings of the
        /// popup.
        /// </summary>
        private GameObjectPool goPool;

        /// <summary>
        /// Items currently shown. Apply fills this list, and Close empties it through ClearTrainer.
        /// </summary>
        private List<TrainerItem> lstItem = new List<TrainerItem>();

        private Action<EnchantTrainerData> onClickOk;


        public override void Init()
        {
            base.Init();

            UIUtil.SetLabel(label_TrainerTitle, 925677);
            UIUtil.SetLabel(label_PopupDesc, 925618);

            // The null check keeps later Init calls from creating a second pool.
            if (goPool == null)
                goPool = GameObjectPool.MakeComponent(this.gameObject, prefab_TrainerItem, 4, 4);
            UIUtil.SetLabel(label_BtnMoveToShop, 925724);
            UIUtil.SetLabel(label_BtnCancel, 900082);
            UIUtil.SetLabel(label_BtnOk, 900081);

            // The event rate is read here for the banner. SetTrainerDesc reads it again each time
            // it builds the bonus text.
            Set_Event(MANAGE_LOBBY_INFO.enchantTrainerEvtRate);
        }
        public override void Clear()
        {
            base.Clear();
        }
        public override bool Shuts()
        {
            Close();

            return true;
        }

        // 적용
        public void Apply(byte selectedTrainerGrade, Action<EnchantTrainerData> onClickOk)
        {
            this.onClickOk = onClickOk;

            // A grade of 0 is treated as no preselection, so the description label stays hidden.
            UIUtil.SetActive(label_TrainerDesc, selectedTrainerGrade != 0);
            
            foreach (var pair in ManageEnchantTrainerTBL.dic)
            {
                AddTrainer(pair.Value, pair.Key.Equals(selectedTrainerGrade));
                if (pair.Key.Equals(selectedTrainerGrade))
                    SetTrainerDesc(pair.Value);
            }
            // The grid is ordered by descending GameObject name. Names come from AddTrainer as
            // "TrainerItem_{grade}", so TrainerItem_3 is placed before TrainerItem_1.
            grid.sorting = UIGrid.Sorting.Custom;
            grid.onCustomSort = SortByNameReverse;
            grid.Reposition();
        }

        // 트레이너 정보 추가.
        private void AddTrainer(EnchantTrainerData data, bool selected = false)
        {
            var go = goPool.AddChild(grid.gameObject);
            // If the pool hands back nothing, this entry is skipped and never added to lstItem.
            if (go == null)
                return;

            go.name = string.Format("TrainerItem_{0}", data.grade.ToString());

            TrainerItem item = go.GetComponent<TrainerItem>();
            item.Initialize(data, OnClickTrainer, selected);
            item.SetActive(true);


            lstItem.Add(item);
        }

        // 트레이너 정보 제거
        private void ClearTrainer()
        {
            foreach(var item in lstItem)
            {
                // Items go back to the pool instead of being destroyed, so AddTrainer can reuse
                // them.
                goPool.Delete(item.gameObject);
            }
            lstItem.Clear();
        }

        // 이벤트 표시 여부 설정
        private void Set_Event(int evtRate)
        {
            UIUtil.SetActive(go_Event, evtRate > 0);
            UIUtil.SetLabel(label_EvtDesc, Manage.Utility.GetStringFormat(925609, evtRate.ToString()));
        }

        // 역순 정렬용
        private int SortByNameReverse(Transform a, Transform b)
        {
            return string.Compare(b.name, a.name);
        }
        private void OnClickTrainer(byte grade)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            // Clicking a selected item deselects it and hides the description. Clicking another
            // item selects it and clears every other item, so at most one item stays selected.
            foreach(var item in lstItem)
            {
                if (item.grade.Equals(grade))
                {
                    item.SetSelect(!item.isSelected);

                    UIUtil.SetActive(label_TrainerDesc, item.isSelected);

                    if (item.isSelected)
                        SetTrainerDesc(item.trainerData);
                }
                else
                {
                    item.SetSelect(false);
                }
            }
        }
        // 트레이너 보너스 설명 설정
        private void SetTrainerDesc(EnchantTrainerData data)
        {
            // The event rate adds a percentage of the base ratio, rounded to two decimals. For
            // example, a ratio of 5 with an event rate of 15 gives 5 + 5*15/100 = 5.75, shown as
            // "5.75%".
            var bonusRatio = (float)System.Math.Round(data.ratio + data.ratio *
                MANAGE_LOBBY_INFO.enchantTrainerEvtRate / 100f, 2);

            // A negative result is shown as 0%.
            var str = string.Format("{0}%", (bonusRatio >= 0 ? bonusRatio : 0f).ToString());
            UIUtil.SetLabel(label_TrainerDesc, Manage.Utility.GetStringFormat(925678, str));
        }
        public void OnClick_MoveToShop()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            // Closing after opening the shop means the callback is never invoked on this path.
            ShopPopUp.Open((int)ShopPopUp.MAIN_ITEMS.ETC);
            Close();

        }

        public void OnClickOk()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            EnchantTrainerData resultTrainer = null;
            // The first selected item wins. If nothing is selected, the callback receives null.
            foreach(var item in lstItem)
            {
                if(item.isSelected)
                {
                    resultTrainer = item.trainerData;
                    break;
                }
            }

            // The callback runs before Close, so the item list is still filled while it executes.
            if(onClickOk != null)
                onClickOk(resultTrainer);

            Close();
        }
        public void OnClickCancel()
        {
            Close();
        }

        // Static
        // 팝업 오픈
        public static TrainerSelectPopupUI Open(byte selectedTrainerGrade, Action<EnchantTrainerData> onClickOk)
        {
            // Apply only runs when MainUI returns an instance. Otherwise null is returned to the
            // caller.
            var ui = MainUI.ActiveUI<TrainerSelectPopupUI>(UI.TrainerSelectPopupUI, new UIResc("TrainerUI/" + "TrainerSelectPopupUI"),true, false);
            if(ui != null)
                ui.Apply(selectedTrainerGrade, onClickOk);

            return ui;
        }
        // 팝업 종료
        public static void Close()
        {
            AppSound.PlayUISound(UIEffectSound.Cancel);
            // Static, so the OK, Cancel, shop and Shuts paths all close the single active instance
            // and clear its items.
            var ui = MainUI.InactiveUI<TrainerSelectPopupUI>(UI.TrainerSelectPopupUI);
            if(ui != null)
                ui.ClearTrainer();
        }
    }
}
