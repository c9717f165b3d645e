/*
 * Plays one-shot Spine animations on the SkeletonGraphic components found under this object,
 * picking the graphic by the integer value of an AnimType. The graphic is enabled and placed at a
 * world position, then shifted in its parent's local space before the animation starts on the
 * requested track. When the animation ends, a callback passed to Timer.S.Post2Scale counts its
 * calls in a captured counter. On the second call it disables the graphic and runs the optional
 * action.
 */
using Ixberex;
using Spine;
using Spine.Unity;
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public class AnimationManager : TMonoSingleton<AnimationManager>
    {
        /// <summary>
        /// Filled in child order, so each AnimType value cast to int must be a valid index here, or
        /// PlayAnim throws IndexOutOfRangeException.
        /// </summary>
        private SkeletonGraphic[] skeletonArr;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            skeletonArr = GetComponentsInChildren<SkeletonGraphic>();
        }
        public void PlayAnim(AnimType type, int track, string anim,Vector3 position,Action action = null)//只播放一次
        {
            skeletonArr[(int)type].enabled = true;
            skeletonArr[(int)type].transform.position = position;
            // The world position is applied first, then nudged 20 left and 100 up in local units
            // with z forced to 0. For example, a local result of (300, 200, 5) becomes (280, 300,
            // 0).
            skeletonArr[(int)type].transform.localPosition = new Vector3(skeletonArr[(int)type].transform.localPosition.x - 20, skeletonArr[(int)type].transform.localPosition.y +100, 0);
            // Looping is off, so the End event that the handler below waits for fires once this
            // entry finishes.
            skeletonArr[(int)type].AnimationState.SetAnimation(track, anim, false);
            // Captured by the closure, so every timer callback from this call shares one counter;
            // it is reset to 0 after the action runs.
            int state = 0;
            // The End handler removes itself when it runs, so a later call does not run it again.
            Spine.AnimationState.TrackEntryDelegate onEnd = null;
            onEnd = (TrackEntry a)=>
            {
                skeletonArr[(int)type].AnimationState.End -= onEnd;
                Timer.S.Post2Scale(V =>
                {
                    state++;
                    if(state>=2)
                    {
                        skeletonArr[(int)type].enabled = false;
                        if(action != null)
                        {
                            action();
                        }
                        state = 0;
                    }
                }, 1f, 2);
                
            };
            skeletonArr[(int)type].AnimationState.End += onEnd;
        }

    }
}
