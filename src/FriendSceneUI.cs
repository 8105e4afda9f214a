/*
 * Drives the friend scene's top-level UI. Init fills the localized labels, shows or hides the
 * invite tab and go_hive from the project type and a table flag, reserves three sub-UI slots and
 * registers a friend-point refresh. Clear removes that refresh with the same key, so the two calls
 * go as a pair. The button handlers play a sound and hand off to delegates the owning code sets.
 * ActiveUI and InActiveUI then swap the tab sub-UIs in slots indexed by UIType.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 프렌드씬
/// </summary>
public class FriendSceneUI : UIManager
{
#pragma warning disable 0649   // 필드 초기화 안했다 경고 없애기
#region SerializeField Inspector속성
	[SerializeField] private Unit.SceneUnitUI uiSceneUnit;

    /// <summary>
    /// ActiveUI indexes this array by casting FriendSubScene.Type, and Init treats index 1 as the
    /// invite tab, so the toggles must be ordered to match that enum.
    /// </summary>
    [SerializeField] private UIToggle[] toggle = new UIToggle[3];                 // 하단버튼 토글
    [SerializeField] private Unit.StringUIs stringUIs;

    [SerializeField] private UILabel    label_friend;
    [SerializeField] private UILabel    label_FriendPoint;

    [SerializeField] private UIInput    input_friend;
    [SerializeField] private GameObject go_hive;
#endregion
#pragma warning restore 0649   // 필드 초기화 안했다 경고 없애기

    /// <summary>
    /// Slot indexes for the sub-UIs handled by Active and Inactive; List, Invite and Relation are 0
    /// to 2, and Max is 3, the same count passed to NewBases.
    /// </summary>
    public enum UIType
    {
        List,   // 친구리스트
        Invite, // 친구초대
        Relation,   // 친구관리
        Max,
    }

    /// <summary>
    /// Raised by the three tab button handlers with the tab that was pressed.
    /// </summary>
    public System.Action<FriendSubScene.Type> stateChange;
    public System.Action<string> onSearchFriend;
    public System.Action onItemExchange;

	//-------------------------------------------------------------------------------------------
	public override void Init()
	{	
        Unit.StringUIs.SetLabel(stringUIs, 0, 961001);  // 친구씬
        Unit.StringUIs.SetLabel(stringUIs, 1, 961002);  // 친구리스트
        Unit.StringUIs.SetLabel(stringUIs, 2, 961003);  // 친구초대
        Unit.StringUIs.SetLabel(stringUIs, 3, 991014);  // 친구관리
        Unit.StringUIs.SetLabel(stringUIs, 4, 961009);  // 친구코드 추가

        // The CYVERA project always hides the invite tab and sign-in button, whatever the table flag
        // says.
        if (Config.project == Config.ProjectType.CYVERA)
        {
            toggle[1].gameObject.SetActive(false);
            go_hive.SetActive(false);
        }
        else
        {
            // The invite toggle and go_hive read the same flag, so both are shown only when
            // HIVE_FRIEND_ON equals 1.
            toggle[1].gameObject.SetActive(GameCommonTBL.GetData(GameCommonData.HIVE_FRIEND_ON) == 1);
            go_hive.SetActive(GameCommonTBL.GetData(GameCommonData.HIVE_FRIEND_ON) == 1);
        }

        if (uiSceneUnit != null)
		    uiSceneUnit.Apply();                     //sceneUnit초기화 ( )

        // Reserves one slot per UIType entry before Max, matching the slot indexes used in
        // ActiveUI and InActiveUI.
        NewBases(3);

        base.Init();

        // Refreshes the friend point label whenever a Shop_Close refresh is raised; Clear removes
        // it by this same key.
        RefreshUI.Register("FRIEND_SCENE_UI_REF", RefreshType.Shop_Close, RefreshFriendPoint, false);
    }

    /// <summary>
    /// 이니셜라이즈되어 있는 상태에서 다시 원래대로 돌릴 필요가있을때
    /// </summary>
    public override void Clear()
    {
        // Uses the key registered in Init, so that registration is dropped before the base state
        // is reset.
        RefreshUI.Remove("FRIEND_SCENE_UI_REF");
        base.Clear();
    }

    public FriendScene scene { get; private set; }
    public void Setup(FriendScene scene)
    {
        this.scene = scene;
    }

    /// <summary>
    /// 주어진 타입에 맞는 프렌드 씬 메인 UI를 활성시킨다
    /// </summary>
    /// <param name="type"></param>
    public UIBase ActiveUI(FriendSubScene.Type type)
    {
        // Checks the matching bottom tab before the sub-UI is activated, so the tab highlight
        // stays in step with the shown panel.
        toggle[(int)type].value = true;

        if (type == FriendSubScene.Type.List)
            return this.Active<FriendListSceneUI>((int)UIType.List, new UIResc(Const.PREFAB_PATH + "FriendSceneListUI"), gameObject, bDirty: true);
        if (type == FriendSubScene.Type.Invite)
            return this.Active<FriendInviteSceneUI>((int)UIType.Invite, new UIResc(Const.PREFAB_PATH + "FriendSceneInviteUI"), gameObject, bDirty: true);
        if (type == FriendSubScene.Type.relation)
            return this.Active<FriendRelationSceneUI>((int)UIType.Relation, new UIResc(Const.PREFAB_PATH + "FriendSceneRelationUI"), gameObject, bDirty: true);
        // Any type other than the three handled gets no sub-UI and returns null.
        return null;
    }

    /// <summary>
    /// 주어진 타입에 맞는 프렌드 씬 메인 UI를 비활성시킨다
    /// </summary>
    /// <param name="type"></param>
    public void InActiveUI(FriendSubScene.Type type)
    {
        if (type == FriendSubScene.Type.List)
            this.Inactive<FriendListSceneUI>((int)UIType.List);
        else if (type == FriendSubScene.Type.Invite)
            this.Inactive<FriendInviteSceneUI>((int)UIType.Invite);
        else if (type == FriendSubScene.Type.relation)
            this.Inactive<FriendRelationSceneUI>((int)UIType.Relation);
    }

    public void RefreshFriendPoint()
    {
        // Counts the held items in the FriendPoint category and shows the total as plain integer
        // text.
        int count = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.FriendPoint);
        UIUtil.SetLabel(label_FriendPoint, count.ToString());
    }

    public void RefreshFriendCount()
    {
        // Formats accepted friends against the table maximum with string 961010; the input's own
        // label is set to string 961012.
        UIUtil.SetLabel(label_friend, Manage.Utility.GetStringFormat(961010, Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friendCount, GameCommonTBL.GetData(GameCommonData.FriendListMax)));
        UIUtil.SetLabel(input_friend.label,961012);
    }

    public void OnSearchFriend()
    {
        // Passes the current input text, even if empty, straight to the subscriber.
        onSearchFriend(input_friend.value);
    }

    public void OnFriendList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        stateChange(FriendSubScene.Type.List);
    }

    public void OnFriendInvite()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        stateChange(FriendSubScene.Type.Invite);
    }
    public void OnFriendRelation()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        stateChange(FriendSubScene.Type.relation);
    }

    public void OnItemExchange()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Null-checked, so the button only plays its sound when no handler is set.
        if (onItemExchange != null)
            onItemExchange();
    }

    public void OnHive()
    {
        // With no account_vid the button starts a login; once one exists it opens the service UI
        // instead.
        if (string.IsNullOrEmpty(HiveManager.account_vid))
            Singleton<ServiceModule>.Inst.HiveLogin();
        else
            Singleton<ServiceModule>.Inst.ShowHive();
    }
}
