/*
 * Shows a popup naming the replaced skill and its replacement, plays a timed animation, then hides
 * itself. Open activates the UI through MainUI and calls Apply, which fills both labels, starts a
 * 2.2-second timer and switches the animation on. While the animation flag is set, closing through
 * OnClose or Shuts is ignored. Update polls the timer and, once it expires, clears the flag and
 * closes the box.
 */
using UnityEngine;
using Manage;

public class SkillChangeMessageBoxUI : UIBase
{
    [SerializeField] private GameObject ani_Skill;
    [SerializeField] private UILabel label_PrevSkill;
    [SerializeField] private UILabel label_NewSkill;
    [SerializeField] private UILabel label_Desc;

    bool isActiveAni = false;

    const float EXPIRE_TIMER = 2.2f;

    ExpireTimer timer = new ExpireTimer();

    #region Public Method

    public static SkillChangeMessageBoxUI Open(int newSkillID, int prevSkillID)
    {
        SkillChangeMessageBoxUI ui = MainUI.ActiveUI<SkillChangeMessageBoxUI>(UI.SkillChangeMessageBoxUI, new UIResc("UI/MessageBox/SkillChangeMessageBoxUI"), true, false);
        if (ui != null)
            ui.Apply(newSkillID, prevSkillID);
        return ui;
    }

    #endregion // Public Method

    #region UIBase

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Desc, 925251); // 기존의 물리 방어 상승 효과는 사라집니다.

        SetAniState(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns true even when OnClose ignores the request during the animation.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    #endregion // UIBase

    void Update()
    {
        if (isActiveAni)
        {
            if(timer.isExpire)
            {
                // Clearing the flag first is what lets the following OnClose get past its guard.
                SetAniState(false);
                OnClose();
            }
        }
    }

    public void OnClose()
    {
        if (isActiveAni)
            return;

        SetAniState(false);
        SetActive(false);
    }

    public void Apply(int newSkillID, int prevSkillID)
    {
        // Looks up prevSkillID for the previous-skill label; if the table has no entry, the label
        // falls back to fixed string 1796.
        SkillData newSkillData = SkillListTBL.GetData(prevSkillID);
        string str = string.Empty;
        if (newSkillData == null)
            str = Utility.GetString(1796); // 암흑
        else
            str = Utility.GetString(newSkillData.nameID);

        UIUtil.SetLabel(label_PrevSkill, str);

        SkillData skillData = SkillListTBL.GetData(newSkillID);
        str = string.Empty;
        if (skillData == null)
            str = Utility.GetString(1798); // 사신
        else
            str = Utility.GetString(skillData.nameID);

        UIUtil.SetLabel(label_NewSkill, str);

        timer.Active(EXPIRE_TIMER);        
        SetAniState(true);

        AppSound.PlayUISound(UIEffectSound.Enchant_Restore);
    }

    void SetAniState(bool isActive)
    {
        // If ani_Skill has no Animation component, the flag is left unchanged. Apply then leaves
        // the box closable at once, and Update never auto-closes it.
        Animation ani_component = ani_Skill.GetComponent<Animation>();        
        if (ani_component == null)
            return;

        isActiveAni = isActive;
        UIUtil.SetActive(ani_Skill, isActive);
    }    
}
