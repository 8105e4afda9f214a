/*
 * Shows one equipment item's details in one of three panels: enchant, transcend or set detail.
 * Each panel is a serializable group of widget references held in public fields. Init sets up the
 * buttons of each panel that is assigned. Apply asks GetModeType for a mode, fills the matching
 * panel from the EquipBase, then sets each panel's root active or inactive by whether it matches
 * that mode. EquipSetStatViewUI draws one tier of a set bonus, and the public On* methods forward
 * to optional Action callbacks.
 */
using System;
using UnityEngine;
using Equip;

public class EquipDetailViewItemUI : UIBase
{
	/// <summary>
	/// Enchant panel for an item that gains experience. Besides name, grade and stats, it shows an
	/// experience gauge and texts, plus a count of unequipped items that pass this item's filter.
	/// </summary>
	[Serializable]
	public class EquipEnchantInfoUI
	{
		/// <summary>
		/// Object whose active state SetActive toggles. Hiding it hides the whole panel.
		/// </summary>
		public GameObject root;

		public UILabel label_EquipName;

		public UISprite sprite_EquipGrade;

		public UILabel label_EquipStat;

		public UILabel label_ExpPoint;

		public UILabel label_ExpPercent;

		/// <summary>
		/// Optional: SetGauge skips it when unassigned, otherwise writes expAmount into its
		/// fillAmount.
		/// </summary>
		public UISprite sprite_Gauge;

		public UILabel label_srcDesc;

		public UILabel label_SrcCount;

		public UIButtonEx buttonEx_ExpUp;

		public UIButtonEx buttonEx_UnEquip;

		public void Init()
		{
			UIUtil.SetButton(buttonEx_ExpUp, true, 932105, null);
			UIUtil.SetButton(buttonEx_UnEquip, true, 932125, null);
		}

		/// <summary>
		/// A null item hides the panel and writes nothing. Otherwise the panel is shown first and
		/// each field is filled in turn. The setters read equipData, partsData and the experience
		/// values directly, so a non-null item must carry them.
		/// </summary>
		public void Apply(EquipBase _eqBase)
		{
			if (_eqBase == null)
			{
				this.SetActive(false);
				return;
			}
			this.SetActive(true);
			this.SetEquipName(_eqBase);
			this.SetEquipGrade(_eqBase);
			this.SetEquipStat(_eqBase);
			this.SetGauge(_eqBase);
			this.SetExpPrecent(_eqBase);
			this.SetExpPoint(_eqBase);
			this.SetSrcCount(_eqBase);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(this.root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(this.label_EquipName, _eqBase.nameID, null);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(this.sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		/// <summary>
		/// Builds one line per extra stat, using statLines to decide whether a newline separator is
		/// needed. This loop stops at the first entry whose value is zero or below: for {Power 5,
		/// Speed 0, Contact 3} only the Power line is shown.
		/// </summary>
		private void SetEquipStat(EquipBase _eqBase)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			int statLines = 0;
			AddStatData[] addStat = _eqBase.equipData.addStat;
			int i = 0;
			while (i < addStat.Length)
			{
				AddStatData addStatData = addStat[i];
				if (0 >= addStatData.statValue)
				{
					break;
				}
				if (0 < statLines)
				{
					stringBuilder.Append("\n");
				}
				stringBuilder.Append(Manage.Utility.GetStringFormat(932128, new object[]
				{
					Manage.Utility.GetAddStatName(addStatData.statType),
					addStatData.statValue
				}));
				statLines++;
				i++;
			}
			UIUtil.SetLabel(this.label_EquipStat, stringBuilder.ToString(), null);
		}

		private void SetGauge(EquipBase _eqBase)
		{
			if (null != this.sprite_Gauge)
			{
				this.sprite_Gauge.fillAmount = _eqBase.expAmount;
			}
		}

		private void SetExpPrecent(EquipBase _eqBase)
		{
			string percentText = Manage.Utility.GetStringFormat(932130, new object[]
			{
				_eqBase.expPrecent
			});
			UIUtil.SetLabel(this.label_ExpPercent, percentText, null);
		}

		private void SetExpPoint(EquipBase _eqBase)
		{
			// Passes the current exp and the part's maxExpPoint as the two format arguments, for
			// example 120 and 500.
			string pointText = Manage.Utility.GetStringFormat(932129, new object[]
			{
				_eqBase.exp,
				_eqBase.partsData.maxExpPoint
			});
			UIUtil.SetLabel(this.label_ExpPoint, pointText, null);
		}

		/// <summary>
		/// Counts unequipped items that pass the filter for this item's equipment type. A positive
		/// count goes through GetMoneyText into a formatted string, while zero selects a fixed
		/// string instead.
		/// </summary>
		private void SetSrcCount(EquipBase _eqBase)
		{
			UIUtil.SetLabel(this.label_srcDesc, 932102, null);
			System.Collections.Generic.List<EquipBase> materials = new System.Collections.Generic.List<EquipBase>();
			System.Collections.Generic.List<EquipBase> noneEquips = Singleton<EquipManager>.Inst.GetNoneEquips();
			foreach (EquipBase current in noneEquips)
			{
				// The filter type depends only on _eqBase, so it is the same on every iteration.
				TeamManage.Equip.EquipFilterType filterTypeByEquipType = Equip.Utility.GetFilterTypeByEquipType(_eqBase.enum_EquipType);
				if (Equip.Utility.IsFilter(filterTypeByEquipType, current))
				{
					materials.Add(current);
				}
			}
			if (null != materials)
			{
				if (0 < materials.Count)
				{
					UIUtil.SetLabel(this.label_SrcCount, Manage.Utility.GetStringFormat(932101, new object[]
					{
						Manage.Utility.GetMoneyText(materials.Count)
					}), null);
				}
				else
				{
					UIUtil.SetLabel(this.label_SrcCount, 932103, null);
				}
			}
		}
	}

	/// <summary>
	/// Transcend panel: same layout as the enchant panel, but its bottom line reports whether the
	/// item can transcend instead of counting materials.
	/// </summary>
	[Serializable]
	public class EquipTranscendInfoUI
	{
		public GameObject root;

		public UILabel label_EquipName;

		public UISprite sprite_EquipGrade;

		public UILabel label_EquipStat;

		public UILabel label_ExpPoint;

		public UILabel label_ExpPercent;

		public UISprite sprite_Gauge;

		public UILabel label_srcDesc;

		public UILabel label_SrcCount;

		public UIButtonEx buttonEx_Transcend;

		public UIButtonEx buttonEx_UnEquip;

		public void Init()
		{
			UIUtil.SetButton(this.buttonEx_Transcend, true, 932106, null);
			UIUtil.SetButton(this.buttonEx_UnEquip, true, 932125, null);
		}

		public void Apply(EquipBase _eqBase)
		{
			if (_eqBase == null)
			{
				this.SetActive(false);
				return;
			}
			this.SetActive(true);
			this.SetEquipName(_eqBase);
			this.SetEquipGrade(_eqBase);
			this.SetEquipStat(_eqBase);
			this.SetGauge(_eqBase);
			this.SetExpPrecent(_eqBase);
			this.SetExpPoint(_eqBase);
			this.SetSrcCount(_eqBase);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(this.root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(this.label_EquipName, _eqBase.nameID, null);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(this.sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		private void SetEquipStat(EquipBase _eqBase)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			int statLines = 0;
			AddStatData[] addStat = _eqBase.equipData.addStat;
			int i = 0;
			while (i < addStat.Length)
			{
				AddStatData addStatData = addStat[i];
				// Non-positive entries are skipped rather than ending the loop: {Power 5, Speed 0,
				// Contact 3} yields the Power and Contact lines joined by a newline.
				if (0 < addStatData.statValue)
				{
					if (0 < statLines)
					{
						stringBuilder.Append("\n");
					}
					stringBuilder.Append(Manage.Utility.GetStringFormat(932128, new object[]
					{
						Manage.Utility.GetAddStatName(addStatData.statType),
						addStatData.statValue
					}));
					statLines++;
				}
				i++;
			}
			UIUtil.SetLabel(this.label_EquipStat, stringBuilder.ToString(), null);
		}

		private void SetGauge(EquipBase _eqBase)
		{
			if (null != this.sprite_Gauge)
			{
				this.sprite_Gauge.fillAmount = _eqBase.expAmount;
			}
		}

		private void SetExpPrecent(EquipBase _eqBase)
		{
			string percentText = string.Format(Module1.ke<string>(3671140758u), _eqBase.expPrecent);
			UIUtil.SetLabel(this.label_ExpPercent, percentText, null);
		}

		private void SetExpPoint(EquipBase _eqBase)
		{
			string pointText = Manage.Utility.GetStringFormat(932129, new object[]
			{
				_eqBase.exp,
				_eqBase.partsData.maxExpPoint
			});
			UIUtil.SetLabel(this.label_ExpPoint, pointText, null);
		}

		/// <summary>
		/// IsPossibleTranscend on grade and equipType selects both the text and the colour: Normal
		/// when allowed, Warning when not.
		/// </summary>
		private void SetSrcCount(EquipBase _eqBase)
		{
			UIUtil.SetLabel(this.label_srcDesc, 932136, null);
			bool canTranscend = Equip.Utility.IsPossibleTranscend(_eqBase.grade, _eqBase.equipType);
			UIUtil.SetLabel(this.label_SrcCount, (!canTranscend) ? 932138 : 932137, null);
			UIUtil.SetColor(this.label_SrcCount, (!canTranscend) ? ContentsColorTBL.GetColor(ContentsColor.Warning) : ContentsColorTBL.GetColor(ContentsColor.Normal));
		}
	}

	/// <summary>
	/// Set detail panel: shows name, grade and stats, and keeps the wearer, set row and item in
	/// read-only properties for other code to use. It also has two EquipSetStatViewUI slots for set
	/// bonus tiers.
	/// </summary>
	[Serializable]
	public class EquipDetailSetInfoUI
	{
		public GameObject root;

		public UILabel label_EquipName;

		public UISprite sprite_EquipGrade;

		public UILabel label_EquipStat;

		public UILabel label_EquipSetName;

		public UILabel label_EquipSetDesc;

		public EquipDetailViewItemUI.EquipSetStatViewUI uiSetStatView1;

		public EquipDetailViewItemUI.EquipSetStatViewUI uiSetStatView2;

		public UIButtonEx buttonEx_DetailOk;

		public UIButtonEx buttonEx_UnEquip;

		/// <summary>
		/// Wearer of the last applied item, or null when that item is not equipped.
		/// </summary>
		public PlayerBase playerBase
		{
			get;
			private set;
		}

		/// <summary>
		/// Set table row, looked up in Apply only when the item's setID is positive.
		/// </summary>
		public EquipSetData setData
		{
			get;
			private set;
		}

		public EquipBase equipBase
		{
			get;
			private set;
		}

		public void Init()
		{
			UIUtil.SetButton(this.buttonEx_DetailOk, true, 932107, null);
			UIUtil.SetButton(this.buttonEx_UnEquip, true, 932125, null);
		}

		public void Apply(EquipBase _eqBase)
		{
			if (_eqBase == null)
			{
				this.SetActive(false);
				return;
			}
			this.SetActive(true);
			this.equipBase = _eqBase;
			// The player card is searched by playerUniqueID only for an equipped item.
			this.playerBase = ((_eqBase == null || !_eqBase.isEquip) ? null : Manage.Utility.FindPlayerCard(_eqBase.playerUniqueID));
			if (_eqBase != null && 0 < _eqBase.setID)
			{
				this.setData = EquipSetTBL.GetData(_eqBase.setID);
			}
			this.SetEquipName(_eqBase);
			this.SetEquipGrade(_eqBase);
			this.SetEquipStat(_eqBase);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(this.root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(this.label_EquipName, _eqBase.nameID, null);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(this.sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		private void SetEquipStat(EquipBase _eqBase)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			int statLines = 0;
			AddStatData[] addStat = _eqBase.equipData.addStat;
			int i = 0;
			while (i < addStat.Length)
			{
				AddStatData addStatData = addStat[i];
				if (0 < addStatData.statValue)
				{
					if (0 < statLines)
					{
						stringBuilder.Append("\n");
					}
					stringBuilder.Append(Manage.Utility.GetStringFormat(932128, new object[]
					{
						Manage.Utility.GetAddStatName(addStatData.statType),
						addStatData.statValue
					}));
					statLines++;
				}
				i++;
			}
			UIUtil.SetLabel(this.label_EquipStat, stringBuilder.ToString(), null);
		}

		/// <summary>
		/// Shows the set name and description labels only for set equipment, then fills them from
		/// the EquipSetTBL row. If the row is missing, the labels stay visible with whatever text
		/// they had.
		/// </summary>
		private void SetSetDescInfo(EquipBase _eqBase)
		{
			if (_eqBase == null)
			{
				return;
			}
			UIUtil.SetActive(this.label_EquipSetName, _eqBase.isSetEquip);
			UIUtil.SetActive(this.label_EquipSetDesc, _eqBase.isSetEquip);
			if (!_eqBase.isSetEquip)
			{
				return;
			}
			EquipSetData data = EquipSetTBL.GetData(_eqBase.setID);
			if (data == null)
			{
				return;
			}
			UIUtil.SetLabel(this.label_EquipSetName, data.nameNO, null);
			UIUtil.SetLabel(this.label_EquipSetDesc, data.descNO, null);
		}
	}

	/// <summary>
	/// One tier of a set bonus: a title with the tier's item count and a stat row whose background
	/// shows whether the player reaches that tier.
	/// </summary>
	[Serializable]
	public class EquipSetStatViewUI
	{
		/// <summary>
		/// The integer value is the index into setDatas: First reads entry 0, Secound reads entry
		/// 1.
		/// </summary>
		public enum SetNoType
		{
			First,
			Secound
		}

		public EquipDetailViewItemUI.EquipSetStatViewUI.SetNoType enum_SetType;

		public UIGrid uiGrid;

		public UILabel label_SetName;

		public GameObject goRootStat1;

		public UILabel label_Stat1;

		public UISprite sprite_StatBG1;

		public GameObject goRootStat2;

		public UILabel label_Stat2;

		public UISprite sprite_StatBG2;

		/// <summary>
		/// Tier chosen by the last Apply, or null when the set has no entry at this index.
		/// </summary>
		private EquipSetUnit setUnit;

		/// <summary>
		/// Reset clears the title and hides both stat rows first, so a missing set or tier leaves
		/// the view empty. Example: with Secound and two tiers, setDatas[1] is used; with one tier,
		/// setUnit is null and nothing more is drawn.
		/// </summary>
		public void Apply(PlayerBase player, EquipSetData _eqSet)
		{
			this.Reset();
			this.setUnit = ((_eqSet == null || (int)this.enum_SetType >= _eqSet.setDatas.Count) ? null : _eqSet.setDatas[(int)this.enum_SetType]);
			if (this.setUnit != null)
			{
				UIUtil.SetLabel(this.label_SetName, Manage.Utility.GetStringFormat(932108, new object[]
				{
					_eqSet.setDatas[(int)this.enum_SetType].setCount
				}), null);
				this.SetOption1(_eqSet);
				// player must be non-null here. Both backgrounds turn White when the player's
				// equipped count for this set reaches the tier's setCount, otherwise Red. A tier
				// needing 4 gives Red with 3 equipped and White with 4 or 5. No matching set on
				// the player gives Red.
				SetEquip setEquip = player.equipment.GetSetEquip(_eqSet.uID);
				if (setEquip != null)
				{
					UIUtil.SetColor(this.sprite_StatBG1, (this.setUnit.setCount <= setEquip.setUnitData.setCount) ? ContentsColorTBL.GetColor(ContentsColor.White) : ContentsColorTBL.GetColor(ContentsColor.Red));
					UIUtil.SetColor(this.sprite_StatBG2, (this.setUnit.setCount <= setEquip.setUnitData.setCount) ? ContentsColorTBL.GetColor(ContentsColor.White) : ContentsColorTBL.GetColor(ContentsColor.Red));
				}
				else
				{
					UIUtil.SetColor(this.sprite_StatBG1, ContentsColorTBL.GetColor(ContentsColor.Red));
					UIUtil.SetColor(this.sprite_StatBG2, ContentsColorTBL.GetColor(ContentsColor.Red));
				}
			}
		}

		private void Reset()
		{
			UIUtil.SetLabel(this.label_SetName, string.Empty, null);
			UIUtil.SetActive(this.goRootStat1, false);
			UIUtil.SetActive(this.goRootStat2, false);
		}

		/// <summary>
		/// Fills only the first stat row, from the tier's addStats. The second row stays hidden
		/// from Reset.
		/// </summary>
		private void SetOption1(EquipSetData _eqSet)
		{
			if (_eqSet == null)
			{
				return;
			}
			bool hasTier = _eqSet.setDatas != null && (int)this.enum_SetType < _eqSet.setDatas.Count;
			UIUtil.SetActive(this.goRootStat1, hasTier);
			if (hasTier)
			{
				EquipSetUnit equipSetUnit = _eqSet.setDatas[(int)this.enum_SetType];
				UIUtil.SetLabel(this.label_Stat1, Manage.Utility.GetStringFormat(932127, new object[]
				{
					EquipDetailViewItemUI.EquipSetStatViewUI.GetAddStatName(equipSetUnit.addStats.statType),
					equipSetUnit.addStats.statValue
				}), null);
			}
		}

		/// <summary>
		/// Maps each listed stat type to a string fetched by a fixed ID. Any type without a case
		/// returns an empty string.
		/// </summary>
		public static string GetAddStatName(AddStatType statType)
		{
			switch (statType)
			{
			case AddStatType.P_AllStat:
				return Manage.Utility.GetString(932124);
			case AddStatType.B_AllStat:
				return Manage.Utility.GetString(932123);
			case AddStatType.P_Movement:
				return Manage.Utility.GetString(932112);
			case AddStatType.P_Recovery:
				return Manage.Utility.GetString(932116);
			case AddStatType.P_Control:
				return Manage.Utility.GetString(932111);
			case AddStatType.P_Power:
				return Manage.Utility.GetString(932110);
			case AddStatType.P_Speed:
				return Manage.Utility.GetString(932113);
			case AddStatType.P_Spirits:
				return Manage.Utility.GetString(932115);
			case AddStatType.B_Contact:
				return Manage.Utility.GetString(932117);
			case AddStatType.B_Power:
				return Manage.Utility.GetString(932118);
			case AddStatType.B_BattingEye:
				return Manage.Utility.GetString(932119);
			case AddStatType.P_Stamina:
				return Manage.Utility.GetString(932114);
			case AddStatType.C_Speed:
				return Manage.Utility.GetString(932120);
			case AddStatType.C_Defense:
				return Manage.Utility.GetString(932121);
			case AddStatType.C_Throw:
				return Manage.Utility.GetString(932122);
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Selects which of the three panels Apply fills and shows.
	/// </summary>
	public enum ViewModeType
	{
		Enchant,
		Transcend,
		Detail
	}

	/// <summary>
	/// Optional callbacks raised by the matching On* methods; an unassigned one is simply skipped.
	/// </summary>
	public Action onEquipExpUp;

	public Action onEquipTranscend;

	public Action onEquipDetail;

	public Action onUnEquip;

	public Action onEquipCancel;

	public EquipDetailViewItemUI.EquipEnchantInfoUI uiEnchantInfo;

	public EquipDetailViewItemUI.EquipTranscendInfoUI uiTranscendInfo;

	public EquipDetailViewItemUI.EquipDetailSetInfoUI uiDetailSetInfo;

	/// <summary>
	/// Mode chosen by the latest Apply call.
	/// </summary>
	private EquipDetailViewItemUI.ViewModeType modeType;

	/// <summary>
	/// Only assigned panels are initialized, so a prefab may leave any of them empty here.
	/// </summary>
	public override void Init()
	{
		if (this.uiEnchantInfo != null)
		{
			this.uiEnchantInfo.Init();
		}
		if (this.uiTranscendInfo != null)
		{
			this.uiTranscendInfo.Init();
		}
		if (this.uiDetailSetInfo != null)
		{
			this.uiDetailSetInfo.Init();
		}
	}

	/// <summary>
	/// Unlike Init, this requires all three panel fields to be assigned. The chosen panel is filled
	/// first, then the three SetActive calls set each root by whether it matches modeType, leaving
	/// the other two hidden.
	/// </summary>
	public void Apply(EquipBase _eqBase)
	{
		this.modeType = this.GetModeType(_eqBase);
		EquipDetailViewItemUI.ViewModeType viewModeType = this.modeType;
		if (viewModeType == EquipDetailViewItemUI.ViewModeType.Enchant)
		{
			this.uiEnchantInfo.Apply(_eqBase);
		}
		else if (viewModeType == EquipDetailViewItemUI.ViewModeType.Transcend)
		{
			this.uiTranscendInfo.Apply(_eqBase);
		}
		else if (viewModeType == EquipDetailViewItemUI.ViewModeType.Detail)
		{
			this.uiDetailSetInfo.Apply(_eqBase);
		}
		this.uiEnchantInfo.SetActive(this.modeType == EquipDetailViewItemUI.ViewModeType.Enchant);
		this.uiTranscendInfo.SetActive(this.modeType == EquipDetailViewItemUI.ViewModeType.Transcend);
		this.uiDetailSetInfo.SetActive(this.modeType == EquipDetailViewItemUI.ViewModeType.Detail);
	}

	public void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	private EquipDetailViewItemUI.ViewModeType GetModeType(EquipBase _eqBase)
	{
		return EquipDetailViewItemUI.ViewModeType.Detail;
	}

	/// <summary>
	/// Each On* method invokes its callback only when one is assigned, so calling it with no
	/// listener does nothing.
	/// </summary>
	public void OnEquipExpUp()
	{
		if (this.onEquipExpUp != null)
		{
			this.onEquipExpUp();
		}
	}

	public void OnEquipTranscend()
	{
		if (this.onEquipTranscend != null)
		{
			this.onEquipTranscend();
		}
	}

	public void OnEquipDetail()
	{
		if (this.onEquipDetail != null)
		{
			this.onEquipDetail();
		}
	}

	public void OnUnEquip()
	{
		if (this.onUnEquip != null)
		{
			this.onUnEquip();
		}
	}

	public void OnEquipCancel()
	{
		if (this.onEquipCancel != null)
		{
			this.onEquipCancel();
		}
	}
}
