/*
 * Frame component that copies the nearest parent panel's depth onto its own panel at Start, and on
 * close plays a cancel sound and runs every onClose delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxBaseFrameRC : MonoBehaviour
{
	public UILabel			Title;
	
	[HideInInspector]
	public List<EventDelegate> onClose = new List<EventDelegate>();

	void Awake()
	{
	}
	
	void Start()
	{
		// The search starts at the parent, so this object's own panel is never matched.
		UIPanel panel = NGUITools.FindInParents<UIPanel>( transform.parent.gameObject );
		if( panel != null ) {
			transform.gameObject.GetComponent<UIPanel>().depth = panel.depth;
		}
	}
	
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		EventDelegate.Execute(onClose);
	}
}
