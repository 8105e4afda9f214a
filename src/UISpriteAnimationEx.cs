/*
 * Extends the sprite animation so that, if bActiveReset is set, each enable rewinds it to the
 * first frame.
 */
using UnityEngine;

public class UISpriteAnimationEx : UISpriteAnimation
{
    public bool bActiveReset = true;

    void Start()
    {
        base.Start();
    }

    void Update()
    {
        base.Update();
    }

    void OnEnable()
    {
        if (bActiveReset)
            ResetToBeginning();
    }

    public void ResetToBeginning()
    {
        mActive = true;

        // Without a sprite only mActive is set; with an empty name list the frame and timer reset
        // but the shown name stays.
        if (mSprite != null)
        {
            frameIndex = 0;
            mDelta = 0f;

            if (mSpriteNames.Count > 0)
            {
                mSprite.spriteName = mSpriteNames[frameIndex];
                if (mSnap) mSprite.MakePixelPerfect();
            }
        }
    }
}
