/*
 * Shows a confirmation popup for restoring a player's enchant: the current and restored enchant
 * icons and texts, plus the cost, with or without an event discount. The static Open activates the
 * popup through MainUI, then Apply fills in the views and stores two callbacks. Ok runs the
 * restore callback, while Cancel runs the deck callback and then closes. The static Close
 * deactivates the popup and calls Clear, which drops both callbacks, so each reopening has to go
 * through Apply again.
 */
using UnityEngine;
using TeamManage.Upgrade.Enchant;

namespace TeamManage.Upgrade.Enchant
{
    public class PlayerEnchantRestorePopupUI : UIBase
    {
        [SerializeField]
        UILabel label_Desc;

        [SerializeField]
        UISprite sprite_PrevEnchant;

        [SerializeField]
        UILabel label_PrevEnchant;

        [SerializeField]
        UISprite sprite_RestoreEnchant;

        [SerializeField]
        UILabel label_RestoreEnchant;

        [SerializeField]
        UISprite sprite_CostIcon;

        [SerializeField]
        UILabel label_CostTitle;

        [SerializeField]
        UILabel label_CostOrigin;

        [SerializeField]
        UILabel label_Cost;

        [SerializeField]
        UILabel label_BtnOk;

        [SerializeField]
        UILabel label_BtnCancel;

        [SerializeField]
        EventDiscount evtDC;

        /// <summary>
        /// Set by Apply, invoked by OnClickOk and reset to null by Clear.
        /// </summary>
        System.Action onAction_Restore;

        /// <summary>
        /// Holds Apply's onOpenTeamDeck argument and is invoked only on cancel.
        /// </summary>
        System.Action onOpenDeckCheckBox;

        public override void Init()
        {
            base.Init();


            // Fixed texts and the cost icon are set once here, while Apply sets only the values
            // that change with each open.
            UIUtil.SetLabel(label_Desc, 925631);
            UIUtil.SetSprite(sprite_CostIcon, StringTable.GetRewardIconPath(RewardType.Enchant), true);
            UIUtil.SetLabel(label_CostTitle, 900415);
            UIUtil.SetLabel(label_BtnOk, 900951);
            UIUtil.SetLabel(label_BtnCancel, 900952);
        }

        public override void Clear()
        {
            // Clearing the callbacks keeps a closed popup from running actions left over from an
            // earlier Open.
            onAction_Restore = null;

            onOpenDeckCheckBox = null;

            base.Clear();
        }

        public override bool Shuts()
        {
            // Goes through the static Close, so the callbacks are cleared just as they are on
            // cancel.
            Close();

            return true;
        }

        public void Apply(PlayerBase prevPlayer, PlayerBase restorePlayer, System.Action onAction_Restore, int costOrigin, int evtRate, System.Action onOpenTeamDeck)
        {
            this.onAction_Restore = onAction_Restore;

            // 이전 보유 마법부여
            Card.Utility.SetCardIcon(sprite_PrevEnchant, Card.Utility.GetEnchantBG(prevPlayer, UnitEnum.Size.Large), true);
            UIUtil.SetLabel(label_PrevEnchant, Card.Utility.GetEnchantText((int)prevPlayer.playerEnchant));
            
            // 회수 할 마법부여
            Card.Utility.SetCardIcon(sprite_RestoreEnchant, Card.Utility.GetEnchantBG(restorePlayer, UnitEnum.Size.Large), true);
            UIUtil.SetLabel(label_RestoreEnchant, Card.Utility.GetEnchantText((int)restorePlayer.playerEnchant));

            // 이벤트 할인 적용 되었을 경우
            if (evtRate > 0)
            {
                // 이벤트 할인
                evtDC.SetActive(true);
                // Any evtRate above zero counts as a discount; zero or a negative rate hides the
                // badge and the original-cost label and shows costOrigin as the final cost.
                evtDC.SetString(evtRate);

                // 비용원본 표시
                UIUtil.SetActive(label_CostOrigin.gameObject, true);
                // The undiscounted cost stays visible next to the final cost that
                // EnchantRestoreData.GetCost derives from costOrigin and evtRate.
                UIUtil.SetLabel(label_CostOrigin, costOrigin.ToString(StringTable.CommonSeparators));

                // 최종 비용
                UIUtil.SetLabel(label_Cost, EnchantRestoreData.GetCost(costOrigin, evtRate).ToString(StringTable.CommonSeparators));
            }
            else
            {
                // 할인 없음
                evtDC.SetActive(false);
                UIUtil.SetActive(label_CostOrigin.gameObject, false);
                UIUtil.SetLabel(label_Cost, costOrigin.ToString(StringTable.CommonSeparators));
            }

            this.onOpenDeckCheckBox = onOpenTeamDeck;
        }

        public void OnClickOk()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);

            if(onAction_Restore != null)
            {
                // OnClickOk does not close the popup itself.
                onAction_Restore();
            }
        }

        public void OnClickCancel()
        {
            AppSound.PlayUISound(UIEffectSound.Cancel);

            if(onOpenDeckCheckBox != null)
            {
                // Runs before Close, because Close calls Clear, which nulls this callback.
                onOpenDeckCheckBox();
            }

            Close();
        }

        public static PlayerEnchantRestorePopupUI Open(PlayerBase prevPlayer, PlayerBase restorePlayer, System.Action onAction_Restore,
            int costOrigin, int evtRate, System.Action onOpenTeamDeck)
        {
            // If ActiveUI returns null, Apply is skipped and null goes back to the caller.
            var ui = MainUI.ActiveUI<PlayerEnchantRestorePopupUI>(UI.PlayerEnchantResotrePopupUI,
                new UIResc(StringTable.GetResourcePrefabPath("PlayerEnchantRestorePopupUI")));

            if (ui != null)
            {
                ui.Apply(prevPlayer, restorePlayer, onAction_Restore, costOrigin, evtRate, onOpenTeamDeck);
            }

            return ui;
        }

        public static void Close()
        {
            // Clear runs only when InactiveUI hands back the popup instance.
            var ui = MainUI.InactiveUI<PlayerEnchantRestorePopupUI>(UI.PlayerEnchantResotrePopupUI);
            if(ui != null)
            {
                ui.Clear();
            }
        }
    }
}
