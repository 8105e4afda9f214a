/*
 * Shows two staff members from a TeamManage.SetInfo side by side, with slot 0 for the destination
 * staff and slot 1 for the source. Apply stops if the info or either staff is null. Otherwise it
 * fills the fixed labels, then the front and back cards, the stat comparison panels, the per-staff
 * InfoUI panels and the position label, in that order. Card components are cached, so repeated
 * Apply calls reuse them instead of instantiating again.
 */
using UnityEngine;

public class StaffCompareUI : UIBase
{
	[SerializeField] GameObject[] go_FrontCard;
	[SerializeField] GameObject[] go_BackCard;

	[SerializeField] TeamManagePlayerStatCompareUI destStatUI;
	[SerializeField] TeamManagePlayerStatCompareUI srcStatUI;

	[SerializeField] InfoUI destInfoUI;
	[SerializeField] InfoUI srcInfoUI;

	[SerializeField] Unit.StringUIs stringUIs;
	[SerializeField] UILabel label_StaffChange;

	/// <summary>
	/// These two-slot caches match go_FrontCard and go_BackCard by index, so both anchor arrays
	/// need at least two entries.
	/// </summary>
	StaffFrontCardUI[] frontCard = new StaffFrontCardUI[2];
	StaffBackCardUI[] backCard = new StaffBackCardUI[2];

	public void Apply(TeamManage.SetInfo info)
	{
		if (info == null) { return; }
		if (info.destStaff == null) { return; }
		if (info.srcStaff == null) { return; }

		InitLabel();
		SetCard(0, info.destStaff);
		SetCard(1, info.srcStaff);
		SetStat(info.destStaff, info.srcStaff);
		SetInfo(info);
		SetChangeLabel(info.destStaff.staffPosition, info.srcStaff.staffPosition);
	}

	void InitLabel()
	{
		// Slots 0 and 2 get one string id and slots 1 and 3 another, so each pair shows the same
		// text.
		Unit.StringUIs.SetLabel(stringUIs, 0, 925682);
		Unit.StringUIs.SetLabel(stringUIs, 1, 941001);
		Unit.StringUIs.SetLabel(stringUIs, 2, 925682);
		Unit.StringUIs.SetLabel(stringUIs, 3, 941001);
	}

	void SetCard(int index, StaffBase staff)
	{
		// The prefab is created under the anchor only on first use; later calls just re-apply the
		// new staff.
		if (null == frontCard[index])
		{
			frontCard[index] = UIUtil.GetPrefab<StaffFrontCardUI>(go_FrontCard[index], AppResc.staffFrontCardPrefab, true);
		}

		frontCard[index].Apply(staff);
		frontCard[index].SetActive(true);
		frontCard[index].SetEnableCollider(false);

		if (null == backCard[index])
		{
			backCard[index] = UIUtil.GetPrefab<StaffBackCardUI>(go_BackCard[index], AppResc.staffBackCardPrefab, true);
		}
		backCard[index].Apply(staff);
		backCard[index].SetActive(true);
		backCard[index].SetEnableCollider(false);
	}

	void SetStat(StaffBase destStaff, StaffBase srcStaff)
	{
		destStatUI.Apply(destStaff);
		srcStatUI.Apply(srcStaff);
	}

	void SetInfo(TeamManage.SetInfo info)
	{
		destInfoUI.Apply(info.destStaff, info.rosterNo, info.isDH);
		srcInfoUI.Apply(info.srcStaff, info.rosterNo, info.isDH);
	}

	void SetChangeLabel(Staff.Position destPos, Staff.Position srcPos)
	{
		// The label is written only when both positions are equal; otherwise it logs and keeps
		// whatever text it had before.
		if (destPos != srcPos) {
			Debug.LogError("destPos == srcPos");
			return;
		}

		string str = Manage.Utility.GetStringFormat(941039, Staff.StaffUtility.GetPosition(destPos));
		UIUtil.SetLabel(label_StaffChange, str);
	}

	[System.Serializable]
	public class InfoUI
	{
		[SerializeField] UISprite sprite_PlayStyle;
		[SerializeField] UILabel label_PlayStyleCount;
		[SerializeField] UILabel label_TeamEffect;

		public void Apply(StaffBase staff, int rosterNo, bool isDH)
		{
			if (staff == null) { return; }

			SetPlayStyleSprite(staff.staffStyle);
			SetPlayStyleCount(staff, rosterNo, isDH);
			SetTeamEffect(staff);
		}

		void SetPlayStyleSprite(PlayStyle style)
		{
			// The common card atlas is assigned only when no atlas is set or its texture is null,
			// so an existing atlas is kept.
			if (null == sprite_PlayStyle.atlas || sprite_PlayStyle.atlas.texture == null)
			{
				sprite_PlayStyle.atlas = AppAtlas.Utility.GetCardCommonAtlas();
			}

			string style_bgName = StaffCard.Utility.GetStyleBGName(style, UnitEnum.Size.Large);
			UIUtil.SetSprite(sprite_PlayStyle, style_bgName);
		}

		void SetPlayStyleCount(StaffBase staff, int rosterNo, bool isDH)
		{
			// The count label is shown only for managers; other positions hide it and skip the
			// roster lookup.
			UIUtil.SetActive(label_PlayStyleCount, staff.staffPosition == Staff.Position.Manager);

			if (staff.staffPosition != Staff.Position.Manager) { return; }

			Roster r = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
			// Without a roster, both format placeholders show "0".
			if (r == null) { UIUtil.SetLabel(label_PlayStyleCount, string.Format(Manage.Utility.GetString(941105), "0", "0")); return; }

			int sameStyleCnt = r.GetSamePlayStyleCount(staff.staffStyle, isDH);
			// The second value is the roster's max count minus one; for example, a max of 10 shows
			// 9.
			UIUtil.SetLabel(label_PlayStyleCount, string.Format(Manage.Utility.GetString(941105), sameStyleCnt.ToString(), (r.GetMaxCount() - 1).ToString()));
		}

		void SetTeamEffect(StaffBase staff)
		{
			string str = Staff.StaffUtility.GetTeamEffDesc(staff);
			UIUtil.SetLabel(label_TeamEffect, str);
		}
	}
}
