/*
 * On enable, if the assigned tweener's type name is exactly TweenAlpha, plays it forward and then
 * resets it to its start; any other tweener type is left alone.
 */
using UnityEngine;

public class ResetTween : MonoBehaviour
{
    public UITweener tweener = null;

    void OnEnable()
    {
        if (tweener != null)
        {
            // ToString on a Type gives the namespace-qualified name, so this only matches a
            // TweenAlpha declared outside any namespace.
            string typeStr = tweener.GetType().ToString();
            if (typeStr != null)
            {
                if (typeStr == "TweenAlpha")
                {
                    tweener = tweener as TweenAlpha;

                    tweener.PlayForward();
                    tweener.ResetToBeginning();
                }
            }
            else
                Debug.LogError("tweener is null");
        }
    }
}
