/*
 * Holds several trail variants and a hit effect; Apply shows one random variant once until Reset
 * hides everything again, and IsPlaying looks for a running Animation under the active variants.
 */
using UnityEngine;

[System.Serializable]
public class MatchResultBallTrail
{
    [SerializeField] GameObject root;
    [SerializeField] GameObject[] ballTrail;
    [SerializeField] GameObject hitEffect;

	bool isActive;

	bool isRootActive;

    public void Apply()
    {
        if (ballTrail == null) return;
        // Repeated calls before Reset do nothing, so at most one variant is shown at a time.
        if (isActive) return;

        // The upper bound is exclusive, so with 3 trails rand is 0, 1 or 2.
        int rand = Random.Range(0, ballTrail.Length);
        
        if (ballTrail.Length > 0)
            UIUtil.SetActive(ballTrail[rand], true); 

        UIUtil.SetActive(hitEffect, true);


		isActive = true;
    }

    public void Reset()
    {
		if(ballTrail == null) return;

        {
			isActive = false;

			UIUtil.SetActive (hitEffect, false);

			for(int cl = 0; cl < ballTrail.Length; cl++)
			{
				UIUtil.SetActive (ballTrail[cl], false);
			}
        }
    }
	public void SetActive(bool bActive)
	{
		// The cached flag starts false, so a first call with false does not touch root.
		if(isRootActive == bActive) return;

		isRootActive = bActive;

		UIUtil.SetActive(root, bActive);
	}

    public bool IsPlaying()
    {
		int i = 0;
		Animation anim = null;
		while(i < ballTrail.Length)
		{
			if(!ballTrail[i].activeSelf) 
			{
				++i;
				continue;
			}
			
			anim = ballTrail [i].GetComponentInChildren<Animation>();
			if (anim != null && anim.isPlaying)
				return true;

            i++;
		}

		return false;
    }
}
