using UnityEngine;
using UnitEnum;

namespace Card
{
	//
	//プレイヤーカードの見た目：共通の部分。プロジェクトごとに異なる部分はこれを継承して差し替える
	//
	/// <summary>
	/// The look of a player card that Card.Utility hands on: its atlases, photo, sprite names and
	/// texts. The names come from the card-kind, emblem and enchant tables where they hold them;
	/// a project subclass replaces what its cards do differently.
	/// </summary>
	public class CardAdjust
	{
		protected const string ATLAS_PATH			= "UI/Atlas/PlayerCard";
		protected const string PHOTO_PATH			= "Texture/PlayerPhoto";
		protected const string DEFAULT_PHOTO		= "player_default";
		protected const string EFFECT_PREFAB_PATH	= "UI/UIPrefab/PlayerInfo/";

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//UIAtlas
		//
		public virtual UIAtlas GetPlayerCardIconAtlas()		{ return LoadAtlas(ATLAS_PATH, "PlayerCardIcon"); }
		public virtual UIAtlas GetPlayerCardBGAtlas()		{ return LoadAtlas(ATLAS_PATH, "PlayerCardBG"); }
		public virtual UIAtlas GetPlayerCardBackBGAtlas()	{ return LoadAtlas(ATLAS_PATH, "PlayerCardBackBG"); }

		/// <summary>
		/// Every UISprite under root (inactive ones too) that has no atlas, or one whose texture is
		/// gone, gets the icon atlas: the same rule as Utility.SetCardIcon.
		/// </summary>
		public virtual void AllSetPlayerCardIconAtlas(GameObject root)
		{
			if (root == null)
				return;

			UIAtlas atlas = null;
			foreach (UISprite sprite in root.GetComponentsInChildren<UISprite>(true))
			{
				if (sprite.atlas != null && sprite.atlas.texture != null)
					continue;

				if (atlas == null)
					atlas = GetPlayerCardIconAtlas();
				sprite.atlas = atlas;
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//写真
		//
		public virtual UITexture SetPlayerPhoto(UITexture ui, Size size, PlayerBase pb)
		{
			if (ui != null && pb != null)
				ui.mainTexture = GetCardTexture(size, pb);

			return ui;
		}

		/// <summary>
		/// A player that the table lacks leaves the texture as it is.
		/// </summary>
		public virtual UITexture SetPlayerPhoto(UITexture ui, Size size, int playerUID)
		{
			if (ui != null)
			{
				PlayerBase pb = PlayerFactory.BuildNewCard(playerUID);
				if (pb != null)
					SetPlayerPhoto(ui, size, pb);
			}

			return ui;
		}

		/// <summary>
		/// The player's photo, or the default photo when he has none or it does not load; null only
		/// when the default does not load either.
		/// </summary>
		public virtual Texture2D GetCardTexture(Size size, PlayerBase pb)
		{
			Texture2D texture = null;
			if (pb != null && pb.playerData != null && string.IsNullOrEmpty(pb.playerData.playerPhoto) == false)
				texture = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(PHOTO_PATH, pb.playerData.playerPhoto));

			if (texture == null)
				texture = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(PHOTO_PATH, DEFAULT_PHOTO));

			return texture;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//テキスト
		//
		/// <summary>
		/// "2019 Name"; only the name when the card has no year.
		/// </summary>
		public virtual string GetPlayerYearAndName(PlayerData player)
		{
			if (player == null)
				return string.Empty;

			string year = GetYearText(player);
			if (string.IsNullOrEmpty(year))
				return player.name;

			return string.Format("{0} {1}", year, player.name);
		}

		public virtual string GetYearText(PlayerData player)
		{
			if (player == null || player.year <= 0)
				return string.Empty;

			return player.year.ToString();
		}

		/// <summary>
		/// The series icon of the card kind, small or large.
		/// </summary>
		public virtual string GetYearIcon(PlayerData player, Size sizeType)
		{
			PlayerDefineKindData kindData = (player != null) ? PlayerDefineKindTBL.GetKindData(player.kind) : null;
			if (kindData == null)
				return string.Empty;

			return (sizeType == Size.Small) ? kindData.szYearIconSmall : kindData.szYearIconLarge;
		}

		public virtual string GetOverallText(PlayerBase player)
		{
			if (player == null)
				return string.Empty;

			return player.overall.ToString();
		}

		/// <summary>
		/// "+3"; empty when the card has no enchant.
		/// </summary>
		public virtual string GetEnchantText(PlayerBase player)
		{
			if (player == null)
				return string.Empty;

			return GetEnchantText(player.playerEnchant);
		}

		public virtual string GetEnchantText(int enchant)
		{
			if (enchant <= 0)
				return string.Empty;

			return string.Format("+{0}", enchant);
		}

		/// <summary>
		/// Pitchers show how they throw and bat ("RTLH"), batters how they bat ("LH").
		/// </summary>
		public virtual string GetHandText(PlayerBase player)
		{
			if (player == null)
				return string.Empty;

			bool isPitcher = player.isPitcher;
			PlayerHand hand = player.batterHand;
			if (hand < PlayerHand.RTRH || PlayerHand.TOTAL <= hand)
				return string.Empty;

			string text = hand.ToString();
			return isPitcher ? text : text.Substring(2);
		}

		/// <summary>
		/// Front-cover number of the month, two digits; empty for none.
		/// </summary>
		public virtual string GetMonthlyNo(int monthly)
		{
			if (monthly <= 0)
				return string.Empty;

			return monthly.ToString("00");
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//背景
		//
		public virtual string GetFrontBG(PlayerBase player, bool bSmall)
		{
			PlayerDefineKindData kindData = GetKindData(player);
			if (kindData == null)
				return string.Empty;

			return bSmall ? kindData.smallBG : kindData.frontBG;
		}

		public virtual string GetBackBG(PlayerBase player)
		{
			PlayerDefineKindData kindData = GetKindData(player);
			if (kindData == null)
				return string.Empty;

			return kindData.backBG;
		}

		/// <summary>
		/// The frame over the photo, by pitcher or batter and by size.
		/// </summary>
		public virtual string GetBorderBG(PlayerBase player, bool isSmall)
		{
			if (player == null)
				return string.Empty;

			return string.Format("card_border_{0}{1}", player.isPitcher ? "pitcher" : "batter", isSmall ? "_s" : "_l");
		}

		/// <summary>
		/// The small card takes its enchant overlays from the enchant prefab, the large cards from
		/// the one that the large mark uses (see Card.Resc).
		/// </summary>
		public virtual string GetResorcePath_EffectEnchantBg(CardKind kindType)
		{
			if (kindType == CardKind.SmallCard)
				return EFFECT_PREFAB_PATH + "EffectPlayerEnchant";

			return EFFECT_PREFAB_PATH + "EffectPlayerEnchatOFF";
		}

		public virtual string GetResorcePath_EffectEnchantBorder(CardKind kindType)
		{
			if (kindType == CardKind.SmallCard)
				return EFFECT_PREFAB_PATH + "EffectPlayerEnchant";

			return EFFECT_PREFAB_PATH + "EffectPlayerCard";
		}

		/// <summary>
		/// The back card uses the front effect prefab; no kind data gives an empty path.
		/// </summary>
		public virtual string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, CardKind kindType)
		{
			if (kindData == null)
				return string.Empty;

			return (kindType == CardKind.SmallCard) ? kindData.smallEffectPrefab : kindData.frontEffectPrefab;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//強化
		//
		public virtual string GetEnchantBG(PlayerBase player, Size sizeType)
		{
			if (player == null)
				return string.Empty;

			return GetEnchantBG(player.playerEnchant, sizeType, player.isRentalCard);
		}

		/// <summary>
		/// The enchant icon of the enchant's range in the enchant table; a rental card has its own.
		/// </summary>
		public virtual string GetEnchantBG(int enchant, Size sizeType, bool bRental)
		{
			if (bRental)
				return (sizeType == Size.Small) ? "card_enchant_rental_s" : "card_enchant_rental_l";

			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
			if (data == null)
				return string.Empty;

			return (sizeType == Size.Small) ? data.enchantIcon_S : data.enchantIcon_L;
		}

		public virtual string GetEnchantBorderName(PlayerBase player, Size sizeType)
		{
			if (player == null)
				return string.Empty;

			return GetEnchantBorderName(player.playerEnchant, sizeType, player.isRentalCard);
		}

		public virtual string GetEnchantBorderName(int enchant, Size sizeType, bool bRental)
		{
			if (bRental)
				return (sizeType == Size.Small) ? "card_border_rental_s" : "card_border_rental_l";

			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
			if (data == null)
				return string.Empty;

			return (sizeType == Size.Small) ? data.enchantBorder_S : data.enchantBorder_L;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		//アイコン
		//
		public virtual string GetLockIconName(PlayerBase player, bool bSmall)
		{
			return GetLockIconName(player != null && player.isLock, bSmall);
		}

		public virtual string GetLockIconName(bool bLock, bool bSmall)
		{
			if (bLock)
				return bSmall ? "icon_lock_s" : "icon_lock_l";

			return bSmall ? "icon_unlock_s" : "icon_unlock_l";
		}

		/// <summary>
		/// Batting order 1 to 9 for batters, the rotation slot for pitchers; slotIndex counts from 0.
		/// </summary>
		public virtual string GetBattingOrder(bool isPitcher, int slotIndex)
		{
			if (slotIndex < 0)
				return string.Empty;

			return string.Format(isPitcher ? "icon_order_p{0}" : "icon_order_{0}", slotIndex + 1);
		}

		public virtual string GetConditionIcon(ConditionState type)
		{
			if (type < ConditionState.Worst || ConditionState.Max <= type)
				return string.Empty;

			return "icon_condition_" + type.ToString().ToLowerInvariant();
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		protected static PlayerDefineKindData GetKindData(PlayerBase player)
		{
			if (player == null)
				return null;

			return PlayerDefineKindTBL.GetKindData(player.cardKind);
		}

		/// <summary>
		/// The atlas component of the named prefab; null when it does not load.
		/// </summary>
		protected static UIAtlas LoadAtlas(string path, string name)
		{
			GameObject obj = AssetLoader.LoadAsset<GameObject>(path, name);
			if (obj != null)
				return obj.GetComponent<UIAtlas>();

			return null;
		}
	}
}
