/*
 * Runs an auto-scrolling banner carousel. Initialize loads the banner rows for a banner type and
 * the current language, and takes one banner sprite and one page-indicator icon from the pools for
 * each row. Update waits one second, then counts time on the centered banner. When that banner's
 * aliveTime is reached, it centers the next banner, wrapping to the first. OnCenter records which
 * banner the centering component reached and highlights its icon. OnCenterMoveEventFinish restarts
 * the timer once the move ends. A banner click passes that banner's data row to the callback given
 * to Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BannerUI : MonoBehaviour
{
    /// <summary>
    /// Rows from CommonMainBannerTBL; positions match m_bannerList and m_bannerPageIconList one to
    /// one.
    /// </summary>
    private List<CommonMainBannerData> m_bannerDataList;
    private List<UISprite> m_bannerList = new List<UISprite>(5);
    public UICenterOnChild m_Center;
    public UIGrid mGridBann;
    public UIGrid mGridIcon;
    public GameObjectPool mPoolBanner;
    public GameObjectPool mPoolIcon;
    private List<UISprite> m_bannerPageIconList = new List<UISprite>(5);
    public Action<CommonMainBannerData> m_ClickAction;
    /// <summary>
    /// Seconds spent on the current banner; -1 means a centering move is in progress and the
    /// countdown is paused.
    /// </summary>
    private float m_DeltaTime;
    /// <summary>
    /// Index of the banner currently centered, kept in step by OnCenter and by the auto-advance in
    /// Update.
    /// </summary>
    private int m_Index;
    private bool m_bannerScrollStart;
    private float m_bannerTimer;

    public void Initialize(int bannerType, Action<CommonMainBannerData> action)
    {
        // Each pass creates the banner and icon pair for data row `index`, so the three lists stay
        // parallel.
        int index = 0;
        m_bannerDataList = CommonMainBannerTBL.GetDataList(bannerType, (int)GameSetting.Language);

        if ((null != m_bannerDataList) && (null != mGridBann) && (null != mGridIcon))
        {
            while (true)
            {
                if (index >= m_bannerDataList.Count)
                    break;
                GameObject go = mPoolBanner.AddChild(mGridBann.gameObject);
                m_bannerList.Add(go.GetComponent<UISprite>());
                GameObject icon = mPoolIcon.AddChild(mGridIcon.gameObject);
                m_bannerPageIconList.Add(icon.GetComponent<UISprite>());
                AppAtlas.Utility.SetMainBanner(go.GetComponent<UISprite>(), m_bannerDataList[index].imageName, true);      // BannerIamge
                // The row index is passed as the click payload so OnBannerClick can find the data
                // row.
                go.GetComponent<UIEventComponent>().AddClickAction(OnBannerClick, index);                                   // BannerClick
                index++;
            }
        }

        // Every icon starts in the unselected color until OnCenter highlights one.
        for (int i = 0; i < m_bannerList.Count; ++i)
            m_bannerPageIconList[i].color = (Color)CustomColor.Color_09;

        if (null != mGridBann)
            mGridBann.repositionNow = true;
        if (null != mGridIcon)
            mGridIcon.repositionNow = true;

        m_bannerScrollStart = false;
        m_bannerTimer = 0;
        m_ClickAction = action;

        if (null != m_Center)
            m_Center.onCenter = OnCenter;

        if (null != m_Center)
            m_Center.onFinished = OnCenterMoveEventFinish;

    }

    void OnCenter(GameObject go)
    {
        Color colorIs = (Color)CustomColor.Color_07;
        // Walks every icon: only the one whose banner matches go gets the highlight color, and the
        // rest are dimmed.
        for (int i = 0; i < m_bannerList.Count; ++i)
        {
            if (m_bannerList[i].gameObject == go)
            {
                m_Index = i;

                if (Config.isCPBL)
                    colorIs = (Color)CustomColor.Color_07;
                else if (Config.isSYVIZO)
                    colorIs = new Color(27f / 255, 166f / 255, 254f / 255);     //  "1BA6FE"
                else
                    colorIs = new Color(255f / 255, 160f / 255, 0f);            //  "FFA000"
            }
            else
            {
                if (Config.isCPBL)
                    colorIs = new Color(255f / 255, 255f / 255, 255f / 255, 0.4f);
                else
                    colorIs = (Color)CustomColor.Color_09;
            }

            m_bannerPageIconList[i].color = colorIs;
        }
    }

    void OnCenterMoveEventFinish()
    {
        m_DeltaTime = 0f;
    }

    void OnBannerClick(object index)
    {
        // The index arrives boxed as object from the click registration in Initialize.
        m_ClickAction.Invoke(m_bannerDataList[(int)index]);
    }

    void Update()
    {
        if (m_bannerList.Count == 0)
            return;

        // First phase: a one-second delay before any auto-scroll begins.
        if (!m_bannerScrollStart)
        {
            m_bannerTimer += Time.deltaTime;
            if (1f <= m_bannerTimer)
            {
                m_bannerTimer = 0f;
                m_bannerScrollStart = true;
            }
            return;
        }

        // A negative value means the carousel is waiting for OnCenterMoveEventFinish to reset it
        // to 0.
        if (m_DeltaTime < 0f)
            return;

        m_DeltaTime += Time.deltaTime;

        if ((null == m_bannerDataList) || (m_bannerDataList.Count <= m_Index))
            return;
        if (m_bannerDataList[m_Index] == null)
            return;
        if (m_bannerDataList[m_Index].aliveTime <= m_DeltaTime)
        {
            // Pauses counting so time is not spent while the carousel is still moving.
            m_DeltaTime = -1;

            m_Index++;
            // Wraps around, e.g. with 3 banners index 2 becomes 3, then resets to 0.
            if (m_Index >= m_bannerList.Count)
                m_Index = 0;

            m_Center.CenterOn(m_bannerList[m_Index].transform);
        }
    }
}
