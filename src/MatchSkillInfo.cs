using UnityEngine;

/// <summary>
/// A player's skill in the match detail view: its icon, name and explanation, lit when the
/// present situation satisfies it.
/// </summary>
public class MatchSkillInfo : UIBase
{
	[SerializeField] private UISprite sprite_Icon;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Explain;
	[SerializeField] private GameObject go_Active;

	public void ApplySkill(Match.Player player, Match.SkillCasting skillCasting, int skillUID)
	{
		SkillData skill = SkillListTBL.GetData(skillUID);

		// A player without a skill shows no skill panel.
		SetActive(skill != null);
		if (skill == null)
			return;

		UIUtil.SetSprite(sprite_Icon, skill.skillIcon, false);
		UIUtil.SetLabel(label_Name, skill.nameID);
		UIUtil.SetLabel(label_Explain, skill.skillExplainID);

		bool isActive = (skillCasting != null && player != null && skillCasting.IsSatisfySituation(skill, player));
		UIUtil.SetActive(go_Active, isActive);
	}
}
