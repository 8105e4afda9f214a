/*
 * Displays one day's cell in a daily check-in grid: a day-number label, the reward item icon, and
 * two groups that toggle between the normal checked look and a check effect. Init must run first,
 * because it caches the effect's animation component and registers EndCheckAnimation as its end
 * event. Apply then fills in the day, item and count. When the effect's animation fires its end
 * event, the cell switches to the normal group, hides the effect and calls the endCheckAnimation
 * callback.
 */
using Unit;
using UnityEngine;

// 출첵 아이템하나하나 맡은 일을 한다.
public class Element_EveryDay : UIBase
{
    /************************************************************************/
    /* Serialize                                                            */
    /************************************************************************/
	[SerializeField]	private	ItemUnitUI		itemUI					= null;
	[SerializeField]	private	GameObject		group_Animation			= null;
	[SerializeField]	private GameObject		group_Normal			= null;
	[SerializeField]	private	UILabel			label_Day				= null;
    /************************************************************************/
    /* Public                                                               */
    /************************************************************************/
    public	int			day			= 0;
	/// <summary>
	/// Both stay -1 until Apply stores the values it was given.
	/// </summary>
	public	int			itemUID		= -1;
    public  int         itemCnt     = -1;
    /// <summary>
    /// May be null. It is only invoked after the effect has finished and the cell has switched back
    /// to its normal state.
    /// </summary>
    public  dgOnUIEvent endCheckAnimation = null;

    // FBStep_0/FBStep_1 Effect를 가지고있고 FBStep1에 닫히는 키프레일이 있어 해당 이벤트에서 현재 UI를 지우려고사용한다.
    private EffectAniCheck ani;

    public override void Init()
    {
        base.Init();

        // UI 애니메이션 종료시 Effect 를 날리는 이벤트를 셋팅해준다.
        ani = group_Animation.GetComponent<EffectAniCheck>();
        if (ani != null)
        {
            ani.RemoveEventAll();
            // The handler is given by name as a string, so it must match the EndCheckAnimation
            // method name exactly.
            ani.AddEvent(this, "EndCheckAnimation");
        }
    }

    public override void Clear()
    {
        base.Clear();

        if (ani != null)
            ani.RemoveEventAll();
    }

    public void Apply(int day, int itemUID, int itemCnt)
    {
        // 내가 가진 아이템에 이상이없다면 갱신해준다
        UIUtil.SetLabel(label_Day, day.ToString());

		this.day = day;
		this.itemUID = itemUID;
		this.itemCnt = itemCnt;

        // ani is only assigned in Init, so if Apply is called before Init, no end event gets
        // registered.
        if (ani != null)
        {
            // Clearing before re-adding means repeated Apply calls leave a single registration
            // instead of adding another each time.
            ani.onEvent.Clear();
            ani.AddEvent(this, "EndCheckAnimation");
        }

        if (itemUI != null)
        {
		    itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon64 ));
		    itemUI.SetToolTip( Singleton<ItemToolTip>.Inst, false );
		    itemUI.SetViewer( new Unit.ItemUnitUI.Viewer( true, true, 0 ) );

            itemUI.Apply(new ItemUnit(itemUID, itemCnt));
        }
    }

    // Normal 활성화 유무
    public void ActiveCheck(bool active)
    {
        if (group_Normal != null)
            UIUtil.SetActive(group_Normal, active);
    }

    // Effect 활성화 유무
    public void ActiveCheck_Effect(bool active)
    {
        if (group_Animation != null)
            UIUtil.SetActive(group_Animation, active);
    }

    // Effect 끝나는 시점에 호출됨
    public void EndCheckAnimation()
    {
        // The groups are swapped before the callback runs, so the callback sees the cell already
        // in its final checked state.
        ActiveCheck(true);
        ActiveCheck_Effect(false);

        if (endCheckAnimation != null)
            endCheckAnimation();
    }
}
