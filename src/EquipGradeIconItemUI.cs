/*
 * Shows one equipment slot: a grade sprite and a decoration sprite tinted by grade, an icon chosen
 * by equipment type, and a grade letter label. Apply is the only public entry and runs four
 * setters in turn. Each setter reads the same EquipUnit and writes one of the four serialized
 * widgets below. A null unit makes each setter fall back to a neutral colour or placeholder
 * sprite, except the label, which is left as it was.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class EquipGradeIconItemUI : UIBase {

	/// <summary>
	/// Batter and pitcher goggles, gloves, spikes and necklaces share the same sprites. Unmapped
	/// types log an error and return an empty sprite name.
	/// </summary>
	string GetIconSprite(EquipType type)
	{
		switch (type)
		{
			// BAT
			case EquipType.Bat:
				return Resources.Sprite.EQUIP.EQUIP_BAT_CC58;

			// BATTER
			case EquipType.BatterGlove:
				return Resources.Sprite.EQUIP.EQUIP_BATTERGLOVE_C177;

			case EquipType.BatterSpikes:
				return Resources.Sprite.EQUIP.EQUIP_BTSPIKES_CC65;

			case EquipType.BatterNecklace:
				return Resources.Sprite.EQUIP.EQUIP_BTNECKLACE15F;

            // Batter, elbow and ankle guards all use the elbow guard sprite.
            case EquipType.BatterGuard:
			case EquipType.ElbowGuard:
			case EquipType.AnkleGuard:
				return Resources.Sprite.EQUIP.EQUIP_ELBOWGUARD_DB06;

			case EquipType.BatterGoggles:
				return Resources.Sprite.EQUIP.EQUIP_BTGLASS_C043;

			case EquipType.BatterDefGlove:
				return Resources.Sprite.EQUIP.EQUIP_BTGLOVE_C17E;

			// PITCHER
			case EquipType.PitcherGoggles:
				return Resources.Sprite.EQUIP.EQUIP_BTGLASS_C043;

			case EquipType.PitcherGlove:
				return Resources.Sprite.EQUIP.EQUIP_BTGLOVE_C17E;

			case EquipType.PitcherSpikes:
				return Resources.Sprite.EQUIP.EQUIP_BTSPIKES_CC65;

			case EquipType.PitcherNecklace:
				return Resources.Sprite.EQUIP.EQUIP_BTNECKLACE15F;

			case EquipType.PitcherRosinbag:
				return Resources.Sprite.EQUIP.EQUIP_ROZINBAG_C51B;

			case EquipType.PitcherBubblegum:
				return Resources.Sprite.EQUIP.EQUIP_BUBBLEGUM_9E19;

			default:
				Debug.LogErrorFormat ("[TEST] Not Handled Type : {0}", type);
				return string.Empty;
		}
	}

	void SetEquipIcon(List<SetEquip> sets, EquipUnit equipUnit)
	{
		// A null unit shows a ranking-mark placeholder and keeps the icon's current tint.
		if (equipUnit == null)
		{
			UIUtil.SetSprite (this.sprite_EquipIcon, Resources.Sprite.RANKING.CA37_MARK_TP_V_7F07, true);
			return;
		}

		string eIcon = GetIconSprite (equipUnit.equipData.enum_EquipType);

		UIUtil.SetSprite (this.sprite_EquipIcon, eIcon, true);
		// Table colour 13 marks an equipment whose set ID appears in the active sets. Otherwise
		// colour 7 is used.
		UIUtil.SetColor (this.sprite_EquipIcon, IsSetActive (sets, equipUnit) ? ContentsColorTBL.GetColor(13) : ContentsColorTBL.GetColor(7));
	}

	bool IsSetActive(List<SetEquip> sets, EquipUnit equipUnit)
	{
		// This scan needs a non-null list. An empty list gives false.
		foreach(SetEquip set in sets)
		{
			if (set.setID == equipUnit.setID)
				return true;
		}
		return false;
	}

	void SetGrade (EquipUnit equipUnit)
	{
		if (equipUnit == null)
		{
			UIUtil.SetColor (this.sprite_Grade, ContentsColorTBL.GetColor(8));
			return;
		}

		UIUtil.SetColor (this.sprite_Grade, GetGradeColor(equipUnit.equipData.grade));
	}

	Color GetGradeColor(int grade)
	{
		// Grades 1 to 5 each have a fixed RGB value, with alpha defaulting to 1. Any other grade
		// uses table colour 8, the same colour used for a null unit.
		switch(grade)
		{
		case 1: return new Color (0.5254902f, 0.31764707f, 0.27058825f);
		case 2: return new Color (0.7607843f,0.7607843f,0.7607843f);
		case 3: return new Color (0.8509804f, 0.7607843f, 0.24705882f);
		case 4: return new Color (0.0627451f, 0.6313726f, 0.8784314f, 1.0f);
		case 5: return new Color (1.0f, 0.54901963f, 0.5137255f);
		default:return ContentsColorTBL.GetColor(8);
		}
	}

	void SetDeco (EquipUnit equipUnit)
	{
		if (equipUnit == null)
		{
			UIUtil.SetColor (this.sprite_Deco, ContentsColorTBL.GetColor(8));
			return;
		}
		
		UIUtil.SetColor (this.sprite_Deco, GetDecoColor(equipUnit.equipData.grade));
	}

	Color GetDecoColor(int grade)
	{
		// Uses the same grade keys as GetGradeColor but a separate palette, so the decoration and
		// grade sprites are tinted differently.
		switch(grade)
		{
		case 1: return new Color (0.40392157f, 0.20784314f, 0.16470589f);
		case 2: return new Color (0.49019608f, 0.49019608f, 0.49019608f);
		case 3: return new Color (0.6901961f, 0.5058824f, 0f, 1);
		case 4: return new Color (0.043137256f, 0.42352942f, 0.7607843f);
		case 5: return new Color (0.6039216f, 0f, 0f);
		default:return ContentsColorTBL.GetColor(8);
		}
	}

	void SetGradeName(EquipUnit equipUnit)
	{
		if (equipUnit == null)
			return;

		// This is the only setter that checks equipData for null. The others dereference it
		// directly.
		if( equipUnit.equipData == null )
			return;

		UIUtil.SetLabel (this.label_Grade, GetGradeName(equipUnit.equipData.grade));
	}

	string GetGradeName(int grade)
	{
		// For example, grade 3 shows "B". An out-of-range grade clears the label.
		switch(grade)
		{
		case 1: return "F";
		case 2: return "C";
		case 3: return "B";
		case 4: return "A";
		case 5: return "S";
		default:return string.Empty;
		}
	}
	

	public void Apply(List<SetEquip> sets, EquipUnit equipUnit) {
		SetGrade (equipUnit);
		SetDeco (equipUnit);
		SetEquipIcon (sets, equipUnit);
		SetGradeName (equipUnit);
	}


	#region internal property

	[SerializeField]
	private UISprite sprite_EquipIcon;

	[SerializeField]
	private UISprite sprite_Deco;

	[SerializeField]
	private UISprite sprite_Grade;

	[SerializeField]
	private UILabel label_Grade;
	#endregion
}
