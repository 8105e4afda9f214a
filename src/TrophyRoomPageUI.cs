/*
 * Shows one page of trophy cells. It fills its fixed list of item slots from the trophy table,
 * starting at firstIndex, and hides any slot past the end of the table. The owning room sets page,
 * firstIndex and the callback before calling Apply. Item clicks are passed up by UID.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyRoomPageUI : UIDragScrollView
{
    #region Variables
    public delegate void dgOnClickTrophyItem(int UID);
    public dgOnClickTrophyItem onClickTrophyItem;

    [SerializeField] private List<TrophyRoomItem> lstTrophyItem;

    public int page = -1;
    public int firstIndex = -1;
    #endregion

    #region Methods.Apply
    public void Apply()
    {
        List<TrophyTBLData> lstTBLData = null;
        // Apply does nothing while firstIndex is still -1.
        if (-1 == firstIndex) return;

        lstTBLData = TrophyTBL.GetDataList();

        // i walks the table from firstIndex while j walks the slots. For example, firstIndex 10
        // with 10 slots and 14 rows fills slots 0-3 with rows 10-13 and hides slots 4-9.
        for (int i = firstIndex, j = 0; j < lstTrophyItem.Count; ++j, i++)
        {
            if (i < lstTBLData.Count && null != lstTBLData[i])
            {
                lstTrophyItem[j].SetActive(true);
                lstTrophyItem[j].onClickTrophyItem = OnClickTrophyItem;
                lstTrophyItem[j].Apply(lstTBLData[i]);
            }
            else
            {
                lstTrophyItem[j].SetActive(false);
            }
        }
    }
    #endregion

    #region Methods.OnClick
    public void OnClickTrophyItem(int UID)
    {
        if (null != onClickTrophyItem)
        {
            onClickTrophyItem(UID);
        }
    }
    #endregion
}
