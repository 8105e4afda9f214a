/*
 * Shows the result panel of the capsule draw animation. The constructor finds the ball texture,
 * item texture, item label and the three shine textures under the root. SetResult fills those
 * widgets from a draw result, and Play then runs the animation, so SetResult has to come first.
 * SetResult returns false and changes nothing when the result, its capsule info or its item data
 * is missing. GetLength and PlaySound let a caller time the second result sound against the end of
 * the "Fail_Result" clip.
 */
using UnityEngine;
using Capsule;

namespace Capsule.Effect
{
	public class Gacha_Result : Garlania.Object.AnimationObject
	{
		UITexture ballTexture;
		UITexture itemTexture;
		UILabel itemName;

		GameObject criticalEff;

		UITexture tex_Eff_a_1;
		UITexture tex_Eff_a_2;
		UITexture tex_Eff_a_3;

        /// <summary>
        /// The three Eff_a lookups search under the ShineEff child found just before them, so that
        /// child has to exist under root.
        /// </summary>
        public Gacha_Result(GameObject root) : base(root, false)
        {
            ballTexture = GameObjectUtil.FindChildComponentByName<UITexture>(transform, "Texture_Result_Ball");
            itemTexture = GameObjectUtil.FindChildComponentByName<UITexture>(transform, "Texture_Result_Item");
            itemName    = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "ItemDesc");

            criticalEff = GameObjectUtil.FindChildByName(root, "ShineEff");
            tex_Eff_a_1 = GameObjectUtil.FindChildComponentByName<UITexture>(criticalEff.transform, "Eff_a_01");
            tex_Eff_a_2 = GameObjectUtil.FindChildComponentByName<UITexture>(criticalEff.transform, "Eff_a_02");
            tex_Eff_a_3 = GameObjectUtil.FindChildComponentByName<UITexture>(criticalEff.transform, "Eff_a_03");
        }

        /// <summary>
        /// Because of `new`, this hides the base Play rather than overriding it. The first result
        /// sound plays only when Play is called through a Gacha_Result reference.
        /// </summary>
        public new void Play()
        {
            base.Play();
            AppSound.PlayUISound(UIEffectSound.Capsule_Result01);
        }

        public void PlaySound()
        {
            AppSound.PlayUISound(UIEffectSound.Capsule_Result02);
        }

        /// <summary>
        /// Uses the "Fail_Result" clip's length, or 0 when that clip isn't found.
        /// </summary>
        public float GetLength()
        {
            AnimationClip clip = this.GetClip("Fail_Result");
            return (clip != null) ? clip.length : 0;
        }

        /// <summary>
        /// All three lookups run before any widget is touched, so a false return leaves the
        /// previous result on screen untouched.
        /// </summary>
        public bool SetResult(CapsuleTriggerResult result)
        {
            if (result == null)
                return false;

            CapsuleInfo info = CapsuleInfoTBL.GetInfoByType(result.type);

            if (info == null)
                return false;

            ItemTBLData itemData = ItemTBL.GetData(result.itemUID);

            if (itemData == null)
                return false;

            // The capsule info name selects the ball texture, so each capsule type needs a
            // matching asset under the capsule texture path.
            ballTexture.mainTexture = AssetLoader.LoadAsset<Texture>(PathSetting.Texture_Capsule, info.name);

            UIUtil.SetTexture(itemTexture, Manage.Utility.GetItemIcon(result.itemUID));
            // The quantity is appended after " x", so an item named Potion with itemQt 3 reads
            // "Potion x3".
            UIUtil.SetLabel(itemName, Manage.Utility.GetString(itemData.itemName) + " x" + result.itemQt);

            // Types 3 and above hide the shine. The switch tints only types 0, 1 and 2, so any
            // other type leaves the textures with their previous colors.
            criticalEff.SetActive(result.type < 3);

            var tr_effType = result.type;

            switch (tr_effType)
            {
                case 0:
                    UIUtil.SetColor(tex_Eff_a_1, new Color(1f, 0.81960785f, 0.54509807f, 1f));
                    UIUtil.SetColor(tex_Eff_a_2, new Color(1f, 0.81960785f, 0.54509807f, 1f));
                    UIUtil.SetColor(tex_Eff_a_3, new Color(1f, 0.81960785f, 0.54509807f, 1f));
                    break;
                case 1:
                    UIUtil.SetColor(tex_Eff_a_1, new Color(1f, 0, 0.92941177f, 0.6901961f));
                    UIUtil.SetColor(tex_Eff_a_2, new Color(0.57254905f, 0, 1f, 0.5019608f));
                    UIUtil.SetColor(tex_Eff_a_3, new Color(1f, 0.1764706f, 0.8745098f, 0.5019608f));
                    break;
                case 2:
                    UIUtil.SetColor(tex_Eff_a_1, new Color(1f, 0, 0, 1f));
                    UIUtil.SetColor(tex_Eff_a_2, new Color(1f, 0, 0, 1f));
                    UIUtil.SetColor(tex_Eff_a_3, new Color(1f, 0.27058825f, 0, 1f));
                    break;
            }

            return true;
        }
	}
}
