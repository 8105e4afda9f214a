using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// A player's skills in a match: each is active while its situation holds, and an active
	/// skill adds its stats to the player's skill status.
	/// </summary>
	public class SkillCaster
	{
		public class Skill
		{
			public SkillData skillData;
			/// <summary> A skill proper (shown with its grade icon), not a synergy's. </summary>
			public bool isSkill;
			/// <summary> Whether its situation held at the last apply. </summary>
			public bool isActive;
		}

		public List<Skill> skills = new List<Skill>();

		public SkillCaster(int skillID, bool isSkill)
		{
			AddSkill(skillID, isSkill);
		}

		/// <summary> A skill ID with no table row is skipped. </summary>
		public void AddSkill(int skillID, bool isSkill)
		{
			SkillData data = SkillListTBL.GetData(skillID);
			if (data == null)
				return;

			Skill skill = new Skill();
			skill.skillData = data;
			skill.isSkill = isSkill;
			skills.Add(skill);
		}

		/// <summary>
		/// Marks each skill active when casting finds its situation, and adds the stats of the
		/// active ones to the player's skill status. True when any skill applies.
		/// </summary>
		public bool ApplyTo(Player player, SkillCasting casting)
		{
			bool hasApply = false;
			for (int i = 0; i < skills.Count; i++)
			{
				Skill skill = skills[i];
				skill.isActive = casting.IsSatisfySituation(skill.skillData, player);
				if (skill.isActive == false)
					continue;

				foreach (AddStatData addStat in skill.skillData.addStat)
				{
					if (addStat != null && addStat.isValid)
						addStat.Apply(player.playerBase.skillStatus);
				}
				hasApply = true;
			}
			return hasApply;
		}

		/// <summary>
		/// Turns every skill off. True when any was active, so the player's status is recalculated.
		/// </summary>
		public bool ApplyResetTo(Player player, SkillCasting casting)
		{
			bool hasApply = false;
			for (int i = 0; i < skills.Count; i++)
			{
				if (skills[i].isActive)
					hasApply = true;
				skills[i].isActive = false;
			}
			return hasApply;
		}

		public bool GetisSkillActive()
		{
			for (int i = 0; i < skills.Count; i++)
			{
				if (skills[i].isActive)
					return true;
			}
			return false;
		}
	}
}
