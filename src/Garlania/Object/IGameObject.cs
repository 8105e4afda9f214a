/*
 * Contracts for objects that wrap a Unity GameObject, and for objects that also play Animation
 * components by clip name. The gameObject and transform properties have the same names and types
 * as Component's, so a MonoBehaviour meets those two members through what it inherits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garlania.Object
{
    public interface IGameObject
    {
        GameObject gameObject { get; }
        Transform transform { get; }

        void SetActive(bool active);
    }

    public interface IAnimationObject : IGameObject
    {
        /// <summary>
        /// A clip name may belong to any Animation in this list; GetAnimationWithClip returns the
        /// Animation that holds the clip and passes the clip back through out.
        /// </summary>
        List<Animation> lstAnim { get; }
        bool isPlaying { get; }

        void Play();
        void Play(string name);
        void Play(string name, bool isLooping);
        void Stop();
        void Stop(string name);
        bool IsPlay(string clipName);
        AnimationClip GetClip(string name);
        Animation GetAnimationWithClip(string name, out AnimationClip clip);
    }
}
