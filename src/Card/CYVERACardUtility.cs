using UnityEngine;
using UnitEnum;

namespace Card
{
	//
	//CYVERA版のプレイヤーカード：アトラスと写真はこのプロジェクト専用のものを使う
	//
	/// <summary>
	/// The CYVERA project's player cards: its own atlases and photos; the rest is the common look.
	/// </summary>
	public class CYVERACardUtility : CardAdjust
	{
		const string CYVERA_ATLAS_PATH	= "UI/Atlas/CYVERA/PlayerCard";
		const string CYVERA_PHOTO_PATH	= "Texture/CYVERA/PlayerPhoto";

		public override UIAtlas GetPlayerCardIconAtlas()	{ return LoadAtlas(CYVERA_ATLAS_PATH, "PlayerCardIcon"); }
		public override UIAtlas GetPlayerCardBGAtlas()		{ return LoadAtlas(CYVERA_ATLAS_PATH, "PlayerCardBG"); }
		public override UIAtlas GetPlayerCardBackBGAtlas()	{ return LoadAtlas(CYVERA_ATLAS_PATH, "PlayerCardBackBG"); }

		/// <summary>
		/// The photo from the project's folder; when it has none, the common photo or default.
		/// </summary>
		public override Texture2D GetCardTexture(Size size, PlayerBase pb)
		{
			Texture2D texture = null;
			if (pb != null && pb.playerData != null && string.IsNullOrEmpty(pb.playerData.playerPhoto) == false)
				texture = AssetLoader.LoadAsset<Texture2D>(System.IO.Path.Combine(CYVERA_PHOTO_PATH, pb.playerData.playerPhoto));

			if (texture == null)
				texture = base.GetCardTexture(size, pb);

			return texture;
		}
	}
}
