/*
 * Drives a single loading screen held in the static main field. Open creates the UI only when main
 * is null, then resets it with a random texture, zero progress and a tip each time it is called.
 * Doing forwards progress while the screen is open. Close removes the UI and clears main, so the
 * next Open builds a new one.
 */
using UnityEngine;
using Manage;

public class LoadingImageUI : UIBase
{
	[SerializeField] private UITexture loadingImage;
	[SerializeField] private UIProgressBar loadingProgress;
	[SerializeField] private UILabel labelTip;
	[SerializeField] private UILabel labelPercent;

	public static LoadingImageUI main;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	Texture2D GetLoadingImage()
	{
		string path = Utility.GetRandomLoadingImage();
		if (string.IsNullOrEmpty(path))
		{
			// Fallback used when no random loading image path is available.
			path = "texture/UITexture/Loading/ui_main_web";
		}

		return AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_PathLoadingTexture, path);
	}

	public void ApplyImage()
	{
		UIUtil.SetTexture(loadingImage, GetLoadingImage());
	}

	public void ApplyProgress(float progress)
	{
		if (labelPercent != null)
			UIUtil.SetLabel(labelPercent, string.Format("Loading...{0}%", Utility.GetStringFormat(925525, (int)(progress * 100f))));
		if (loadingProgress != null)
			loadingProgress.value = progress;
	}
	public void ApplyGameTip(bool isView = true)
	{
		// The label is hidden first and shown again only when isView is true, so passing false
		// keeps the previous text hidden.
		UIUtil.SetActive(labelTip, false);

		if (isView)
		{
			UIUtil.SetLabel(labelTip, Utility.GetRandomStringTip((int)GameSetting.Language));
		}

		UIUtil.SetActive(labelTip, isView);
	}

	
	public static void Open()
	{
		if (main == null)
		{
			main = MainUI.ActiveUI<LoadingImageUI>(UI.LoadingImage, new UIResc("LoadingImageUI"), true, true);
		}

		if(main != null)
		{
            main.ApplyImage();
			main.ApplyProgress(0f);
			main.ApplyGameTip(true);
		}
	}

	public static void Doing(float progress)
	{
		if (main != null)
			main.ApplyProgress(progress);
	}

	public static void Close()
	{
		if (main != null)
		{
			MainUI.RemoveUI(UI.LoadingImage);

			main = null;
		}
	}
}
