/*
 * Loads the shared box frame prefab from Resources on Awake and attaches it under this object. It
 * then adds the serialized close event to the frame's onClose list and sets the frame's title from
 * the stored string ID.
 */
using UnityEngine;

public class BoxBaseFrameUI : MonoBehaviour {
	[SerializeField]
	private EventDelegate CloseEvent;
	[SerializeField]
	private int titleStringID;

	private BoxBaseFrameRC BaseFrameRC;

	public UILabel Title { get { return BaseFrameRC.Title; } }
	
	void Awake()
	{
		Load();
	}

	private void Load()
	{
		// The null check keeps the prefab from being created and attached a second time.
		if (BaseFrameRC == null) {
			var frame = Resources.Load(Def.BOX_BASE_FRAME_PRELOAD_PATH) as GameObject;
			BaseFrameRC = Instantiate(frame).GetComponent<BoxBaseFrameRC>();
			// Attach Resource
			GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);

			BaseFrameRC.onClose.Add( CloseEvent );
			UIUtil.SetLabel(Title, titleStringID);
		}
	}

	/// <summary>
	/// Only the stored ID changes here; since Load already ran in Awake, the shown title is not
	/// updated by this call.
	/// </summary>
	public void SetTitleStringID(int stringID)
	{
		titleStringID = stringID;
	}

	public void SetTitleString(string title)
	{
		UIUtil.SetLabel(BaseFrameRC.Title, title);
	}

	public void SetTitleString(int title)
	{
		UIUtil.SetLabel(BaseFrameRC.Title, title);
	}
	
}
