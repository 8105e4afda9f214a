/*
 * Wraps a GameObject and the Animation components gathered at construction, so callers can
 * restart, stop or query them as one unit. The constructor fills lstAnim once, with the root's own
 * Animation first, and sets each component's autoplay flag; every later lookup searches that list
 * in order. Play and Stop with no name act on every collected component, while the named overloads
 * use the first component whose clips include that name. Starting playback shows the object and
 * stopping hides it, so visibility follows playback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garlania.Object
{
    public class AnimationObject : IAnimationObject, IGameObject
    {
        /// <summary>
        /// isAutoPlay is copied into playAutomatically on each collected component. With a null
        /// root no property is set, so lstAnim stays null, isPlaying reports false and the Play and
        /// Stop overloads return early.
        /// </summary>
        public AnimationObject(GameObject root, bool isAutoPlay = false)
        {
            gameObject = root;
            if (gameObject != null)
            {
                transform = gameObject.transform;

                lstAnim = new List<Animation>();

                // The root's own Animation goes in before anything
                // GameObjectUtil.FindChildInComponents adds, so name lookups check it first.
                var buf = transform.GetComponent<Animation>();
                if (buf != null)
                {
                    lstAnim.Add(buf);
                }

                GameObjectUtil.FindChildInComponents(transform, lstAnim);

                foreach (var anim in lstAnim)
                {
                    if (anim == null)
                    {
                        // A null entry ends the constructor here, so components after it keep
                        // their existing autoplay setting.
                        return;
                    }

                    anim.playAutomatically = isAutoPlay;
                }
            }
        }

        public GameObject gameObject { get; private set; }
        public Transform transform { get; private set; }

        public List<Animation> lstAnim { get; private set; }

        /// <summary>
        /// True as soon as any collected component is playing; false when none is or when nothing
        /// was collected.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                if (lstAnim == null)
                {
                    return false;
                }

                foreach (var anim in lstAnim)
                {
                    if (anim.isPlaying)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// SetActive
        /// </summary>
        public void SetActive(bool active)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Play.
        /// </summary>
        public void Play()
        {
            if (gameObject == null || transform == null)
            {
                return;
            }

            foreach (var anim in lstAnim)
            {
                if (anim == null)
                {
                    continue;
                }

                // Rewind sets time back to zero and Sample applies that first frame's pose at
                // once, so the object shows its start pose when it is made active below.
                anim.Rewind();
                anim.Sample();
                anim.Play();
            }

            SetActive(true);
        }

        public void Play(string name)
        {
            Play(name, false);
        }

        /// <summary>
        /// Play with name.
        /// </summary>
        public void Play(string name, bool isLooping)
        {
            if (gameObject == null || transform == null)
            {
                return;
            }

            AnimationClip clip;
            var anim = GetAnimationWithClip(name, out clip);
            // No collected component owns a clip with this name, so the method logs and leaves the
            // object's active state unchanged.
            if (clip == null)
            {
                Debug.LogErrorFormat("[AnimationObject] {0} animation not found", name);
                return;
            }

            // Making the found clip the component's default clip means the parameterless Play call
            // below starts that clip.
            anim.clip = clip;
            anim.Rewind();
            anim.Sample();
            anim.Play();
            SetActive(true);
        }

        /// <summary>
        /// Stop.
        /// </summary>
        public void Stop()
        {
            if (gameObject == null || transform == null)
            {
                return;
            }

            foreach (var anim in lstAnim)
            {
                if (anim == null)
                {
                    continue;
                }

                anim.Stop();
            }

            SetActive(false);
        }

        /// <summary>
        /// Stop with name.
        /// </summary>
        public void Stop(string name)
        {
            if (gameObject == null || transform == null)
            {
                return;
            }

            AnimationClip clip;
            var anim = GetAnimationWithClip(name, out clip);
            if (anim != null)
                anim.Stop();

            // The object is hidden even when no component holds the named clip.
            SetActive(false);
        }

        /// <summary>
        /// is Play.
        /// </summary>
        public bool IsPlay(string name)
        {
            AnimationClip clip;
            var anim = GetAnimationWithClip(name, out clip);
            // This checks the owning component, so it is also true while a different clip on that
            // same component is playing.
            return anim != null && anim.isPlaying;
        }

        public AnimationClip GetClip(string name)
        {
            var ret = default(AnimationClip);
            foreach (var anim in lstAnim)
            {
                ret = anim.GetClip(name);
                if (ret != null)
                {
                    return ret;
                }
            }

            return null;
        }

        public Animation GetAnimationWithClip(string name, out AnimationClip clip)
        {
            var ret = default(Animation);
            clip = null;

            // When two components share a clip name, the one earlier in lstAnim wins. If nothing
            // matches, clip ends as null.
            foreach (var anim in lstAnim)
            {
                clip = anim.GetClip(name);
                if (clip != null)
                {
                    ret = anim;
                    return ret;
                }
            }

            return null;
        }
    }
}
