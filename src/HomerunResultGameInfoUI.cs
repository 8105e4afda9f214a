/*
 * Fills the score part of the homerun result screen. Init sets the fixed title labels from string
 * IDs. ApplyGameInfo reads the current result from the HomerunManager singleton, writes the point,
 * homerun, combo and distance values, and then compares each value with the player's stored record
 * to show or hide a new-record mark. The titles are set once, while the values and marks change on
 * every ApplyGameInfo call.
 */
using UnityEngine;

using static Homerun;

public class HomerunResultGameInfoUI : UIBase
{
	[SerializeField]
	private UILabel label_ScoreTitle					= null;					// 스코어 타이틀

	[SerializeField]
	private UILabel label_TitlePoint					= null;					// 포인트 타이틀
	[SerializeField]
	private UILabel label_TitleHomerun					= null;					// 홈런 타이틀
	[SerializeField]
	private UILabel label_TitleCombo					= null;					// 콤보 타이틀
	[SerializeField]
	private UILabel label_TitleDistance					= null;					// 거리 타이틀

	[SerializeField]
	private UILabel label_ResultPoint					= null;					// 포인트 Count
	[SerializeField]
	private UILabel label_ResultHomerun					= null;					// 홈런 Count
	[SerializeField]
	private UILabel label_ResultCombo					= null;					// 콤보 Count
	[SerializeField]
	private UILabel label_ResultDistance				= null;					// 거리 Count

	[SerializeField]
	private UISprite sprite_NewRecordPoint				= null;					// 주간 포인트 신기록 마크
	[SerializeField]
	private UISprite sprite_NewRecordHomerun			= null;					// 주간 홈런 신기록 마크
	[SerializeField]
	private UISprite sprite_NewRecordCombo				= null;					// 주간 콤보 신기록 마크
	[SerializeField]
	private UISprite sprite_NewRecordDistance			= null;					// 주간 거리 신기록 마크

	/// <summary>
	/// Looked up through the singleton on every access rather than cached, so the panel reads
	/// whichever manager instance is current.
	/// </summary>
	private HomerunManager homerunMgr
	{
		get { return Singleton<HomerunManager>.Inst; }
	}

	/*************************************************************/
	/* Public Method
	/*************************************************************/
	#region Public Method

		public override void Init()
		{
			base.Init();
			this.SetDefaultUI();
		}

		public override void Clear()
		{
			base.Clear();
		}

	#endregion

	/*************************************************************/
	/* Private Method
	/*************************************************************/
	#region Private Method

		private void SetDefaultUI()
		{
			UIUtil.SetLabel(this.label_ScoreTitle, 914024, null);
			UIUtil.SetLabel(this.label_TitlePoint, 914027, null);
			UIUtil.SetLabel(this.label_TitleHomerun, 914028, null);
			UIUtil.SetLabel(this.label_TitleCombo, 914030, null);
			UIUtil.SetLabel(this.label_TitleDistance, 914029, null);
		}

	#endregion

	/*************************************************************/
	/* Event Method
	/*************************************************************/
	#region Event Method

		public void ApplyGameInfo()
		{
			// Without a manager, the labels and new-record marks keep whatever they showed last.
			if (this.homerunMgr == null)
			{
				return;
			}

			ResultInfo value = this.homerunMgr.GetResult();
			// Only the point total goes through the money formatter; the other counts reach their
			// labels as plain numbers.
			UIUtil.SetLabel(this.label_ResultPoint, Manage.Utility.GetMoneyText(value.point), null);
			UIUtil.SetLabel(this.label_ResultHomerun, value.hrCount, null);
			UIUtil.SetLabel(this.label_ResultCombo, value.combo, null);
			// Distance is truncated for display, so 123.9 shows as 123, while SetNewRecord
			// compares the untruncated value.
			UIUtil.SetLabel(this.label_ResultDistance, (int)value.distance, null);
			this.SetNewRecord(value);
		}

		private void SetNewRecord(ResultInfo info)
		{
			// Each index from 0 to 3 fetches the stored record for that index and is cast to
			// HomerunRecordType, so the switch depends on the enum values matching the record
			// indices; an index that matches no case changes no mark.
			for (byte b = 0; b < 4; b++)
			{
				RankRecordInfo rankRecordInfo = this.homerunMgr.GetMyRecordInfo(b);
				bool active = false;
				HomerunRecordType homerunRecordType = (HomerunRecordType)b;

				switch (homerunRecordType)
				{
				case HomerunRecordType.PointRecord:
					// The comparison is strictly greater, so a tie (500 points against a record of
					// 500) hides the mark.
					if (info.point > rankRecordInfo.value)
					{
						active = true;
					}
					this.sprite_NewRecordPoint.gameObject.SetActive(active);
					break;
				case HomerunRecordType.HomerunRecord:
					if (info.hrCount > rankRecordInfo.value)
					{
						active = true;
					}
					this.sprite_NewRecordHomerun.gameObject.SetActive(active);
					break;
				case HomerunRecordType.ComboRecord:
					if (info.combo > rankRecordInfo.value)
					{
						active = true;
					}
					this.sprite_NewRecordCombo.gameObject.SetActive(active);
					break;
				case HomerunRecordType.DistanceRecord:
					if (info.distance > rankRecordInfo.value)
					{
						active = true;
					}
					this.sprite_NewRecordDistance.gameObject.SetActive(active);
					break;
				}
			}
		}

	#endregion

}
