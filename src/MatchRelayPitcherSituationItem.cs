/*
 * Relay-match pitcher panel: Apply stores the player and fills the base view, and SetActiveSkill
 * sets the skill-grade icon and the active-skill marker. The Intro and Out clips play on the
 * serialized Animation. Init and Clear add and remove the event on the EffectAniCheck found on the
 * base class's widget_Root.
 */
using LitJson;
using UnityEngine;

public class MatchRelayPitcherSituationItem : MatchPitcherSituationItem
{
	[SerializeField]
	private Animation animation;

	[SerializeField]
	private GameObject go_Skill;

	[SerializeField]
	private UISprite sprite_Skill;

	private Match.Player player;

	public void Init()
	{
		EffectAniCheck component = base.widget_Root.GetComponent<EffectAniCheck>();
		if (component != null)
		{
			component.AddEvent(this, "EndAnimation");
		}
	}

	public override void Clear()
	{
		base.Clear();
		EffectAniCheck component = base.widget_Root.GetComponent<EffectAniCheck>();
		if (component != null)
		{
			component.RemoveEventAll();
		}
	}

	public void Apply(Match.Player player)
	{
		this.player = player;
		base.Apply(this.player);
	}

	public void SetActiveSkill()
	{
		// Needs Apply first. A missing skill falls back to grade 0, and a missing grade gives an
		// empty icon name.
		SkillData data = SkillListTBL.GetData(this.player.playerBase.skillUID);
		SkillGradeData data2 = SkillGradeTBL.GetData((data != null) ? data.skillGrade : 0);
		bool flag = (this.player.skillCaster != null) ? this.player.skillCaster.GetisSkillActive() : false;
		if (this.sprite_Skill != null)
		{
			UIUtil.SetSprite(this.sprite_Skill, (data2 == null) ? string.Empty : data2.gradeIcon, false);
		}
		UIUtil.SetActive(this.go_Skill, flag);
	}

	public void PlayInAnimation()
	{
		if (this.player == null || this.animation == null)
		{
			return;
		}
		// Skips Play while Intro is already running, so repeated calls do not restart it.
		if (!this.animation.IsPlaying("Intro"))
		{
			this.animation.Play("Intro");
		}
	}

	public void PlayerOutAnimation()
	{
		if (this.player == null || this.animation == null)
		{
			return;
		}
		if (!this.animation.IsPlaying("Out"))
		{
			this.animation.Play("Out");
		}
	}

	private void ResetOutAnimation()
	{
		this.animation.Play("Out");
		// Rewinds Out to its first frame and samples it before stopping, leaving the object in the
		// clip's starting pose.
		this.animation["Out"].time = 0f;
		this.animation.Sample();
		this.animation.Stop();
	}
}
