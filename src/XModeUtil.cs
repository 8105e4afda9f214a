/*
 * Holds a fixed table of five screen sizes, each paired with a smaller inner rect and a vertical
 * offset. GetXModeInfo picks the entry matching the current screen in either orientation, or null
 * when the flag is off or nothing matches. The returned entry scales a height and shifts four side
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public static class XModeUtil
{
    public class XModeInfo
    {
        public Rect orgRect;
        public Rect newRect;
        public Vector2 offset;
        public float heightInvRate;

        public XModeInfo(Rect orgRect, Rect newRect, Vector2 offset)
        {
            this.orgRect = orgRect;
            this.newRect = newRect;
            this.offset = offset;

            // Scale from inner to full height; for the first entry 1125 / 1062 ≈ 1.0593.
            heightInvRate = this.orgRect.height / this.newRect.height;
        }

        public bool IsEqualScreenSize(int width, int height)
        {
            // Comparing the smaller and larger sides lets 1125x2436 match 2436x1125, and the match
            // must be exact.
            if (Mathf.Min(width, height) == Mathf.Min(this.orgRect.width, this.orgRect.height)
                && Mathf.Max(width, height) == Mathf.Max(this.orgRect.width, this.orgRect.height))
            {
                return true;
            }

            return false;
        }

        public int GetAdjustedHeight(int manualHeight)
        {
            // With the first entry, 720 × 1.0593 ≈ 762.7 rounds to 763.
            int nameplateHeight = Mathf.RoundToInt(heightInvRate * manualHeight);

            return nameplateHeight;
        }

        /// <summary>
        /// Needs at least four elements, which are changed in place: indices 0 and 2 move by
        /// offset.x, 1 and 3 by offset.y.
        /// </summary>
        public void GetAdjustedOffset(ref Vector3[] sides)
        {
            sides[0].x += offset.x;
            sides[1].y += offset.y;
            sides[2].x += offset.x;
            sides[3].y += offset.y;
        }
    }

    static List<XModeInfo> infos;

    static XModeUtil()
    {
        infos = new List<XModeInfo>(5);

        infos.Add(new XModeInfo(new Rect(0,   0, 2436, 1125), new Rect( 62, 132, 2172, 1062), new Vector2(0, 14)));
        infos.Add(new XModeInfo(new Rect(0,   0, 1792,  828), new Rect( 62, 132, 1598,  781), new Vector2(0, 14)));
        infos.Add(new XModeInfo(new Rect(0,   0, 2688, 1242), new Rect( 62, 132, 2396, 1172), new Vector2(0, 14)));
        infos.Add(new XModeInfo(new Rect(0,   0, 2388, 1668), new Rect( 62, 132, 2334, 1628), new Vector2(0,  8)));
        infos.Add(new XModeInfo(new Rect(0,   0, 2732, 2048), new Rect( 62, 132, 2684, 2008), new Vector2(0,  8)));
    }

    public static XModeUtil.XModeInfo GetXModeInfo(bool isXMode)
    {
        if (!isXMode)
            return null;

        XModeUtil.XModeInfo useInfo = null;
        // The first match wins; if none match, useInfo stays null.
        foreach (XModeUtil.XModeInfo info in infos)
        {
            if (info.IsEqualScreenSize(Screen.width, Screen.height))
            {
                useInfo = info;
                break;
            }
        }

        return useInfo;
    }
}
