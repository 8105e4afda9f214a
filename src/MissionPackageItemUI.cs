/*
 * Builds one mission package entry: a title row spawned under a dummy object and one row per table
 * entry in an inner scroll list, then forwards purchase and completion events from those rows to
 * subscribers. Apply must run before Refresh, since Refresh reuses the parent scroll view stored
 * by Apply.
 */
using UnityEngine;


public class MissionPackageItemUI : UIDragScrollView
{
    /// <summary>
    /// Raised when the title row reports a purchase; left unset, the event is dropped.
    /// </summary>
    public System.Action<MissionPackageData> onPurchase;
    public System.Action<ShopDirectListData> onComplete;

    [SerializeField] GameObject goTitleDummy;
    [SerializeField] MissionPackageListItemUI prefab_Item;
    [SerializeField] Unit.ScrollViewUI uiScrollView_List;

    [SerializeField]GameObject go_BottomLine; //마지막에 보인다.

    public int UID
    {
        get { return packageData.UID; }
    }

    MissionPackageData packageData;
    UIScrollView parentSv;

    public void Start()
    {
        uiScrollView_List.MakeGameObjectPool(10, 5);
    }

    public void Apply ( MissionPackageData data, UIScrollView sv)
    {
        // Null data returns early and keeps the previous package and scroll view.
        if( data == null)
        {
            return;
        }

        packageData = data;
        parentSv = sv;

        AddPackageTitleItem(sv);
        AddPackageMissionItem(sv);
    }

    void AddPackageTitleItem(UIScrollView sv)
    {
        MissionPackageListItemUI titleItem = UIUtil.GetPrefab<MissionPackageListItemUI>(goTitleDummy, prefab_Item, false);
        if (titleItem != null)
        {
            titleItem.ApplyTitle(packageData, sv);
            titleItem.onPurchase = OnPurchase;
        }
    }

    void AddPackageMissionItem(UIScrollView sv)
    {
        // Clearing first keeps repeated Apply calls from stacking duplicate rows.
        uiScrollView_List.RemoveAll();

        int count = packageData.lstTBLData.Count;
        for (int i=0; i<count; i++)
        {
            MissionPackageListItemUI item = uiScrollView_List.AddItem<MissionPackageListItemUI>();
            if (item != null)
            {
                // Rows are named by step as two digits, so step 3 becomes "03".
                item.name = string.Format("{0}", packageData.lstTBLData[i].missionStep.ToString("00"));
                item.ApplyMission(packageData, packageData.lstTBLData[i].missionStep, sv);
                item.onComplete = OnComplete;
            }
        }

        uiScrollView_List.Reposition();
        uiScrollView_List.ResetPosition();
    }

    //임무완료등.. acviemntinfo정보가 변경
    public void Refresh(int uid, byte step)
    {
        MissionPackageData data = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(uid);

        // The title is refreshed even when data is null, so ApplyTitle receives null in that case.
        MissionPackageListItemUI titleItem = goTitleDummy.GetComponentInChildren<MissionPackageListItemUI>();
        if (titleItem != null)
        {
            titleItem.ApplyTitle(data, parentSv);
        }

        if (data == null)
            return;
        
        for (int i =0; i< uiScrollView_List.grid.childCount; i++)
        {            
            MissionPackageListItemUI item = uiScrollView_List.grid.GetChild(i).GetComponent<MissionPackageListItemUI>();
            // Step comes from grid position, not from the table: child 0 gets step 1, child 2 gets
            // step 3. The uid and step arguments are not used here.
            if (item != null)
                item.ApplyMission(data, (byte)(i + 1), parentSv);
        }
    }

    void OnPurchase(MissionPackageData data)
    {
        // Forwards only when a listener is attached.
        if (onPurchase != null)
        {
            onPurchase(data);
        }
    }

    void OnComplete(ShopDirectListData data)
    {
        if (onComplete != null)
        {
            onComplete(data);
        }
    }
}
