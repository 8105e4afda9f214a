/*
 * Shows one club buff as an icon and a line of text. Apply stores the data first, and both private
 * setters read it from that field, so they depend on Apply having run.
 */
using UnityEngine;
using Unit.UnitSub;

namespace Unit
{
    public class ClubBuffIconUI : UIBase
    {
        [SerializeField]
        private UITexture texture_Icon;
        [SerializeField]
        private UILabel label_Desc;

        private ClubBuffData clubBuffdata;

        public void Apply(ClubBuffData data)
        {
            clubBuffdata = data;
            SetTexture();
            SetDesc();
        }

        private void SetTexture()
        {
            if (texture_Icon == null)
                return;

            // The icon name comes from the item table row for the buff's item; if there is no row,
            // the texture keeps whatever it showed before.
            ItemTBLData _data = ItemTBL.GetData(clubBuffdata.itemUID);
            if (_data != null)
            {
                Texture2D _icon = AssetLoader.LoadAsset<Texture2D>(GameConstants.SpriteClubBuffIcon, _data.itemIcon);
                UIUtil.SetTexture(texture_Icon, _icon);
            }
        }

        private void SetDesc()
        {
            string _desc;
            if (label_Desc == null)
                return;

            _desc = string.Format(GameConstants.ClubBenefitFormat, clubBuffdata.buffValue.ToString());
            UIUtil.SetLabel(label_Desc, _desc);
        }
    }
}
