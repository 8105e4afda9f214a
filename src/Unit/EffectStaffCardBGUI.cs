/*
 * Shows the one background effect for a staff card kind and hides the rest. Apply with a kind
 * number looks up that kind's data and resets every effect first; if the lookup fails, all effects
 * stay hidden. The data overload picks effects by matching each object's name against a resource
 * path built from the kind data and this component's card kind.
 */
using static Define;
using UnityEngine;

namespace Unit
{
    public class EffectStaffCardBGUI : UIBase
    {
        [SerializeField]
        private UnitEnum.CardKind kindType;
        
        [SerializeField]
        private GameObject[] goEffects;

        public EffectStaffCardBGUI()
        {

        }

        public override void Init()
        {
            base.Init();
            Reset();
        }

        /// <summary>
        /// A null array leaves everything as it is.
        /// </summary>
        public void Reset()
        {
            GameObject go = null;
            if (goEffects != null)
            {
                GameObject[] goArr = goEffects;

                for (int i = 0; i < goEffects.Length; i++)
                {
                    go = goArr[i];
                    UIUtil.SetActive(go, false);
                }
            }
        }

        public void Apply(int cardKind)
        {
            StaffDefineKindData kindData = StaffDefineKindTBL.GetKindData(cardKind);

            // 상태 초기화.
            Reset();

            if (kindData != null)
            {
                Apply(kindData);
            }
        }

        public void Apply(StaffDefineKindData kindData)
        {
            GameObject go = null;
            if (goEffects != null)
            {
                // The UI itself is shown even when no effect name matches.
                SetActive(true);

                GameObject[] goArr = goEffects;

                for (int i = 0; i < goEffects.Length; i++)
                {
                    go = goArr[i];

                    // Every object gets an explicit state here, so no reset is needed first; all
                    // objects that share the matching name become active.
                    bool isActive = go.name.Equals(StaffCard.Utility.GetResourcePath_EffectCardBG(kindData, kindType));
                    UIUtil.SetActive(go, isActive);
                }
            }
        }

        private string GetEffectName(UnitEnum.CardKind type, PlayerDefineKindData kindData)
        {
            switch (type)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    // Front and back cards share the front effect prefab; any other kind gets an
                    // empty string.
                    return kindData.frontEffectPrefab;

                case UnitEnum.CardKind.SmallCard:
                    return kindData.smallEffectPrefab;
            }

            return "";
        }
    }
}
