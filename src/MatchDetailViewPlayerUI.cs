/*
 * Fills a player detail panel from a match player and that player's team: base info, team info,
 * stats, overall rating, position name, skill and stamina. Most widgets set in the inspector are
 * null-checked before use. Init sets up the skill and synergy widgets before the base setup.
 */
using UnityEngine;
using Net;
using Unit;

public class MatchDetailViewPlayerUI : UIBase {
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.SkillCasting skillCasting { get { return gameMgr.skillCasting; } }

    [SerializeField]
    private Unit.PlayerBaseUI unit_PlayerBaseUI;
    [SerializeField]
    private Unit.PlayerStatUI unit_PlayerStatUI;
    [SerializeField]
    private UILabel label_PlayerPos;
    [SerializeField]
    private UILabel label_RealOverall;
    [SerializeField]
    private Unit.TeamInfoUI unit_TeamInfoUI;

    [SerializeField]
    private MatchSkillInfo skillInfo;
    [SerializeField]
    private MatchSkillInfo synergyInfo;

    [SerializeField]
    private UIProgressBar progressBar_Stamina;

    [SerializeField]
    private UISprite sprite_Stamina;
    [SerializeField]
    private UILabel  label_Stamina;

    private bool isInit = false;
    private GameObjectPool goPool = null;
    private bool isTutorial { get { return Match.Instance.gameMgr.isTutorial; } }

    public override void Init() {
        if (skillInfo != null)
            skillInfo.Init();
        if (synergyInfo != null)
            synergyInfo.Init();
        base.Init();
    }
    public override void Clear() {
        base.Clear();
    }

    public void Apply(Match.Player player, Match.Team team) {
        // Nothing is updated when either argument is null. Init runs first whenever isInit is
        // false.
        if (player != null && team != null) {
            if (!isInit)
                Init();
            if (unit_PlayerBaseUI != null)
                unit_PlayerBaseUI.Apply(player.playerBase);
            if (unit_TeamInfoUI != null)
                unit_TeamInfoUI.Apply(team.teamInfo);
            // In a tutorial the stats and overall come from the player's base data. Otherwise the
            // match player's own stats and realOverall are shown.
            if (isTutorial) {
                unit_PlayerStatUI.Apply(player.playerBase);
                UIUtil.SetLabel(label_RealOverall, player.playerBase.overall.ToString());
            } else {
                unit_PlayerStatUI.Apply(player);
                UIUtil.SetLabel(label_RealOverall, player.realOverall.ToString());
            }
            if (label_PlayerPos != null)
                UIUtil.SetLabel(label_PlayerPos, Manage.Utility.GetPositionNameENG(player.isBatter ? player.batterPos : player.pitcherPos));
            //스킬
            if (skillInfo != null)
                skillInfo.ApplySkill(player, skillCasting, player.playerBase.skillUID);

            // The synergy widget is always hidden here.
            if (synergyInfo != null)
                UIUtil.SetActive(synergyInfo, false);
                        
            // 스테미너
            if (progressBar_Stamina != null) {
                // The bar is set to 1 minus StaminaRate, and the label shows StaminaRate as a
                // truncated percentage. A rate of 0.256 gives a bar of 0.744 and a label value of
                // 25. Both update only when the bar is assigned.
                UIUtil.SetProgressBar(progressBar_Stamina, 1f - player.StaminaRate);
                int stamina = (int)(player.StaminaRate * 100f);
                UIUtil.SetLabel(label_Stamina, Manage.Utility.GetStringFormat(910136, stamina));
            }
        }
    }

    public void Refresh() {}
}
