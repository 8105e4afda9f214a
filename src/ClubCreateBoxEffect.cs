/*
 * Plays a staged reveal of the club-creation result. Apply paints the emblem colour and mark, then
 * looks up six child objects by name, three under the box frame and three under the result view,
 * and caches them. Step1 hides all six, Step2 shows only the frame background, and Step3 shows the
 * rest. Apply has to run first, because the step methods work only on the cached references.
 */
using UnityEngine;

public class ClubCreateBoxEffect : UIBase
{
	[SerializeField]
	private UISprite sprite_EmblemColor;

	[SerializeField]
	private UITexture texture_EmblemMark;

	private GameObject baseFrameBG;

	private GameObject baseFrameTitle;

	private GameObject baseFrameButton;

	private GameObject resultTitle;

	private GameObject resultText;

	private GameObject resultCard;
	private ClubManager clubMgr
	{
		get
		{
			return Singleton<ClubManager>.Inst;
		}
	}

	public void Apply(Club.Emblem emblem, ClubBoxBaseFrameUI uiBox, ClubCreateBoxResultUI uiResult)
	{
		if (sprite_EmblemColor != null)
		{
			UIUtil.SetColor(sprite_EmblemColor, Club.Utility.GetEmblemBGColor(emblem.designColorID));
		}
		if (texture_EmblemMark != null)
		{
			UIUtil.SetTexture(texture_EmblemMark, Club.Utility.GetEmblemIcon(emblem.iconID), false);
		}
		// Both uiBox and uiResult are dereferenced without a null check, so both must be set.
		baseFrameBG = GameObjectUtil.FindChildByName(uiBox.gameObject, "BaseFrameBG");
		baseFrameTitle = GameObjectUtil.FindChildByName(uiBox.gameObject, "BaseFrameTitle");
		baseFrameButton = GameObjectUtil.FindChildByName(uiBox.gameObject, "BaseFrameButton");
		resultTitle = GameObjectUtil.FindChildByName(uiResult.gameObject, "Result_Title");
		resultText = GameObjectUtil.FindChildByName(uiResult.gameObject, "Result_Text");
		resultCard = GameObjectUtil.FindChildByName(uiResult.gameObject, "Result_Card");
	}

	/// <summary>
	/// Calling Step1, Step2 and Step3 in order brings in the background first and the content after
	/// it.
	/// </summary>
	public void Step1()
	{
		UIUtil.SetActive(baseFrameBG, enable: false);
		UIUtil.SetActive(baseFrameTitle, enable: false);
		UIUtil.SetActive(baseFrameButton, enable: false);
		UIUtil.SetActive(resultTitle, enable: false);
		UIUtil.SetActive(resultText, enable: false);
		UIUtil.SetActive(resultCard, enable: false);
	}

	public void Step2()
	{
		UIUtil.SetActive(baseFrameBG, enable: true);
	}

	public void Step3()
	{
		UIUtil.SetActive(baseFrameTitle, enable: true);
		UIUtil.SetActive(baseFrameButton, enable: true);
		UIUtil.SetActive(resultTitle, enable: true);
		UIUtil.SetActive(resultText, enable: true);
		UIUtil.SetActive(resultCard, enable: true);
	}
}
