/*
 * Provides a menu button for a player list, with each button belonging to a Sort or Category
 * group. Initialize registers every instance in one static list shared by all buttons, and
 * OnDestroy removes it. Selecting a button deselects the other buttons of the same Type, so each
 * Type behaves as a radio group. GetSelectedTypeIdx reads that shared list to report which index
 * is chosen for a Type.
 */
using UnityEngine;
using Manage;
using System;
using System.Collections.Generic;

namespace TeamManage.Upgrade
{
    public class PlayerListMenuItem : MonoBehaviour
    {
        public enum Type
        {
            Sort,
            Category,
        }

        [SerializeField]
        private UISprite sprite_Bg;
        [SerializeField]
        private UILabel label_Text;

        // 입력
        public Type type { get; private set; }
        public int typeIdx { get; private set; }
        public string text { get { return label_Text.text; } }
        public Action<PlayerListMenuItem> onClick { get; set; }

        // 출력
        public bool isSelected { get; private set; }

        public void Initialize(Type type, int typeIdx, bool select)
        {
            try
            {
                this.type = type;
                this.typeIdx = typeIdx;

                this.SetSelect(select);
                // The Contains check stops a repeated Initialize from registering the same button
                // twice.
                if (lstMenuItem.Contains(this) == false)
                    lstMenuItem.Add(this);
            }catch(Exception e)
            {
                throw e;
            }
        }

        public void SetSelect(bool select)
        {
            isSelected = select;

            if (isSelected)
            {
                // Only the selecting call walks the list. The SetSelect(false) calls it makes skip
                // this loop, so the recursion stops after one level.
                for (int ii = 0; ii < lstMenuItem.Count; ii++)
                {
                    if (lstMenuItem[ii].type.Equals(type) == false)
                        continue;

                    if (lstMenuItem[ii] != this)
                    {
                        lstMenuItem[ii].SetSelect(false);
                    }
                }
            }
            UIUtil.SetColor(sprite_Bg, !isSelected ? ContentsColorTBL.GetColor(4) : ContentsColorTBL.GetColor(5));
        }


        public void SetLabel(int stringId)
        {
            UIUtil.SetLabel(label_Text, stringId);
        }

        public void OnSelect()
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            // The button selects itself before invoking onClick, so the handler already sees the
            // new choice through GetSelectedTypeIdx.
            SetSelect(true);
            if (onClick != null)
                onClick(this);
        }

        private void OnDestroy()
        {
            lstMenuItem.Remove(this);
        }

        // 선택된 type idx 반환
        static private List<PlayerListMenuItem> lstMenuItem = new List<PlayerListMenuItem>();
        /// <summary>
        /// Returns the typeIdx of the first selected button of the given Type, in registration
        /// order. For example, if the selected Category button was initialized with typeIdx 2, the
        /// result is 2. If no button of that Type is selected, the result is -1.
        /// </summary>
        public static int GetSelectedTypeIdx(Type type)
        {
            for(int ii = 0; ii < lstMenuItem.Count; ii++)
            {
                if(type.Equals(lstMenuItem[ii].type))
                {
                    if (lstMenuItem[ii].isSelected)
                        return lstMenuItem[ii].typeIdx;
                }
            }
            return -1;
        }
    }
}
