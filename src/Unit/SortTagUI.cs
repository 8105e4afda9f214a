/*
 * Sort-header tag that finds its name label and its Up and Down arrow sprites under its transform,
 * then shows itself as active or inactive with a colour and a direction arrow. Init must run
 * before Apply, which does nothing while the label is missing.
 */
using UnityEngine;

namespace Unit {

    public class SortTagUI : UIBase {

        public UILabel uiName{ get; private set; }

        public UISprite uiArrowUp{ get; private set; }
        public UISprite uiArrowDown{ get; private set; }

        public override void Init()
        {
            this.uiName = GameObjectUtil.FindChildInComponent<UILabel> (this.transform);
            // Arrows start hidden until an active Apply shows one.
            this.uiArrowUp = GameObjectUtil.FindChildComponentByName<UISprite> (this.transform, "Up");

            if (null != this.uiArrowUp)
                this.uiArrowUp.gameObject.SetActive (false);

            this.uiArrowDown = GameObjectUtil.FindChildComponentByName<UISprite> (this.transform, "Down");

            if (null != this.uiArrowDown)
                this.uiArrowDown.gameObject.SetActive (false);

        }

        public override void Clear ()
        {
            base.Clear ();
        }

        public void Apply(bool bActive, bool bLesser = false)
        {
            if (null == this.uiName)
                return;

            this.SetColor (bActive);
            this.SetArrowActive (bActive, bLesser);
        }

        public void Apply(string strName, bool bActive, bool bLesser = false)
        {
            if (null == this.uiName)
                return;

            UIUtil.SetLabel (this.uiName, strName, null);
            this.Apply (bActive, bLesser);
        }   

        /// <summary>
        /// Inactive only recolours the name; the arrows keep their colour but SetArrowActive hides
        /// them.
        /// </summary>
        private void SetColor(bool bActive)
        {
            if (true == bActive)
            {
                this.uiName.color = CustomColor.Color_12;
                this.uiArrowUp.color = CustomColor.Color_12;
                this.uiArrowDown.color = CustomColor.Color_12;
            }
            else
            {
                this.uiName.color = CustomColor.Color_10;
            }
        }

        /// <summary>
        /// bLesser true shows Up and false shows Down, and both are hidden when the tag is
        /// inactive.
        /// </summary>
        private void SetArrowActive(bool bActive, bool bLesser)
        {
            bool bDefault = true;
            this.uiArrowUp.gameObject.SetActive (bActive && bDefault == bLesser );
            this.uiArrowDown.gameObject.SetActive(bActive && bDefault != bLesser );
        }
    }
}
