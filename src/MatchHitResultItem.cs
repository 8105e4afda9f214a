/*
 * Represents one at-bat result banner tied to a single TurnResult set in the inspector.
 * SetActive(TurnResult) shows the banner only for its own result. For other results the in-field
 * fly banner plays its fly animation instead of hiding. Set fills the team colours, emblem and
 * player name, SetRecord fills the record text, and EndAnimation hides the banner when the hit
 * presentation ends.
 */
using Match;
using UnityEngine;

public class MatchHitResultItem : UIBase
{
	[SerializeField]
	private UILabel label_Record;

	[SerializeField]
	private Unit.TeamInfoUI unit_TeamInfo;

	[SerializeField]
	private Unit.PlayerBaseUI unit_PlayerBase;

	[SerializeField]
	private Animation animation;

	[SerializeField]
	private TurnResult enum_Result = TurnResult.Max;

	public void Set(Player player, int teamID)
	{
		if (player == null)
			return;

		if(unit_TeamInfo != null)
		{
			this.unit_TeamInfo.SetTeamColorFromTeamID(teamID, 1f);
			this.unit_TeamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);
			this.unit_TeamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
		}
		if (unit_PlayerBase != null)
		{
			this.unit_PlayerBase.SetPlayerName(player.playerBase, UnitEnum.NameType.Name_Only);
			this.unit_PlayerBase.SetPlayerYear(player.playerBase, UnitEnum.Size.Large, false, UnitEnum.NameType.Name_Only);
		}
	}

	public override void SetActive(bool value)
	{
		base.SetActive(value);

		if (value == true)
		{
			// Calling OnDisable and then OnEnable restarts the InactiveTimer each time the banner
			// is shown, even if it was already active.
			InactiveTimer activeAnim = base.GetComponent<InactiveTimer>();
			if (activeAnim != null)
			{
				activeAnim.OnDisable();
				activeAnim.OnEnable();
			}
		}
	}

	/// <summary>
	/// 타석결과를 체크하고 활성화 , 비활성화 여부 체크하기
	/// </summary>
	public void SetActive(TurnResult _res)
	{
		// Max hides every banner, the in-field fly one included.
		if (_res == TurnResult.Max)
		{
			this.SetActive(false);
			return;
		}

		if (this.enum_Result == TurnResult.InFieldFly)
		{
			// Without an Animation, the fly banner ignores every non-Max result and is neither
			// shown nor hidden.
			if (animation == null)
				return;

			if (_res == this.enum_Result)
			{
				this.SetActive(true);
			}
			else if (animation.IsPlaying("CA_Result0512_Fly") == false)
			{
				animation.Play("CA_Result0512_Fly");
			}
		}
		else
		{

			this.SetActive(_res == this.enum_Result);
		}
	}
	
	/// <summary>
	/// 기록 내용 입력
	/// </summary>
	public void SetRecord(string recString)
	{
		// All-star games never show the record label.
		if (Instance.gameMgr.isAllStar)
		{
			UIUtil.SetActive(this.label_Record, false);
			return;
		}

		if (this.label_Record != null)
		{
			// Null or empty text hides the label.
			UIUtil.SetActive(this.label_Record, string.IsNullOrEmpty(recString) == false);
			UIUtil.SetLabel(this.label_Record, recString);
		}
	}

	/// <summary>
	/// 타격 연출 종료 후 Node 끄기
	/// </summary>
	public void EndAnimation()
	{
		this.SetActive(false);
	}
}
