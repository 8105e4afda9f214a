/*
 * Lazily loads and caches two effect-background components, one for small cards and one for large
 * cards. Each getter loads a prefab, finds an Unit.EffectStaffCardBGUI in its hierarchy and keeps
 * it in a static field for later calls.
 */
using UnityEngine;

namespace StaffCard
{
	public class Resc
	{
		private static Unit.EffectStaffCardBGUI m_EffectCardBG_L;

		private static Unit.EffectStaffCardBGUI m_EffectCardBG_S;

		public static Unit.EffectStaffCardBGUI uiEffectCardBG_S
		{
			get
			{
				GameObject @object = null;
				// Unity's overloaded == treats a destroyed component as null, so a destroyed
				// cached component triggers a reload; a failed load leaves the field null and the
				// next access tries again.
				if (m_EffectCardBG_S == @object)
				{
					@object = AssetLoader.LoadAsset<GameObject>(player.staff.d.f("277BE2AC2EBD2AE532F9D0446D49AB2593AFF1410F4D20F32161F279"), player.staff.d.f("66B1B627D6CBD0C5255CDF424F5ACCF3"));
					if (@object != null)
					{
						m_EffectCardBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectStaffCardBGUI>(@object.transform);
					}
				}
				return m_EffectCardBG_S;
			}
		}

		public static Unit.EffectStaffCardBGUI uiEffectCardBG_L
		{
			get
			{
				GameObject @object = null;
				// Same lazy pattern as the small getter, with its own asset arguments and cache
				// field.
				if (m_EffectCardBG_L == @object)
				{
					@object = AssetLoader.LoadAsset<GameObject>(player.staff.d.e("276DF90A0BB3143616C357330CC030E6"), player.staff.d.e("7D239F6818215554A409A1F8C509DA8C278C75DE7B2B76C61BD7722727A7F4A5"));
					if (@object != null)
					{
						m_EffectCardBG_L = GameObjectUtil.FindChildInComponent<Unit.EffectStaffCardBGUI>(@object.transform);
					}
				}
				return m_EffectCardBG_L;
			}
		}
	}
}
