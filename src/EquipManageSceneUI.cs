/*
 * Tab bar for the equipment screen: each of three toggles reports a page number (9, 10, 11)
 * through OnChange to the onChange callback set by the scene, and Apply selects the toggle for a
 * page chosen in code.
 */
using System;

public class EquipManageSceneUI : UIManager
{
    #region UIObj
    [UnityEngine.SerializeField]
    public UIToggle[] tapList = new UIToggle[3];
    #endregion

    public Action<int> onChange;

    public override void Init()
    {
        NewBases(3);

        base.Init();

        UIActionButton.Active(tapList[0], 9, OnChange, Manage.Utility.GetString(929034), null);
        UIActionButton.Active(tapList[1], 10, OnChange, Manage.Utility.GetString(929149), null);
        UIActionButton.Active(tapList[2], 11, OnChange, Manage.Utility.GetString(929001), null);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Values other than 9, 10 and 11 leave every toggle unchanged.
    /// </summary>
    public void Apply(int type)
    {
        switch (type)
        {
            case 9: tapList[0].value = true; break;
            case 10: tapList[1].value = true; break;
            case 11: tapList[2].value = true; break;
        }
    }

    private void OnChange(int type)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if(onChange != null)
            onChange(type);
    }
}
