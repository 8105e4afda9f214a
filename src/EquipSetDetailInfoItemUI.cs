/*
 * Fills a summary for one equipment set: its name, how many pieces of it the player holds, and the
 * highest piece count the set defines. It gives each stat-icon slot its position as an index into
 * the set's tiers. The entry hides itself when the set data, its tier list or the player is
 * missing.
 */
using Manage;

/// <summary>
/// 장비 조각 정보
/// </summary>
public class EquipSetDetailInfoItemUI : UIBase
{
    public UILabel label_SetName;
    public UILabel label_CurrCount;
    public UILabel label_MaxCount;

    public UIGrid uiGrid;
    public EquipSetStatIconItemUI[] uiSetStatIcons;

    public void Apply(PlayerBase player, EquipSetData _eqSet)
    {
        Reset();

        if (_eqSet != null && _eqSet.setDatas != null && player != null)
        {
            if (uiSetStatIcons != null)
            {
                var uiIcons = uiSetStatIcons;
                int iIcon = 0;

                for (int i = 0; i < uiIcons.Length; ++i)
                {
                    var uiIcon = uiIcons[i];
                    // Each slot's position is used as its tier index, so slots past the number of
                    // tiers hide themselves inside EquipSetStatIconItemUI.Apply.
                    uiIcon.Apply(player, _eqSet, iIcon++);
                }
            }

            UIUtil.SetLabel(label_SetName, _eqSet.nameNO);
            UIUtil.SetLabel(label_CurrCount, player.equipment.GetSetCount(_eqSet.uID).ToString());
            // The maximum is read from the last entry of setDatas, so with tiers at 2, 4 and 6 the
            // label shows 6. An empty tier list fails here with an index out of range.
            UIUtil.SetLabel(label_MaxCount, Utility.GetStringFormat(932131, _eqSet.setDatas[_eqSet.setDatas.Count - 1].setCount.ToString()));

            SetActive(true);
            return;
        }

        SetActive(false);
    }

    private void Reset()
    {
        UIUtil.SetLabel(label_SetName, string.Empty);
        UIUtil.SetLabel(label_CurrCount, string.Empty);
        UIUtil.SetLabel(label_MaxCount, string.Empty);
    }
}
