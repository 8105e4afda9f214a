/*
 * Box that lists the versus modes from VersusManager as pooled items in a grid. Apply clears the
 * grid, adds one VersusMainListItem per supported mode and then requests a reposition. Each item's
 * six click callbacks point at this box's OnClick_ methods. Those methods forward to the matching
 * public delegate fields, so the owner subscribes here rather than on each item. A click whose
 * delegate is unassigned does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 대전 모드 정보 box
/// </summary>
public class VersusModeInfoUI : UIBase {
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private UIBase prefab_ListItem;
    private GameObjectPool pool_ListItem;

	VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
	#region event & delegate 
	public dgOnClickRule onRule;    
	public dgOnClickPlayType onHistory;
	public dgOnClickRoster onRotserChange;
	public dgOnClickButton onModeManage;
	public dgOnClickButton onMatchJoin;
	public dgOnClickButton onPrevResult;
	#endregion
    
    public override void Init() {
        base.Init();

        // Created only once, so a repeated Init reuses the existing pool.
        if (pool_ListItem == null)
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
    }
    
    public override void Clear() {
        base.Clear();
    }

    private void ClearListItem() {
		// The grid is repositioned only when Remove reports true.
		if (pool_ListItem.Remove(uiGrid.gameObject))
			uiGrid.Reposition();
    }

    public void Apply() {
        ClearListItem();
		// Casts 0, 1 and 2 to eModeType. Only Simulation and Action add an item, so any other
		// value adds no row, and rows follow enum order.
		for (int i=0; i<3; ++i) {
			Versus.eModeType eType = (Versus.eModeType)i;
			
			if (eType == Versus.eModeType.Simulation)
				AddItem(versusMgr.vsSimulation);
			else if (eType == Versus.eModeType.Action)
				AddItem(versusMgr.vsAction);
		}
		
		RefreshUI();
    }

    void AddItem(VersusInfo vsInfo) {
        // If AddChild returns null, or the object lacks VersusMainListItem, the object is left
        // unfilled and unwired.
        GameObject go = pool_ListItem.AddChild(uiGrid.gameObject);
        if (go != null) {
            VersusMainListItem item = go.GetComponent<VersusMainListItem>();
            if (item != null) {
                item.Apply(vsInfo);
				item.onRule = new dgOnClickRule(OnClick_RuleChange);
				item.onHistory = new dgOnClickPlayType(OnClick_History);
				item.onRotserChange = new dgOnClickRoster(OnClick_RosterChange);
				item.onModeManage = new dgOnClickButton(OnClick_ModeManage);
				item.onMatchJoin = new dgOnClickButton(OnClick_MatchJoin);
				item.onPrevResult = new dgOnClickButton(OnClick_PrevResult);
				// The suffix is 0 for Simulation and 1 for any other mode, so an Action item is
				// named "List_Tutorial_ModeTypeItem.1".
				item.name = string.Format("List_Tutorial_ModeTypeItem.{0}", ((Versus.eModeType.Simulation == vsInfo.modeType) ? 0 : 1));
            }
        }
    }

    void RefreshUI() {
        if (uiGrid != null)
            uiGrid.repositionNow = true;
    }
	#region events
    public void OnClickSoundOk() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnClickSoundChoice() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
	
	public void OnClick_RuleChange(Versus.eModeType type, Match.GameRule rule, Versus.eInningType inningType) {
		if (onRule != null)
			onRule(type, rule, inningType);		
		
	}
   
	public void OnClick_History(Match.PlayType type) {
		if (onHistory != null)
			onHistory(type);	
	}
	
	public void OnClick_RosterChange(Versus.eModeType type, IVersusMode uiVsMode) {
		if (onRotserChange != null)
			onRotserChange(type, uiVsMode);	
	}
	
	//##### 대전(런) 관리화면 열기 ###########
	public void OnClick_ModeManage(Versus.eModeType type) {
		if (onModeManage != null)
			onModeManage(type);
	}
	
	//##### 대전(런) 참가 화면 열기 ####
	public void OnClick_MatchJoin(Versus.eModeType type) {
		if (onMatchJoin != null)
			onMatchJoin(type);
	}
	
	public void OnClick_PrevResult(Versus.eModeType type) {
		if (onPrevResult != null)
			onPrevResult(type);
	}
	#endregion
}
