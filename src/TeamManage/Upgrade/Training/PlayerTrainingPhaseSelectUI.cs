/*
 * Holds a fixed set of phase buttons. Init gives each button a consecutive TrainingPhase and
 * routes its clicks through onClickPhase, and Apply redraws every button for a player with the
 * selected one highlighted.
 */
using UnityEngine;

namespace TeamManage.Upgrade.Training
{
    public class PlayerTrainingPhaseSelectUI : UIBase
    {
        public System.Action<TrainingPhase> onClickPhase;

        [SerializeField] PlayerTrainingPhaseInfoUI[] phaseInfo;

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < phaseInfo.Length; i++)
            {
                // Phases are numbered from PhysicalStrength by array index. For example, element 2
                // gets PhysicalStrength + 2, so the inspector order must match the enum order.
                phaseInfo[i].Initialize(TrainingPhase.PhysicalStrength + i);
                phaseInfo[i].onClickPhase = OnClickPhase;
            }
        }

        public void Apply(PlayerBase player, TrainingPhase selectedPhase = TrainingPhase.PhysicalStrength)
        {
            if (player == null)
            {
                // A null player resets every button through Init, which also reassigns the click
                // handlers.
                Init();
                return;
            }

            for (int i = 0; i < phaseInfo.Length; i++)
            {
                phaseInfo[i].Apply(player, phaseInfo[i].phase == selectedPhase);
            }
        }

        void OnClickPhase(TrainingPhase phase)
        {
            if (onClickPhase != null)
                onClickPhase(phase);
        }
    }
}
