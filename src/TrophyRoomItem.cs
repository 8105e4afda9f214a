/*
 * Shows one trophy cell. The table row gives the name and icon, and the TrophyRoomManager record
 * for the same UID, if one exists, gives the rank, stack count and total count. With no record,
 * placeholder text is shown and the mask texture stays on. The rank badge appears only for a
 * nonzero rank of 20 or less. A click plays a sound and reports the stored UID to the handler in
 * onClickTrophyItem.
 */
using UnityEngine;

public class TrophyRoomItem : UIBase
{
    #region Variables
    [SerializeField] private UITexture texture_Trophy;
    [SerializeField] private UITexture texture_TrophyMask;

    [SerializeField] private UISprite sprite_TrophyBack;

    [SerializeField] private UISprite sprite_Rank;
    [SerializeField] private UILabel label_Rank;

    [SerializeField] private UILabel label_StackCount;
    [SerializeField] private UILabel label_TrophyName;
    [SerializeField] private UILabel label_TrophyCount;

    public delegate void dgOnClickTrophyItem(int UID);
    public dgOnClickTrophyItem onClickTrophyItem;

    /// <summary>
    /// This is -1 until Apply runs. After that it is the UID of the last applied table row, and the
    /// click reports it.
    /// </summary>
    public int UID = -1;
    #endregion

    #region Methods.Apply
    public void Apply(TrophyTBLData data)
    {
        ApplyTrophy(data);
    }

    private void ApplyTrophy(TrophyTBLData tblData)
    {
        UID = tblData.UID;

        // It is null when the manager holds no record for this UID, and the else branch then fills
        // in placeholders.
        Trophy.TrophyRoomData data = Singleton<TrophyRoomManager>.Inst.GetTrophyData(UID);
        if (null != data)
        {
            UIUtil.SetLabel(label_Rank, data.rank);

            UIUtil.SetLabel(label_StackCount, "SlayCount : " + data.stackCount);
            UIUtil.SetLabel(label_TrophyCount, Manage.Utility.GetStringFormat(961054, data.totalCount));
        }
        else
        {
            UIUtil.SetLabel(label_Rank, "---");
            UIUtil.SetLabel(label_StackCount, "SlayCount : ---");
            UIUtil.SetLabel(label_TrophyCount, Manage.Utility.GetStringFormat(961054, 0));
        }

        UIUtil.SetLabel(label_TrophyName, Manage.Utility.GetString(tblData.name));

        UIUtil.SetTexture(texture_Trophy, Manage.Utility.GetTrophyIcon(tblData.iconName));
        // Both textures get the same icon, and the mask copy is switched on or off below.
        UIUtil.SetTexture(texture_TrophyMask, Manage.Utility.GetTrophyIcon(tblData.iconName));

        // The mask is on when there is no record or when totalCount is 0 or less. For example,
        // totalCount 3 hides it.
        SetTrophyMaskActive(null == data ? true : data.totalCount <= 0);

        // Rank 5 shows the background, sprite and label. Rank 0, rank 21 or no record hides all
        // three.
        SetRankActive(null != data && data.rank <= 20 && 0 != data.rank);
    }

    private void SetTrophyMaskActive(bool isActive)
    {
        UIUtil.SetActive(texture_TrophyMask, isActive);
    }

    private void SetRankActive(bool isActive)
    {
        UIUtil.SetActive(sprite_TrophyBack, isActive);
        UIUtil.SetActive(sprite_Rank, isActive);
        UIUtil.SetActive(label_Rank, isActive);
    }
    #endregion

    #region Methods.OnClick
    public void OnClickTrophyItem()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The sound plays even when no handler is attached.
        if (null == onClickTrophyItem) return;

        onClickTrophyItem(UID);
    }
    #endregion
}
