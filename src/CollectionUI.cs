using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The collection screen: a row a card series of the collection table, and taking a series' reward.
/// </summary>
public class CollectionUI : UIBase
{
#pragma warning disable 0649
    [SerializeField] private GameObjectPool pool;
    [SerializeField] private UIGrid Grid;
#pragma warning restore 0649

    public System.Action<int> onReward;

    public void Refresh()
    {
        pool.Remove(Grid.gameObject);
        List<int> ids = CollectionTBL.GetCollectionIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            CollectionSeriesData data = CollectionTBL.GetDataFromCollectionID(ids[i]);
            if (data == null)
                continue;
            GameObject row = pool.AddChild(Grid.gameObject);
            row.name = string.Format("Collection_{0}", data.UniqueID);
            UIUtil.SetLabel(row.GetComponent<UILabel>(), Manage.Utility.GetString(data.Name));
        }
        Grid.Reposition();
    }

    /// <summary>
    /// Takes the reward of the series of this ID.
    /// </summary>
    public void OnReward(int collectionID)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onReward != null)
            onReward(collectionID);
    }
}
