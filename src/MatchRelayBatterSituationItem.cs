/*
 * Drives the relay-match batter panel. Apply stores the player and fills the base view.
 * PlayInAnimation refreshes that view, sets the skill-grade icon and plays Intro.
 * PlayOutorGoAnimation then picks the Out or GO clip from the relay simulator's current result.
 * The last clip started is kept in clipName so that ResetAnimation can rewind it to its first
 * frame and hide the panel. isPlaying is set by the out-or-go step and cleared by ResetAnimation,
 * while Init and Clear add and remove this item's EffectAniCheck event.
 */
using LitJson;
using System.Runtime.InteropServices;
using UnityEngine;

public class MatchRelayBatterSituationItem : MatchBatterSituationItem
{
	[SerializeField]
	private Animation animation_Batter;

	[SerializeField]
	private GameObject go_Skill;

	[SerializeField]
	private UISprite sprite_Skill;

	[SerializeField]
	private UISprite sprite_Order;

	/// <summary>
	/// Player given to Apply; PlayInAnimation reads it, so Apply must run first.
	/// </summary>
	private Match.Player player;

	/// <summary>
	/// Name of the clip ResetAnimation rewinds; while it is empty, no animation has been started
	/// and the rewind is skipped.
	/// </summary>
	private string clipName = string.Empty;

	/// <summary>
	/// Classifies the simulator's current result: walks, hits and home runs give GO, while
	/// strikeouts and the listed fly and ground outs give OUT. Runner-advance outs, steals and any
	/// other result give NONE, and IN is never returned.
	/// </summary>
	private MatchRelayBatterSituationItem.State GetIsOut()
	{
		switch (this.relaySimulator.simulationResult)
		{
		case SimulationResult._BALLS:
		case SimulationResult._BALLS_1POINT:
		case SimulationResult._HIT:
		case SimulationResult._HIT_1POINT:
		case SimulationResult._HIT_2POINT:
		case SimulationResult._HIT_2BASE:
		case SimulationResult._HIT_2BASE_1POINT:
		case SimulationResult._HIT_2BASE_2POINT:
		case SimulationResult._HIT_2BASE_3POINT:
		case SimulationResult._HIT_3BASE:
		case SimulationResult._HIT_3BASE_1POINT:
		case SimulationResult._HIT_3BASE_2POINT:
		case SimulationResult._HIT_3BASE_3POINT:
		case SimulationResult._HOMERUN_1RUNNER:
		case SimulationResult._HOMERUN_2RUNNER:
		case SimulationResult._HOMERUN_3RUNNER:
		case SimulationResult._HOMERUN_4RUNNER:
			return MatchRelayBatterSituationItem.State.GO;
		case SimulationResult._STRIKE_OUT:
		case SimulationResult._OUTFIELD_F_OUT:
		case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
		case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
		case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
		case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
		case SimulationResult._INFIELD_B_OUT:
		case SimulationResult._INFIELD_B_2OUT:
		case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
		case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
			return MatchRelayBatterSituationItem.State.OUT;
		case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
		case SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT:
		case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
		case SimulationResult._STEAL_12BASE:
		case SimulationResult._STEAL_12BASE_FAIL:
		case SimulationResult._STEAL_23BASE:
		case SimulationResult._STEAL_23BASE_FAIL:
		case SimulationResult._STEAL_3HBASE:
		case SimulationResult._STEAL_3HBASE_FAIL:
			return MatchRelayBatterSituationItem.State.NONE;
		default:
			return MatchRelayBatterSituationItem.State.NONE;
		}
	}

	/// <summary>
	/// Reads the simulator from the Match singleton on each access, so the result always reflects
	/// the current relay simulation.
	/// </summary>
	private RelayMatchSimulator relaySimulator
	{
		get
		{
			return Match.Instance.relaySimulator;
		}
	}

	public bool isPlaying
	{
		get;
		set;
	}

	public override void Clear()
	{
		base.Clear();
		// Only an EffectAniCheck on this same GameObject is cleared; if none is attached, the step
		// is skipped.
		EffectAniCheck component = base.GetComponent<EffectAniCheck>();
		if (component != null)
		{
			component.RemoveEventAll();
		}
	}

	public override void Init()
	{
		EffectAniCheck component = base.GetComponent<EffectAniCheck>();
		if (component != null)
		{
			// Registers this item under the callback name EndAnimation; Clear undoes this with
			// RemoveEventAll on the same component.
			component.AddEvent(this, "EndAnimation");
		}
	}

	public void Apply(Match.Player player)
	{
		this.player = player;
		base.Apply(this.player);
		if (this.sprite_Order != null)
		{
			// Flags the order sprite for a redraw after the base view has been updated.
			this.sprite_Order.MarkAsChanged();
		}
	}

	public void PlayInAnimation()
	{
		// Re-applies the stored player, so calling this before Apply fails on a null player.
		base.Apply(this.player);
		SkillData data = SkillListTBL.GetData(this.player.playerBase.skillUID);
		// The skill marker is shown only when the player has a skill caster that reports its skill
		// active.
		bool flag = (this.player.skillCaster != null) ? this.player.skillCaster.GetisSkillActive() : false;
		// A missing skill entry falls back to grade 0, and a missing grade entry leaves the icon
		// name empty.
		SkillGradeData data2 = SkillGradeTBL.GetData((data != null) ? data.skillGrade : 0);
		if (this.sprite_Skill != null)
		{
			UIUtil.SetSprite(this.sprite_Skill, (data2 == null) ? string.Empty : data2.gradeIcon, false);
		}
		this.SetActiveSkill(flag);
		this.animation_Batter.Play("Intro");
		this.clipName = "Intro";
		if (this.sprite_Order != null)
		{
			this.sprite_Order.MarkAsChanged();
		}
	}

	public void PlayOutorGoAnimation()
	{
		// For NONE neither clip plays, yet isPlaying is still set to true below.
		switch (this.GetIsOut())
		{
		case MatchRelayBatterSituationItem.State.OUT:
			this.PlayOutAnimation();
			break;
		case MatchRelayBatterSituationItem.State.GO:
			this.PlayGoAnimation();
			break;
		}
		this.isPlaying = true;
	}

	public void PlayOutAnimation()
	{
		this.animation_Batter.Play("Out");
		this.clipName = "Out";
		if (this.sprite_Order != null)
		{
			this.sprite_Order.MarkAsChanged();
		}
	}

	public void PlayGoAnimation()
	{
		this.animation_Batter.Play("GO");
		this.clipName = "OutLoop";
		if (this.sprite_Order != null)
		{
			this.sprite_Order.MarkAsChanged();
		}
	}

	private void SetActiveSkill(bool isActiveSkill)
	{
		UIUtil.SetActive(this.go_Skill, isActiveSkill);
	}

	public void ResetAnimation()
	{
		if (string.Empty != this.clipName)
		{
			this.animation_Batter.Play(this.clipName);
			// Playing the clip, moving to time 0 and sampling poses the object at the clip's first
			// frame before Stop halts it, so the next showing starts from that pose.
			this.animation_Batter[this.clipName].time = 0f;
			this.animation_Batter.Sample();
			this.animation_Batter.Stop();
		}
		// Hides this item and clears isPlaying whether or not a clip was rewound.
		UIUtil.SetActive(this, false);
		this.isPlaying = false;
		if (this.sprite_Order != null)
		{
			this.sprite_Order.MarkAsChanged();
		}
	}

	private enum State
	{
		NONE,
		IN,
		OUT,
		GO
	}
}
