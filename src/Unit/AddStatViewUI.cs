/*
 * Fills a fixed set of inspector-configured rows, each bound to one PlayerAddStat entry, with that
 * stat's display name and value. Init writes the names once. ApplyStatValue then reads each row's
 * value from an array indexed by the stat type. ClearStatValue blanks only the values and leaves
 * the names in place. Rows with a missing label are skipped.
 */
using UnityEngine;
using System;

namespace Unit
{
    public class AddStatViewUI : UIBase
    {
        /// <summary>
        /// One display row, where statType selects both the name text and the index into the values
        /// array.
        /// </summary>
        [Serializable]
        public class AddStatUI
        {
            public PlayerAddStat statType; //! 추가 스텟 타입
            public UILabel uiStatName;     //! 스텟 이름
            public UILabel uiStatValue;    //! 스텟 값 
        }

        [SerializeField]
        private AddStatUI[] uiAddStats;

        public override void Init()
        {
            base.Init();

            ApplyStatName();
        }

        //! 클리어.
        public override void Clear()
        {
            base.Clear();
        }

        //! 스텟 이름 지정.
        public void ApplyStatName()
        {
            AddStatUI _ui;
            for (int i = 0; i < uiAddStats.Length; ++i)
            {
                _ui = uiAddStats[i];
                if (_ui.uiStatName != null)
                    _ui.uiStatName.text = Manage.Utility.GetAddStatName(_ui.statType);
            }
        }

        //! 스텟 값 표시.
        public void ApplyStatValue(int[] addStat)
        {
            AddStatUI _ui;
            for (int i = 0; i < uiAddStats.Length; ++i)
            {
                _ui = uiAddStats[i];
                if (_ui.uiStatValue != null)
                    _ui.uiStatValue.text = string.Format(GameConstants.NumberFormat2Digit, addStat[(int)_ui.statType]);
            }
        }

        //! 스텟 값 감추기.
        public void ClearStatValue()
        {
            AddStatUI _ui;
            for (int i = 0; i < uiAddStats.Length; ++i)
            {
                _ui = uiAddStats[i];
                if (_ui.uiStatValue != null)
                    _ui.uiStatValue.text = string.Empty;
            }
        }
    }
}
