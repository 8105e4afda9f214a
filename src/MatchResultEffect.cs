/*
 * Holds one result effect: a root object, a set of alternative child objects and an optional
 * Animation. Apply shows the root and turns on only the child at the given index, but hides the
 * root and logs an error when the list is empty or the index is at or beyond its length. IsPlaying
 * reports the Animation's state.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class MatchResultEffect
{
    [SerializeField] GameObject root;
    [SerializeField] GameObject[] gameObjects;
    [SerializeField] Animation animation;

    private bool isActive = false;

    public void Init()
    {
        
    }

    public void Clear()
    {
    }

    public void Apply(int index=0)
    {
        if (root == null)
        {
            UIUtil.SetActive(root, false);
            return;
        }

        if (gameObjects.Length == 0)
        {
            Debug.LogError("게임오브젝트 설정이 되어있지 않습니다.");
            UIUtil.SetActive(root, false);
            return;
        }

        if (gameObjects.Length <= index)
        {
            Debug.LogErrorFormat("{0}의 index가 gameObects 범위를 벗어났습니다.", root.name);
            UIUtil.SetActive(root, false);
            return;
        }

        UIUtil.SetActive(root, true);

        for (int i = 0; i < gameObjects.Length; ++i)
        {
            UIUtil.SetActive(gameObjects[i], (index == i));
        }
    }
	
	public void SetActive(bool bActive)
    {
        // The cached isActive skips repeated toggles of root to the same value.
        if (isActive == bActive)
            return;

        isActive = bActive;

        UIUtil.SetActive(root, bActive);
    }

    public bool IsPlaying()
    {
        if (animation != null)
            return animation.isPlaying;

        return false;
    }
}
