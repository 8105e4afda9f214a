/*
 * Polls the attached Animation each frame after Apply and, once it has stopped playing, calls the
 * stored callback a single time with the stored index.
 */
using UnityEngine;

public class EffectCardDraft_SE_Ani : MonoBehaviour
{
    System.Action<int> finish;
    int index;

    Animation anis;


    void Awake()
    {
        anis = GetComponent<Animation>();
    }
    
    public void Apply(System.Action<int> ac, int idx)
    {
        index = idx;
        finish = ac;
    }

    void Update()
    {
        if(finish == null)
            return;

        if(anis.isPlaying)
            return;

        if(finish != null)
            finish(index);

        finish = null;
    }
}
