/*
 * One row of the friend-relation list: Apply binds a FriendData entry to the row's name label,
 * team sprites, nation icon and buttons. Each button handler plays the UI sound and passes that
 * same entry back through the matching public callback. FriendRelationSceneUI.SetFriendList calls
 * Apply and then assigns all four callbacks, so both the stored entry and the callbacks are set
 * before any click can arrive.
 */
using System;
using UnityEngine;

public class FriendRelationListItem : UIDragScrollView
{
    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_name;

    [SerializeField]
    private UISprite sprite_logo;

    [SerializeField]
    private UISprite sprite_nation;

    [SerializeField]
    private UISprite sprite_teamColor;

    [SerializeField]
    private UIButton btn_Cancel;

    [SerializeField]
    private UIButton btn_Accept;

    [SerializeField]
    private UIButton btn_Delete;

    [SerializeField]
    private UIButton btn_Request;

    public Action<FriendData> onCancel;

    public Action<FriendData> onAccept;

    public Action<FriendData> onDelete;

    public Action<FriendData> onRequest;

    /// <summary>
    /// Entry set by Apply and handed back by every button handler; it stays null until Apply has
    /// run.
    /// </summary>
    private FriendData data;

    public void Awake()
	{
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 900082);
		Unit.StringUIs.SetLabel(this.stringUIs, 1, 961036);
		Unit.StringUIs.SetLabel(this.stringUIs, 2, 961035);
	}

	public void Apply(FriendData _data, FriendRelationSceneUI.Type type)
	{
		this.data = _data;
		UIUtil.SetLabel(this.label_name, this.data.friendName, null);
		// The team number is converted to a team ID for the table lookup; when no row is found,
		// the logo sprite is left as it was.
		TeamListData data = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(this.data.friendTeamNo));
		if (data != null)
		{
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(this.sprite_logo), data.teamLogo_Temp01, true);
		}
		// The nation icon is shown only in the CYVERA project and hidden otherwise.
		if (Config.project == Config.ProjectType.CYVERA)
		{
			Manage.Utility.SetNationIcon(this.sprite_nation, this.data.nation, true);
		}
		else
		{
			this.sprite_nation.gameObject.SetActive(false);
		}
		// All four buttons are hidden first so that a reused row never keeps buttons from an
		// earlier tab; then Receive shows Accept and Delete, Recommend shows Request, and the
		// remaining type, Request, shows Cancel.
		this.btn_Cancel.gameObject.SetActive(false);
		this.btn_Accept.gameObject.SetActive(false);
		this.btn_Delete.gameObject.SetActive(false);
		this.btn_Request.gameObject.SetActive(false);
		if (type == FriendRelationSceneUI.Type.Receive)
		{
			this.btn_Accept.gameObject.SetActive(true);
			this.btn_Delete.gameObject.SetActive(true);
		}
		else if (type != FriendRelationSceneUI.Type.Recommend)
		{
			this.btn_Cancel.gameObject.SetActive(true);
		}
		else
		{
			this.btn_Request.gameObject.SetActive(true);
		}
		// The cast to byte keeps only the low eight bits of the team number for the color lookup.
		this.sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)this.data.friendTeamNo);
	}

	public void OnCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onCancel(this.data);
	}

	public void OnAccept()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onAccept(this.data);
	}

	public void OnDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onDelete(this.data);
	}

	public void OnRequest()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onRequest(this.data);
	}
}
