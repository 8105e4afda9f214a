/*
 * Panel that fills two text labels during Init and loads its background texture only when Apply is
 * called.
 */
using UnityEngine;

public class ClubMainWarInfoUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs unit_Strings;

    [SerializeField]
    private UITexture texture_BG;

	public override void Init()
	{
		base.Init();

		// Label slots are addressed by index, so slots 0 and 1 each get text by id.
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970106);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970118);
	}


	public void Apply()
	{	

		Texture2D bgTexture = AssetLoader.LoadAsset<Texture2D>("ConfigAsset/battle/WarInfoBG.asset");
		UIUtil.SetTexture(texture_BG,bgTexture,false);	
	}
}
