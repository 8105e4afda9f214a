/*
 * Runs a stored callback each time the component is enabled; SetAnitaionClip replaces that
 * callback, and while none is set, enabling does nothing.
 */
using Manage;
using Net;
using UnityEngine;

namespace TeamManage.Upgrade.RankUp
{
    public class EffectRankUpCard : MonoBehaviour
    {
        public delegate void dgSetAnimationClip();
        dgSetAnimationClip setAnimationClip;

        void OnEnable()
        {
            if (setAnimationClip != null)
                setAnimationClip();
        }
        public void SetAnitaionClip(dgSetAnimationClip setAnimationClip)
        {
            this.setAnimationClip = setAnimationClip;
        }
    }
}
