/*
 * Works out how player cards look in the UI. Resc loads effect prefabs on first access and caches
 * the effect component found in each. Utility's static helpers either return those cached effects
 * by card size or pass the call to the CardAdjust held by the Utility singleton. Each forwarded
 * call reads Singleton<Utility>.Inst.cardAdjust when it runs, so SetAdjustClass changes the result
 * of every later call. The sprite helpers give a sprite a fallback atlas only when it has none, or
 * when that atlas has no texture, and then set the sprite by name.
 */
using UnityEngine;
using UnitEnum;

namespace Card
{
	///////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public class Resc
	{
		/// <summary>
		/// Null here means the asset has not loaded yet or the last load found nothing, so the
		/// getter keeps trying on each access until it gets a component.
		/// </summary>
		static Unit.EffectPlayerCardBGUI m_EffectCardBG_L	= null;
		static Unit.EffectPlayerCardBGUI m_EffectCardBG_S	= null;

		/// <summary>
		/// On first access this loads the "PlayerCardBG_L" asset from the EffectPlayerCard path and
		/// searches its transform for an EffectPlayerCardBGUI. Later calls return the cached
		/// component without loading again. If the asset is missing, it returns null and tries
		/// again on the next access.
		/// </summary>
		public static Unit.EffectPlayerCardBGUI	uiEffectCardBG_L {
			get {
				if(m_EffectCardBG_L == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerCard", "PlayerCardBG_L");
					if(obj != null)
						m_EffectCardBG_L	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>
							(obj.transform);
				}


				return m_EffectCardBG_L;
			}
		}

		/// <summary>
		/// Same lazy load and cache as the large version, but reads the "PlayerCardBG_S" asset.
		/// GetEffectCardBG returns this one when bSmall is true.
		/// </summary>
		public static Unit.EffectPlayerCardBGUI	uiEffectCardBG_S {
			get {
				if(m_EffectCardBG_S == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerCard", "PlayerCardBG_S");
					if(obj != null)
						m_EffectCardBG_S	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>
							(obj.transform);
				}


				return m_EffectCardBG_S;
			}
		}




		/// <summary>
		/// Both caches hold the same component type but come from different assets.
		/// GetEffectEnchantBG picks between them by card size.
		/// </summary>
		static Unit.EffectPlayerEnchantMarkUI	m_EffectEnchantMark_L	= null;
		static Unit.EffectPlayerEnchantMarkUI	m_EffectEnchantBG_S		= null;

		/// <summary>
		/// Loads the large enchant mark from the EffectPlayerEnchatOFF path. GetEffectEnchantBG
		/// returns it for both the Medium and the Large size.
		/// </summary>
		public static Unit.EffectPlayerEnchantMarkUI	uiEffectEnchantMark_L {
			get {
				if(m_EffectEnchantMark_L == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerEnchatOFF",	"PlayerCardEnchantIcon");
					if(obj != null)
						m_EffectEnchantMark_L	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>
							(obj.transform);
				}


				return m_EffectEnchantMark_L;
			}
		}

		/// <summary>
		/// Loads the small enchant background from the EffectPlayerEnchant path. GetEffectEnchantBG
		/// returns it only for the Small size.
		/// </summary>
		public static Unit.EffectPlayerEnchantMarkUI	uiEffectEnchantBG_S {
			get {
				if(m_EffectEnchantBG_S == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerEnchant",	"PlayerCardEnchantBG1");
					if(obj != null)
						m_EffectEnchantBG_S	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>
							(obj.transform);
				}


				return m_EffectEnchantBG_S;
			}
		}






		/// <summary>
		/// The small border cache is public, so other code can assign or clear it directly. That
		/// changes what uiEffectEnchantBorder_S returns, and a null value makes the getter load
		/// again.
		/// </summary>
		static Unit.EffectPlayerEnchantBorderUI	m_EffectEnchantBorder_L		= null;
		public static Unit.EffectPlayerEnchantBorderUI	m_EffectEnchantBorder_S		= null;

		public static Unit.EffectPlayerEnchantBorderUI	uiEffectEnchantBorder_L {
			get {
				if(m_EffectEnchantBorder_L == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerCard",		"PlayerCardBorder_L");
					if(obj != null)
						m_EffectEnchantBorder_L	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>
							(obj.transform);
				}


				return m_EffectEnchantBorder_L;
			}
		}

		/// <summary>
		/// Same lazy load as the large border, but the asset name comes from a Module1.ki call
		/// instead of a literal.
		/// </summary>
		public static Unit.EffectPlayerEnchantBorderUI	uiEffectEnchantBorder_S {
			get {
				if(m_EffectEnchantBorder_S == null)
				{
					GameObject obj		=
						AssetLoader.LoadAsset<GameObject>
						("UI/UIPrefab/PlayerInfo/EffectPlayerEnchant",	Module1.ki<string>(2800110025u));
					if(obj != null)
						m_EffectEnchantBorder_S	=
							GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>
							(obj.transform);
				}


				return m_EffectEnchantBorder_S;
			}
		}
	}
	///////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//setup関連
	//
	public class Utility : Singleton<Utility> {
		/// <summary>
		/// A default CardAdjust exists from construction, so the forwarding helpers work before
		/// SetAdjustClass is called. SetAdjustClass replaces it for every later call.
		/// </summary>
		public CardAdjust cardAdjust = new CardAdjust();


		//
		//プレイヤーカードの見た目：人によって異なる部分を外してセット
		//
		public static void SetAdjustClass(CardAdjust adjust) {
			// The new instance takes effect for all forwarders at once. Passing null makes every
			// later forwarding helper throw when it dereferences cardAdjust.
			Singleton<Utility>.Inst.cardAdjust	= adjust;
		}


		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//UIAtlasを要求
		//
		public static UIAtlas GetPlayerCardIconAtlas() {
			// All three atlas getters forward to the current cardAdjust, so the atlas returned
			// depends on which CardAdjust was installed last.
			return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardIconAtlas();
		}
		public static UIAtlas GetPlayerCardBGAtlas() {
			return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardBGAtlas();
		}
		public static UIAtlas GetPlayerCardBackBGAtlas() {
			return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardBackBGAtlas();
		}

		//
		//子ノードまですべてのUISpriteで設定しているAtlasをプレイヤーカードIcon用に変換
		//
		public static void AllSetPlayerCardIconAtlas(GameObject root) {
			// Delegates the walk over root's child UISprites to cardAdjust.
			Singleton<Utility>.Inst.cardAdjust.AllSetPlayerCardIconAtlas(root);
		}

		//
		//名前からプレイヤーカードのアイコンをUISpriteにセット(name = PlayerDefineEmblem.emblemIcon)
		//
		public static UISprite SetCardIcon(	UISprite	ui, string name,
		                                    bool refreshPixel = true) {
			// A null ui is returned unchanged and nothing is set.
			if(ui != null) {
				// An atlas that is already set and has a texture is kept, so the name is looked up
				// in that atlas and not in the player card icon atlas.
				if(ui.atlas == null	||	ui.atlas.texture == null)
					ui.atlas	= Utility.GetPlayerCardIconAtlas();


				UIUtil.SetSprite(ui, name, refreshPixel);
			}


			return ui;
		}

		//
		//名前からプレイヤーカードの背景をUISpriteにセット(name = PlayerDefineKind.smallKindDeco)
		//
		public static UISprite SetCardBG(	UISprite	ui, string name,
		                                  bool refreshPixel = true) {
			// Same pattern as SetCardIcon, but the fallback atlas is the card background atlas.
			if(ui != null) {
				if(ui.atlas == null	||	ui.atlas.texture == null)
					ui.atlas	= Utility.GetPlayerCardBGAtlas();


				UIUtil.SetSprite(ui, name, refreshPixel);
			}


			return ui;
		}

		//
		//名前からプレイヤーカードの背景をUISpriteにセット(name = PlayerDefineKind.smallKindDeco)
		//
		public static UISprite SetCardBackBG(	UISprite	ui, string name,
		                                  bool refreshPixel = true) {
			// Same pattern again, with the card back background atlas as the fallback.
			if(ui != null) {
				if(ui.atlas == null	||	ui.atlas.texture == null)
					ui.atlas	= Utility.GetPlayerCardBackBGAtlas();

				UIUtil.SetSprite(ui, name, refreshPixel);
			}


			return ui;
		}



		/// <summary>
		/// Both overloads forward unchanged; one takes a PlayerBase and the other a player UID.
		/// </summary>
		public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, PlayerBase pb) {
			return Singleton<Utility>.Inst.cardAdjust.SetPlayerPhoto(ui, size, pb);
		}
		public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, int playerUID) {
			return Singleton<Utility>.Inst.cardAdjust.SetPlayerPhoto(ui, size, playerUID);
		}




		//
		//プレイヤーの名前を取得
		//
		public static string GetPlayerYearAndName(PlayerBase player)
		{
			// Unwraps playerData and uses the PlayerData overload, so a null player throws here.
			return GetPlayerYearAndName(player.playerData);
		}
		public static string GetPlayerYearAndName(PlayerData player)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetPlayerYearAndName(player);
		}

		//
		//20xx年
		//
		public static string GetYearText(PlayerData player){
			return Singleton<Utility>.Inst.cardAdjust.GetYearText(player);
		}

		//
		//シリーズアイコンの文字列取得
		//
		public static string GetYearIcon(PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small){
			return Singleton<Utility>.Inst.cardAdjust.GetYearIcon(player, sizeType);
		}
		//
		//総合力取得
		//
		public static string GetOverallText(PlayerBase player)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetOverallText(player);
		}
		//
		//この情報からカードのイメージ(Texture2D)を取ってくる
		//
		public static Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb) {
			return Singleton<Utility>.Inst.cardAdjust.GetCardTexture(size, pb);
		}
		//
		//この情報から表背景パスを取得
		//
		public static string GetFrontBG(PlayerBase player, bool bSmall = true) {
			return Singleton<Utility>.Inst.cardAdjust.GetFrontBG(player, bSmall);
		}
		//
		//この情報の背面背景パスを取得
		//
		public static string GetBackBG(PlayerBase player) {
			return Singleton<Utility>.Inst.cardAdjust.GetBackBG(player);
		}


		//
		//この情報からカード画像に重ねるエフェクト背景を取得
		//
		public static UIBase GetEffectCardBG(bool bSmall)
		{
			// Picks the small or large cached background effect. The result is null while that
			// asset cannot be loaded.
			if(bSmall == true)
			{
				return (Resc.uiEffectCardBG_S != null ? Resc.uiEffectCardBG_S : null) as UIBase;
			}
			else
			{
				return (Resc.uiEffectCardBG_L != null ? Resc.uiEffectCardBG_L : null) as UIBase;
			}
		}

		//
		//この情報から表カード画像に重ねるフレームパスを取得
		//
		public static string GetBorderBG(PlayerBase player, bool isSmall = true)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetBorderBG(player, isSmall);
		}

		//
		//カードにかぶせるエフェクトのための素材のパスをゲット
		//
		public static string GetResorcePath_EffectEnchantBg(CardKind kindType)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectEnchantBg(kindType);
		}
		//
		//カードにかぶせるエフェクトのための素材のパスをゲット
		//
		public static string GetResorcePath_EffectEnchantBorder(CardKind kindType)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectEnchantBorder(kindType);
		}
		//
		//カードにかぶせるエフェクトのための素材のパスをゲット
		//
		public static string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, CardKind kindType)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectCardBG(kindData, kindType);
		}


		//
		//この選手の背景取得
		//
		public static string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantBG(player, sizeType);
		}

		//
		//この情報からフレンチレア背景を取得
		//
		public static string GetEnchantBG(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantBG(enchant, sizeType, bRental);
		}

		//
		//背景エフェクトを取得
		//
		public static UIBase GetEffectEnchantBG(UnitEnum.Size sizeType) {
			// Medium and Large both map to the large enchant mark. Any other Size value falls
			// through and returns null.
			switch(sizeType) {
			case UnitEnum.Size.Small:
				return Resc.uiEffectEnchantBG_S != null	? Resc.uiEffectEnchantBG_S : null;
			case UnitEnum.Size.Medium:
				return Resc.uiEffectEnchantMark_L != null	? Resc.uiEffectEnchantMark_L : null;
			case UnitEnum.Size.Large:
				return Resc.uiEffectEnchantMark_L != null	? Resc.uiEffectEnchantMark_L : null;
			}


			return null;
		}


		//
		//この選手のフレンチレアボーダー取得
		//
		public static string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantBorderName(player, sizeType);
		}

		//
		//この情報からフレンチレアボーダーを取得
		//
		public static string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantBorderName(enchant, sizeType, bRental);
		}

		//
		//枠エフェクトを取得
		//
		public static UIBase GetEffectEnchantBorder(UnitEnum.Size sizeType) {
			// The border mapping matches the enchant background mapping: Small gets the small
			// border, Medium and Large share the large one, and any other value returns null.
			switch(sizeType) {
			case UnitEnum.Size.Small:
				return Resc.uiEffectEnchantBorder_S != null	? Resc.uiEffectEnchantBorder_S : null;
			case UnitEnum.Size.Medium:
				return Resc.uiEffectEnchantBorder_L != null	? Resc.uiEffectEnchantBorder_L : null;
			case UnitEnum.Size.Large:
				return Resc.uiEffectEnchantBorder_L != null	? Resc.uiEffectEnchantBorder_L : null;
			}


			return null;
		}

		//
		//この選手の背景文字列取得
		//
		public static string GetEnchantText(PlayerBase player)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantText(player);
		}
		//
		//この情報からから背景文字列を取得
		//
		public static string GetEnchantText(int enchant) {
			return Singleton<Utility>.Inst.cardAdjust.GetEnchantText(enchant);
		}

		//
		//この選手のロックアイコン読取り
		//
		public static string GetLockIconName(PlayerBase player, bool bSmall = true)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetLockIconName(player, bSmall);
		}

		//
		//この情報からロックアイコンを取得
		//
		public static string GetLockIconName(bool bLock, bool bSmall = true) {
			return Singleton<Utility>.Inst.cardAdjust.GetLockIconName(bLock, bSmall);
		}


		//
		//持ち手取得
		//
		//投手：右投右打
		//野手：右打
		//
		public static string GetHandText(PlayerBase player)
		{
			return Singleton<Utility>.Inst.cardAdjust.GetHandText(player);
		}

		//
		//この情報から打順パスを取得
		//
		public static string GetBattingOrder(bool isPitcher, int slotIndex) {
			// The slot index passes through unchanged. Any range check is up to cardAdjust.
			return Singleton<Utility>.Inst.cardAdjust.GetBattingOrder(isPitcher, slotIndex);
		}

		//
		//状態アイコンを取るためのファイル名取得
		//
		public static string GetConditionIcon(ConditionState type) {
			return Singleton<Utility>.Inst.cardAdjust.GetConditionIcon(type);
		}

		//
		//表面月刊ナンバー
		//
		public static string GetMonthlyNo(int monthly) {
			return Singleton<Utility>.Inst.cardAdjust.GetMonthlyNo(monthly);
		}

		//
		//guts!版で利用されるゆにーくなatlasの情報
		//
		public static bool		IsLiveOverall(int subKind)
		{
			// A subKind with no table entry returns false.
			var data	= PlayerDefineEmblemTBL.GetData(subKind);
			if(data != null)
			{
				return	data.isLiveOverall;
			}

			return	false;
		}

		//
		//シリーズで利用されるゆにーくなatlasの情報
		//
		public static string	GetThemeEmblem(CardKind kindType, PlayerDefineEmblemData data)
		{
			if(data != null)
			{
				// Front and back cards share the large emblem, and small cards use
				// emblemIcon_Small. Null data, or any other kind, falls through to the value from
				// Module1.ki.
				if(kindType == CardKind.FrontCard	||	kindType == CardKind.BackCard)	return	data.emblemIcon;
				else if(kindType == CardKind.SmallCard)	return	data.emblemIcon_Small;
			}

			return	Module1.ki<string>(2730509981u);
		}

		//
		//CardKindと成り行きから利用するカードのテキスト情報を取得
		//
		public static				string	GetCardKindDeco(CardKind kindType, PlayerDefineKindData kindData)
		{
			if(kindData != null)
			{
				// Each of the three card kinds reads its own deco field. Any other kind, or null
				// kindData, returns the Module1.kg value.
				if(kindType == CardKind.FrontCard) {
					return	kindData.frontKindDeco;
				} else if(kindType == CardKind.BackCard) {
					return	kindData.backKindDeco;
				} else if(kindType == CardKind.SmallCard)
					return	kindData.smallKindDeco;
			}

			return	Module1.kg<string>(338361597u);
		}
		//
		//CardKindと成り行きから利用するカードのテキスト情報を取得
		//
		public static				string	GetCardKindBar(CardKind kindType, PlayerDefineKindData kindData)
		{
			if(kindData != null)
			{
				// Front and back cards share the large bottom bar and small cards use the small
				// one. Other kinds or null kindData get the Module1.kh value.
				if(kindType == CardKind.FrontCard	||	kindType == CardKind.BackCard)
					return	kindData.szLargeBottomBar;
				else if(kindType == CardKind.SmallCard)
					return	kindData.szSmallBottomBar;
			}

			return	Module1.kh<string>(3541404818u);
		}


		//総合力で表示されるアイコン取得
		public static string GetLiveOverallIcon(int liveOverall, PlayerDefineEmblemData data)
		{
			// Only the sign of liveOverall matters: 5 gives overallUp, -2 gives overallDown, and 0
			// gives overallEquals. data is dereferenced on every path, so callers must pass a
			// non-null entry.
			if(0 < liveOverall)			return	data.overallUp;
			else if(liveOverall < 0)	return	data.overallDown;

			return	data.overallEquals;
		}
	}
}
