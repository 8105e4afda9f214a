/*
 * Shows one player's card next to two rows of stats: the first row has values without training,
 * and the second row shows only the stats that training changes. Init hides the card, resets the
 * stat rows and sets the fixed labels. Apply(player) then fills in the card and both rows, and a
 * null player empties them again. A click on the card is passed outward as a uid through
 * onReleaseCardItem. The nested TrainingStatInfo keeps two Bit32Flag masks that are only assigned
 * in its Init, so Init must run before any Apply.
 */
using UnityEngine;

using Unit;


namespace TeamManage.Upgrade.Training
{
    public class PlayerTrainingInfoUI : UIBase
    {
        /// <summary>
        /// Invoked with the uid reported by the card when it is clicked; while it is null, card
        /// clicks do nothing.
        /// </summary>
        public System.Action<int> onReleaseCardItem;

        [SerializeField] StringUIs stringUIs;

        /// <summary>
        /// Parent object under which UIUtil.GetPrefab looks up the CardUI built from prefab_Card.
        /// </summary>
        [SerializeField] GameObject goCardRoot = null;
        [SerializeField] GameObject prefab_Card = null;


        [SerializeField] TrainingStatInfo statInfo;

        //system
        public override void Init()
        {
            base.Init();
            // A null player hides the card, so the panel stays empty until Apply supplies a
            // player.
            SetPlayerCardInfo(null);

            if (statInfo != null)
                statInfo.Init();

            SetStaticUI();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Sets labels that do not depend on any player, so it runs from Init and not from Apply.
        /// </summary>
        void SetStaticUI()
        {
            StringUIs.SetLabel(stringUIs, 0, 925641);
            StringUIs.SetLabel(stringUIs, 3, 925666);
        }

        /// <summary>
        /// Fills the card first and the stats second. Both steps accept null: the card is hidden
        /// and the stat rows go back to their Init state.
        /// </summary>
        public void Apply(PlayerBase player)
        {
            SetPlayerCardInfo(player);
            SetTrainingStatInfo(player);
        }

        void SetPlayerCardInfo(PlayerBase player)
        {
            // If no CardUI comes back, neither branch runs and the card keeps whatever it showed
            // before.
            CardUI cardUI = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card);
            if (cardUI != null)
            {
                if (player != null)
                {
                    UIUtil.SetActive(cardUI, true);
                    cardUI.Apply(player);
                    // The handler is assigned again on every non-null Apply, so the card's clicks
                    // always reach this panel's forwarding method.
                    cardUI.onClickUID = OnReleaseCardItem;
                }
                else
                {
                    UIUtil.SetActive(cardUI, false);
                }
            }
        }

        void SetTrainingStatInfo(PlayerBase player)
        {
            if (player != null)
            { statInfo.Apply(player); return; }

            // Resets both rows for a null player so the previous player's stats are not left on
            // screen.
            statInfo.Init();
        }

        public void OnReleaseCardItem(int uid)
        {
            if (onReleaseCardItem != null)
                onReleaseCardItem(uid);
        }

        [System.Serializable]
        public class TrainingStatInfo
        {
            public PlayerStatUI uiPlayerStat;
            public PlayerStatUI uiAddStat;

            /// <summary>
            /// Empty mask, passed so that stats are computed without training.
            /// </summary>
            Bit32Flag noneTrainingFlag;
            /// <summary>
            /// Mask with PlayerBase.StatusCategory.Training activated in Init, passed so that stats
            /// include training.
            /// </summary>
            Bit32Flag addTrainingFlag;

            /// <summary>
            /// The first row counts no training, the second counts training; both rows start empty.
            /// </summary>
            public void Init()
            {
                noneTrainingFlag = new Bit32Flag();
                addTrainingFlag = new Bit32Flag();
                addTrainingFlag.Active((int)PlayerBase.StatusCategory.Training);

                if (uiPlayerStat != null) uiPlayerStat.Apply(null, noneTrainingFlag);
                if (uiAddStat != null) uiAddStat.SetActive(false);
            }

            public void Apply(PlayerBase pb)
            {
                // A null player leaves both rows as they are; SetTrainingStatInfo handles null by
                // calling Init instead.
                if (pb == null) return;

                SetPlayerStat(pb);
                SetAddPlayerStat(pb);
            }

            void SetPlayerStat(PlayerBase pb)
            {
                if (pb == null || uiPlayerStat == null)
                { uiPlayerStat.SetActive(false); return; }

                // i runs over slots 0 to 6, one slot per stat, for either pitchers or batters. The
                // order matches SetAddPlayerStat, so slot n shows the same stat in both rows.
                int i = 0;
                if (pb.isPitcher == true)
                {
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Control);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Movement);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Power);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Speed);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Stamina);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Spirits);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.P_Recovery);
                }
                else
                {
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_LContact);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_RContact);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_Power);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_Eye);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_Speed);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_Defense);
                    uiPlayerStat.SetType(i++, UnitEnum.PlayerStat.B_Throw);
                }

                uiPlayerStat.SetActive(true);
                // Slot types are set before Apply, so the values are drawn for the stats just
                // assigned.
                uiPlayerStat.Apply(pb, noneTrainingFlag);
            }

            void SetAddPlayerStat(PlayerBase pb)
            {
                if (pb == null || uiAddStat == null)
                { uiAddStat.SetActive(false); return; }

                // Same slot order as SetPlayerStat, so each slot in this row lines up with the
                // slot above it.
                int i = 0;

                if (pb.isPitcher == true)
                {
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Control);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Movement);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Power);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Speed);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Stamina);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Spirits);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.P_Recovery);
                }
                else
                {
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_LContact);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_RContact);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_Power);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_Eye);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_Speed);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_Defense);
                    SetAddStatActive(i++, pb, UnitEnum.PlayerStat.B_Throw);
                }

                uiAddStat.SetActive(true);
                // Uses the training mask, so this row shows values that include training. Slots
                // that SetAddStatActive hid stay hidden.
                uiAddStat.Apply(pb, addTrainingFlag);
            }

            bool SetAddStatActive(int index, PlayerBase player, UnitEnum.PlayerStat type)
            {
                // The same stat is read with both masks. For example, if it is 50 without training
                // and 53 with training, a != b and the slot is shown; if training leaves it at 50,
                // the slot is hidden.
                int a = player.GetStat(type.ConvertToAddStat(), noneTrainingFlag);
                int b = player.GetStat(type.ConvertToAddStat(), addTrainingFlag);

                // The type is set even when the slot will be hidden, so every slot index keeps the
                // same stat as in the first row.
                uiAddStat.SetType(index, type);
                uiAddStat.SetActive(index, a != b);

                return false;
            }
        }
    }
}
