/*
 * Draws a single training-phase button: an icon that pulses while training is possible, a
 * completion marker tinted by grade, and a stroke that shows selection. Initialize stores the
 * phase and draws the empty state. Apply works out the grade, completion and whether training is
 * possible from the player, then updates the icon, the marker and the stroke. A click passes the
 * stored phase out through onClickPhase.
 */
using UnityEngine;

using Unit;

namespace TeamManage.Upgrade.Training
{
    public class PlayerTrainingPhaseInfoUI : UIBase
    {
        public System.Action<TrainingPhase> onClickPhase;

        [SerializeField] UISprite sprite_Complete = null;
        [SerializeField] UISprite sprite_Strok = null;
        [SerializeField] UITexture texture_Icon = null;

        /// <summary>
        /// Assigned only in Initialize; Apply and OnClickPhase both read it.
        /// </summary>
        public TrainingPhase phase { get; private set; }

        public void Initialize(TrainingPhase phase)
        {
            this.phase = phase;
            Apply(null, false);
        }

        public void Apply(PlayerBase player, bool isSelected)
        {
            // With a null player, grade is None and both flags are false, so the icon and the
            // completion marker are hidden.
            var grade = (player != null) ? player.training.GetGrade(phase) : TrainingGrade.None;
            var isComplete = (player != null) ? player.IsTrainingComplete(phase) : false;
            var isTraingPossible = (player != null) ? player.IsTrainingPossible(phase) : false;

            SetIcon(player, grade, isTraingPossible);
            SetComplete(grade, isComplete);
            SetStroke(isSelected);
        }

        void SetComplete(TrainingGrade grade, bool isComplete)
        {
            // The marker is tinted only when it is shown; the grade colour uses the true variant,
            // while the icon uses the false one.
            UIUtil.SetActive(sprite_Complete, isComplete);
            if (isComplete)
            {
                //color
                UIUtil.SetColor(sprite_Complete, Utility.GetColor_TrainingGrade(grade, true));
            }
        }

        void SetStroke(bool isSelected)
        {
            // Each branch sets both the sprite and the colour, so switching selection fully
            // replaces the previous look.
            if (isSelected)
            {
                UIUtil.SetSprite(sprite_Strok, Module1.ke<string>(2851886673u));
                UIUtil.SetColor(sprite_Strok, ContentsColorTBL.GetColor(ContentsColorTBL.Type.COMMON_YELLOW));
            }
            else
            {
                UIUtil.SetSprite(sprite_Strok, Module1.ke<string>(199068565u));
                UIUtil.SetColor(sprite_Strok, ContentsColorTBL.GetColor(ContentsColorTBL.Type.BROWN));
            }
        }

        void SetIcon(PlayerBase player, TrainingGrade grade, bool isTrainingPossible)
        {
            if (player != null)
            {
                UIUtil.SetActive(texture_Icon, true);

                UIUtil.SetTexture(texture_Icon, Utility.GetTexture_TrainingIcon(player.isPitcher, phase));
                // A phase that can be trained shows the common colour; any other phase takes its
                // grade colour.
                UIUtil.SetColor(texture_Icon, (isTrainingPossible) ? ContentsColorTBL.GetColor(ContentsColorTBL.Type.COMMON) : Utility.GetColor_TrainingGrade(grade, false));

                if (isTrainingPossible)
                {
                    // NGUI's TweenAlpha.Begin fades to alpha 0.1 over 0.5 s. PingPong repeats the
                    // fade back and forth, so the icon keeps pulsing.
                    TweenAlpha tween = TweenAlpha.Begin(texture_Icon.gameObject, 0.5f, 0.1f);
                    tween.style = UITweener.Style.PingPong;
                }
                else
                {
                    // Stops any pulse left by an earlier Apply and restores full alpha, so the
                    // icon does not freeze half faded.
                    TweenAlpha tween = texture_Icon.GetComponent<TweenAlpha>();
                    if (tween != null)
                    {
                        tween.enabled = false;
                        tween.value = 1.0f;
                    }
                }

                return;
            }

            UIUtil.SetActive(texture_Icon, false);
        }

        public void OnClickPhase()
        {
            if (onClickPhase != null)
                onClickPhase(phase);
        }
    }
}
