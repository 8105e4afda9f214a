/*
 * Scrolls a texture made of stacked rows one row at a time. The texture is scaled to show one of
 * m_VerticalCount rows. A two-state cycle then waits m_fWaitTIme seconds and slides to the next
 * row over m_fScrollTime seconds. ProcessToggleState advances the shared timer and state before
 * Update moves the offset, so each frame's offset uses the time just updated.
 */
using UnityEngine;

public class ScrollUVAnimator : MonoBehaviour 
{
    public int  m_MaterialIndex = 0;
    public int  m_VerticalCount = 0;

    public float m_fWaitTIme = 1.0f;
    public float m_fScrollTime = 1.0f;

    private CustomTimer m_Timer;

    private SCROLL_STATE m_ScrollState = SCROLL_STATE.eSS_WAIT;

    private Renderer m_Renderer;
    int m_CurrIndex = 0;

    void Start()
    {
        m_Timer = new CustomTimer();
        m_Timer.Active = true;

        m_Renderer = GetComponent<Renderer>();
        {
            var texScale = new Vector2(1f, 1f / m_VerticalCount);
            m_Renderer.material.SetTextureScale("_MainTex", texScale);
        }
    }

    void SetScrollState(SCROLL_STATE sState)
    {
        m_Timer.Time = 0.0f;
        m_ScrollState = sState;
    }

    void ProcessToggleState()
    {
        m_Timer.Time += Time.deltaTime;

        if (SCROLL_STATE.eSS_WAIT == m_ScrollState)
        {
            if (m_Timer.Time > m_fWaitTIme)
            {
                SetScrollState(SCROLL_STATE.eSS_PLAY);
            }
        }
        else if (SCROLL_STATE.eSS_PLAY == m_ScrollState)
        {
            if (m_Timer.Time > m_fScrollTime)
            {
                SetScrollState(SCROLL_STATE.eSS_WAIT);
                m_CurrIndex++;

                // After the last row the index wraps to 0, so the strip loops.
                if (m_CurrIndex >= m_VerticalCount)
                {
                    m_CurrIndex = 0;
                }
            }
        }
    }

	void Update () 
    {
        ProcessToggleState();

        if (SCROLL_STATE.eSS_PLAY == m_ScrollState)
        {
            // Lerps from the current row's start to its end. For example, with 4 rows, index 1 and
            // half the scroll time passed, the result is 0.375, so offset y is 0.625.
            float currIndex = Mathf.Lerp((float)m_CurrIndex / (float)m_VerticalCount,
                                       (float)(m_CurrIndex + 1) / (float)m_VerticalCount, m_Timer.Time / m_fScrollTime);
            {
                var offset = new Vector2(1f, 1f - currIndex);
                m_Renderer.material.SetTextureOffset("_MainTex", offset);
            }
        }
	}
}
