/*
 * Gives static, lazily filled access to shared UI prefabs. Each property getter passes its own
 * backing field by ref to Load, using a resource name equal to the property name. The first read
 * loads the prefab and stores its UIBase component, and later reads return the stored one. A
 * failed load leaves the field null, so the next read tries again. The sprite names and the
 * homerun path are plain string constants.
 */
using UnityEngine;

/// <summary>
/// The app's shared prefabs, each loaded from Resources under its own name on first use and kept;
/// and the names of shared sprites.
/// </summary>
public static class AppResc
{
	/// <summary>
	/// Each sprite name constant holds the same text as its own identifier.
	/// </summary>
	public const string ui_icon_dia = "ui_icon_dia";
	public const string ui_icon_purc = "ui_icon_purc";
	public const string ui_icon_purchase_mileage = "ui_icon_purchase_mileage";

	/// <summary>
	/// Every field and property pair follows this pattern: the field is the cache, and ref lets
	/// Load write the loaded component straight into it.
	/// </summary>
	static UIBase _Simul_TeamAbilityItem;
	public static UIBase Simul_TeamAbilityItem { get { return Load(ref _Simul_TeamAbilityItem, "Simul_TeamAbilityItem"); } }
	static UIBase _dualCardItem;
	public static UIBase dualCardItem { get { return Load(ref _dualCardItem, "dualCardItem"); } }
	static UIBase _frontCardItem;
	public static UIBase frontCardItem { get { return Load(ref _frontCardItem, "frontCardItem"); } }
	static UIBase _fxAllStarIntro;
	public static UIBase fxAllStarIntro { get { return Load(ref _fxAllStarIntro, "fxAllStarIntro"); } }
	static UIBase _prefab_PRLobbySelect;
	public static UIBase prefab_PRLobbySelect { get { return Load(ref _prefab_PRLobbySelect, "prefab_PRLobbySelect"); } }
	static UIBase _prefab_PSTournament;
	public static UIBase prefab_PSTournament { get { return Load(ref _prefab_PSTournament, "prefab_PSTournament"); } }
	static UIBase _prefab_TeamChangeBoxUI;
	public static UIBase prefab_TeamChangeBoxUI { get { return Load(ref _prefab_TeamChangeBoxUI, "prefab_TeamChangeBoxUI"); } }
	static UIBase _prefab_TeamCreateSceneUI;
	public static UIBase prefab_TeamCreateSceneUI { get { return Load(ref _prefab_TeamCreateSceneUI, "prefab_TeamCreateSceneUI"); } }
	static UIBase _prefab_TeamRank;
	public static UIBase prefab_TeamRank { get { return Load(ref _prefab_TeamRank, "prefab_TeamRank"); } }
	static UIBase _prefab_TeamSelectUI;
	public static UIBase prefab_TeamSelectUI { get { return Load(ref _prefab_TeamSelectUI, "prefab_TeamSelectUI"); } }
	static UIBase _prefab_TradeOption;
	public static UIBase prefab_TradeOption { get { return Load(ref _prefab_TradeOption, "prefab_TradeOption"); } }
	static UIBase _smallCardPrefab;
	public static UIBase smallCardPrefab { get { return Load(ref _smallCardPrefab, "smallCardPrefab"); } }
	static UIBase _staffBackCardPrefab;
	public static UIBase staffBackCardPrefab { get { return Load(ref _staffBackCardPrefab, "staffBackCardPrefab"); } }
	static UIBase _staffDualCardPrefab;
	public static UIBase staffDualCardPrefab { get { return Load(ref _staffDualCardPrefab, "staffDualCardPrefab"); } }
	static UIBase _staffFrontCardPrefab;
	public static UIBase staffFrontCardPrefab { get { return Load(ref _staffFrontCardPrefab, "staffFrontCardPrefab"); } }
	static UIBase _staffSmallCardPrefab;
	public static UIBase staffSmallCardPrefab { get { return Load(ref _staffSmallCardPrefab, "staffSmallCardPrefab"); } }
	static UIBase _uiCardPackSelectTeamBoxUI;
	public static UIBase uiCardPackSelectTeamBoxUI { get { return Load(ref _uiCardPackSelectTeamBoxUI, "uiCardPackSelectTeamBoxUI"); } }
	static UIBase _uiClubMessageBox;
	public static UIBase uiClubMessageBox { get { return Load(ref _uiClubMessageBox, "uiClubMessageBox"); } }
	static UIBase _uiFriendShipMatchMain;
	public static UIBase uiFriendShipMatchMain { get { return Load(ref _uiFriendShipMatchMain, "uiFriendShipMatchMain"); } }
	static UIBase _uiFriendShipMatchResult;
	public static UIBase uiFriendShipMatchResult { get { return Load(ref _uiFriendShipMatchResult, "uiFriendShipMatchResult"); } }
	static UIBase _uiItemIcon128;
	public static UIBase uiItemIcon128 { get { return Load(ref _uiItemIcon128, "uiItemIcon128"); } }
	static UIBase _uiItemIcon42;
	public static UIBase uiItemIcon42 { get { return Load(ref _uiItemIcon42, "uiItemIcon42"); } }
	static UIBase _uiItemIcon64;
	public static UIBase uiItemIcon64 { get { return Load(ref _uiItemIcon64, "uiItemIcon64"); } }
	static UIBase _uiItemIconCMK128;
	public static UIBase uiItemIconCMK128 { get { return Load(ref _uiItemIconCMK128, "uiItemIconCMK128"); } }
	static UIBase _uiItemIconCMK64;
	public static UIBase uiItemIconCMK64 { get { return Load(ref _uiItemIconCMK64, "uiItemIconCMK64"); } }
	static UIBase _uiItemUnit128EQ;
	public static UIBase uiItemUnit128EQ { get { return Load(ref _uiItemUnit128EQ, "uiItemUnit128EQ"); } }
	static UIBase _uiItemUnit128LabelEmpty;
	public static UIBase uiItemUnit128LabelEmpty { get { return Load(ref _uiItemUnit128LabelEmpty, "uiItemUnit128LabelEmpty"); } }
	static UIBase _uiItemUnit128P;
	public static UIBase uiItemUnit128P { get { return Load(ref _uiItemUnit128P, "uiItemUnit128P"); } }
	static UIBase _uiItemUnit36RS;
	public static UIBase uiItemUnit36RS { get { return Load(ref _uiItemUnit36RS, "uiItemUnit36RS"); } }
	static UIBase _uiItemUnit42R;
	public static UIBase uiItemUnit42R { get { return Load(ref _uiItemUnit42R, "uiItemUnit42R"); } }
	static UIBase _uiItemUnit64R;
	public static UIBase uiItemUnit64R { get { return Load(ref _uiItemUnit64R, "uiItemUnit64R"); } }
	static UIBase _uiPopupDoAction11_R;
	public static UIBase uiPopupDoAction11_R { get { return Load(ref _uiPopupDoAction11_R, "uiPopupDoAction11_R"); } }
	static UIBase _uiRouletteItemListBox;
	public static UIBase uiRouletteItemListBox { get { return Load(ref _uiRouletteItemListBox, "uiRouletteItemListBox"); } }
	static UIBase _uiRouletteSceneUI;
	public static UIBase uiRouletteSceneUI { get { return Load(ref _uiRouletteSceneUI, "uiRouletteSceneUI"); } }
	static UIBase _uiSeasonAwardBoxUI;
	public static UIBase uiSeasonAwardBoxUI { get { return Load(ref _uiSeasonAwardBoxUI, "uiSeasonAwardBoxUI"); } }
	static UIBase _uiShopOptionProductBoxUI;
	public static UIBase uiShopOptionProductBoxUI { get { return Load(ref _uiShopOptionProductBoxUI, "uiShopOptionProductBoxUI"); } }
	static UIBase _uiSpecialProduct;
	public static UIBase uiSpecialProduct { get { return Load(ref _uiSpecialProduct, "uiSpecialProduct"); } }
	static UIBase _uiVersusMain;
	public static UIBase uiVersusMain { get { return Load(ref _uiVersusMain, "uiVersusMain"); } }
	static UIBase _uiVersusMatchResult;
	public static UIBase uiVersusMatchResult { get { return Load(ref _uiVersusMatchResult, "uiVersusMatchResult"); } }
	static UIBase _uiVersusMatchStart;
	public static UIBase uiVersusMatchStart { get { return Load(ref _uiVersusMatchStart, "uiVersusMatchStart"); } }
	static UIBase _uiVersusMode;
	public static UIBase uiVersusMode { get { return Load(ref _uiVersusMode, "uiVersusMode"); } }

	/// <summary>
	/// Returns the cache when it is set. Otherwise it tries Resources.Load&lt;GameObject&gt;(name)
	/// and then AssetLoader, and stores the prefab's UIBase. Because Unity's null check is also
	/// true for a destroyed object, a destroyed cached component is loaded again.
	/// </summary>
	static UIBase Load(ref UIBase cache, string name)
	{
		if (cache == null)
		{
			GameObject prefab = Resources.Load<GameObject>(name);
			// This fallback runs only when Resources has nothing under that name.
			if (prefab == null)
				prefab = AssetLoader.LoadAsset<GameObject>(name);
			if (prefab != null)
			{
				// GetComponent gives null when the prefab has no UIBase. The cache then stays
				// null, and the next read repeats the whole lookup.
				cache = prefab.GetComponent<UIBase>();
				// Setting a component's name renames its GameObject, here the loaded prefab
				// itself, so that it carries exactly the lookup name.
				if (cache != null)
					cache.name = name;
			}
		}
		return cache;
	}
}

namespace Manage
{
	/// <summary>
	/// Resource names that the screens read from Manage.UIResc.
	/// </summary>
	public static class UIResc
	{
		/// <summary>
		/// This value is a path below the resource root, not a bare name like the prefab names
		/// above, and it is used as given.
		/// </summary>
		public const string kHomerunResc = "UI/Homerun/HomerunScene";
	}
}
