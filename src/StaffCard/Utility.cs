/*
 * Resolves display resources for staff cards: photo textures, sprite names for backgrounds,
 * borders, styles and lock icons, play-style colors, and the effect backgrounds cached in Resc.
 * Most StaffBase overloads return an empty string or Color.clear for a null staff and otherwise
 * forward the staff's position or style to the enum overloads. The Set helpers return the widget
 * they changed, or null when they could not change it.
 */
using Card;
using System.Text;
using UnityEngine;

namespace StaffCard
{
	public class Utility : Singleton<Utility>
	{
		public static UIAtlas GetCardCommonIconAtlas()
		{
			// Returns null rather than throwing when the atlas prefab cannot be loaded.
			GameObject @object = AssetLoader.LoadAsset<GameObject>(ResourcePath.UI_MenuStaff.CardAtlas, player.staff._.baa(62846));
			if (@object != null)
			{
				return @object.GetComponent<UIAtlas>();
			}
			return null;
		}

		public static UITexture SetStaffPhoto(UITexture ui, UnitEnum.Size cardSize, int staffID)
		{
			if (ui != null)
			{
				// Builds a temporary card with 0 as its first argument; if that returns null, the
				// texture is left as it was and ui is still returned.
				StaffBase staff = StaffBase.BuildCard(0, staffID);
				if (staff != null)
				{
					SetStaffPhoto(ui, cardSize, staff);
				}
			}
			return ui;
		}

		public static UITexture SetStaffPhoto(UITexture ui, UnitEnum.Size cardSize, StaffBase staff)
		{
			if (ui != null)
			{
				ui.mainTexture = GetCardTexture(cardSize, staff);
			}
			return ui;
		}

		public static UISprite SetCardBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (!(ui == null))
			{
				// Without an atlas no sprite can be set, so null is returned and the sprite keeps
				// its old image; unlike SetCardIcon, no fallback atlas is assigned.
				if (ui.atlas == null)
				{
					return null;
				}
				UIUtil.SetSprite(ui, name, refreshPixel);
				return ui;
			}
			return null;
		}

		public static UISprite SetCardBackBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (ui != null)
			{
				if (ui.atlas == null)
				{
					return null;
				}
				UIUtil.SetSprite(ui, name, refreshPixel);
				return ui;
			}
			return null;
		}

		public static UISprite SetCardIcon(UISprite ui, string name, bool refreshPixel = true)
		{
			if (ui != null)
			{
				// An atlas whose texture is gone is treated like a missing one and replaced with
				// the player card icon atlas before the sprite name is set.
				if (ui.atlas == null || ui.atlas.texture == null)
				{
					ui.atlas = Card.Utility.GetPlayerCardIconAtlas();
				}
				UIUtil.SetSprite(ui, name, refreshPixel);
				return ui;
			}
			return null;
		}

		/// <summary>
		/// Loads in two steps: first the staff's photo, or the default photo name when photo is
		/// empty, and only when staffData exists; then the default photo whenever the first step
		/// gave nothing. The result can still be null if the default is missing too.
		/// </summary>
		public static Texture2D GetCardTexture(UnitEnum.Size size, StaffBase staff)
		{
			Texture2D texture2D = null;
			string photoPath = ResourcePathConfig.g_StaffPhotoTexture;
			string defaultPhoto = csv.cba(5125);
			if (staff.staffData != null)
			{
				string photoName = string.Empty;
				if (!string.IsNullOrEmpty(staff.photo))
				{
					photoName = staff.photo;
				}
				else
				{
					photoName = defaultPhoto;
				}
				texture2D = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(photoPath, photoName));
			}
			if (texture2D == null)
			{
				texture2D = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(photoPath, defaultPhoto));
			}
			return texture2D;
		}

		public static string GetFrontBGName(StaffBase staff, bool bSmall = true)
		{
			string text = string.Empty;
			StaffDefineKindData kindData = StaffDefineKindTBL.GetKindData((int)staff.staffPosition);
			if (kindData != null)
			{
				// bSmall true selects smallBG and false selects frontBG; a position with no kind
				// data yields an empty name.
				text = ((!bSmall) ? kindData.frontBG : kindData.smallBG);
				return text;
			}
			return text;
		}

		public static string GetBackBGName(StaffBase staff)
		{
			string result = string.Empty;
			StaffDefineKindData kindData = StaffDefineKindTBL.GetKindData((int)staff.staffPosition);
			if (kindData != null)
			{
				result = kindData.backBG;
				return result;
			}
			return result;
		}

		public static string GetSmallCardBottomBGName(StaffBase staff)
		{
			if (staff == null)
			{
				return string.Empty;
			}
			string result = string.Empty;
			// Positions other than the three listed, None included, leave the result empty.
			switch (staff.staffPosition)
			{
			case Staff.Position.Manager:
				result = Module1.kf<string>(1638870167u);
				break;
			case Staff.Position.Pitcher:
				result = Module1.ki<string>(940533113u);
				break;
			case Staff.Position.Batter:
				result = Module1.kf<string>(3546334189u);
				break;
			}
			return result;
		}

		public static UIBase GetEffectCardBG(bool bSmall)
		{
			if (bSmall)
			{
				// Reading a Resc property may load its prefab on first use, so this call can be
				// slow once; null is returned when the load failed.
				if (Resc.uiEffectCardBG_S != null)
				{
					return Resc.uiEffectCardBG_S;
				}
			}
			else if (Resc.uiEffectCardBG_L != null)
			{
				return Resc.uiEffectCardBG_L;
			}
			return null;
		}

		public static string GetPositionSmallIcon(StaffBase staff)
		{
			if (staff == null)
			{
				return string.Empty;
			}
			return GetPositionSmallIcon(staff.staffPosition);
		}

		public static string GetPositionSmallIcon(Staff.Position pos)
		{
			string result = string.Empty;
			// None and any unlisted position both give an empty name.
			switch (pos)
			{
			case Staff.Position.None:
				return string.Empty;
			case Staff.Position.Manager:
				result = Module1.kf<string>(2352582552u);
				break;
			case Staff.Position.Pitcher:
				result = Module1.ki<string>(3768794570u);
				break;
			case Staff.Position.Batter:
				result = Module1.ke<string>(2135260084u);
				break;
			}
			return result;
		}

		public static string GetResourcePath_EffectCardBG(StaffDefineKindData data, UnitEnum.CardKind kindType)
		{
			// LargeCard and BackCard both map to frontEffectPrefab and SmallCard maps to
			// smallEffectPrefab; any other kind gives an empty path. data is dereferenced without
			// a check.
			if (kindType != UnitEnum.CardKind.LargeCard)
			{
				switch (kindType)
				{
				case UnitEnum.CardKind.SmallCard:
					return data.smallEffectPrefab;
				case UnitEnum.CardKind.BackCard:
					return data.frontEffectPrefab;
				}
				return string.Empty;
			}
			return data.frontEffectPrefab;
		}

		public static string GetBorderBGName(StaffBase staff, UnitEnum.Size cardSize)
		{
			if (staff == null)
			{
				return string.Empty;
			}
			return GetBorderBGName(staff.staffPosition, cardSize);
		}

		public static string GetBorderBGName(Staff.Position pos, UnitEnum.Size cardSize)
		{
			// The name is a fixed prefix, then a position part, then a size part. An unlisted
			// position adds no middle part. Small adds one size suffix, and every other size adds
			// the other. For example, Pitcher with a non-small size gives prefix + Pitcher part +
			// non-small part.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Module1.kf<string>(4117304097u));
			switch (pos)
			{
			case Staff.Position.Manager:
				stringBuilder.Append(Module1.ki<string>(3918238135u));
				break;
			case Staff.Position.Pitcher:
				stringBuilder.Append(Module1.ke<string>(3145929004u));
				break;
			case Staff.Position.Batter:
				stringBuilder.Append(Module1.kh<string>(2314365948u));
				break;
			}
			if (cardSize == UnitEnum.Size.Small)
			{
				stringBuilder.Append(Module1.ke<string>(3383832166u));
			}
			else
			{
				stringBuilder.Append(Module1.ke<string>(1166890176u));
			}
			return stringBuilder.ToString();
		}

		public static string GetStyleBGName(StaffBase staff, UnitEnum.Size cardSize)
		{
			if (staff == null)
			{
				return string.Empty;
			}
			return GetStyleBGName(staff.staffStyle, cardSize);
		}

		public static string GetStyleBGName(PlayStyle style, UnitEnum.Size cardSize)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(csv.cbc(59431));
			switch (style)
			{
			case PlayStyle.RED:
				stringBuilder.Append(csv.cbb(486));
				break;
			case PlayStyle.BLUE:
				stringBuilder.Append(csv.cbc(41416));
				break;
			case PlayStyle.GREEN:
				stringBuilder.Append(csv.cbc(4487));
				break;
			case PlayStyle.YELLOW:
				stringBuilder.Append(csv.cbc(40107));
				break;
			}
			// Unlike the border name, only Small adds a size suffix; other sizes end after the
			// style part, and an unlisted style adds no style part.
			if (cardSize == UnitEnum.Size.Small)
			{
				stringBuilder.Append(csv.cbc(16630));
			}
			return stringBuilder.ToString();
		}

		public static string GetLockIconName(bool isLock, bool bSmall = true)
		{
			// Four names cover locked or unlocked crossed with small or large.
			if (isLock)
			{
				if (bSmall)
				{
					return csv.cba(39645);
				}
				return player.staff._.kad(42623);
			}
			if (bSmall)
			{
				return csv.cbc(4486);
			}
			return player.staff._.kce(52307);
		}

		public static Color GetPlayStyleColor(StaffBase staff)
		{
			if (staff == null)
			{
				return Color.clear;
			}
			return GetPlayStyleColor(staff.staffStyle);
		}

		public static Color GetPlayStyleColor(PlayStyle style)
		{
			// Styles outside the four listed give Color.clear, the same result as a null staff in
			// the other overload.
			switch (style)
			{
			case PlayStyle.RED:
				return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.RED);
			case PlayStyle.BLUE:
				return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.BLUE);
			case PlayStyle.GREEN:
				return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.GREEN);
			case PlayStyle.YELLOW:
				return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.YELLOW);
			default:
				return Color.clear;
			}
		}
	}
}
