// Stand-in for DOTween (DG.Tweening): a small working replacement holding only the members that src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Moves a transform's world position linearly to the end value over the duration, then calls
    /// its OnComplete callback once. Without a transform it is a plain delay.
    /// </summary>
    public class Tweener
    {
        private static readonly List<Tweener> active = new List<Tweener>();
        private static GameObject runner;

        private readonly Transform target;
        private readonly Vector3 to;
        private readonly bool moveX;
        private readonly bool moveY;
        private readonly bool moveZ;
        private readonly float duration;

        private Vector3 from;
        private float elapsed;
        private bool started;
        private Action onComplete;

        internal Tweener(Transform target, Vector3 to, bool moveX, bool moveY, bool moveZ, float duration)
        {
            this.target = target;
            this.to = to;
            this.moveX = moveX;
            this.moveY = moveY;
            this.moveZ = moveZ;
            this.duration = duration;
            active.Add(this);

            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<Runner>();
            }
        }

        public Tweener OnComplete(Action callback)
        {
            onComplete = callback;
            return this;
        }

        public void Kill()
        {
            active.Remove(this);
        }

        private void Step()
        {
            elapsed += Time.deltaTime;
            float t = elapsed >= duration ? 1 : elapsed / duration;

            // A delay has no transform at all; a destroyed transform only compares equal to null.
            if (!ReferenceEquals(target, null))
            {
                if (target == null)
                {
                    active.Remove(this);
                    return;
                }

                if (!started)
                {
                    from = target.position;
                    started = true;
                }

                Vector3 step = from + (to - from) * t;
                Vector3 pos = target.position;
                target.position = new Vector3(moveX ? step.x : pos.x, moveY ? step.y : pos.y, moveZ ? step.z : pos.z);
            }

            if (t >= 1)
            {
                active.Remove(this);
                onComplete?.Invoke();
            }
        }

        private class Runner : MonoBehaviour
        {
            private void Update()
            {
                // Callbacks may create or kill tweens, so a copy is walked.
                foreach (Tweener tween in active.ToArray())
                {
                    if (active.Contains(tween))
                    {
                        tween.Step();
                    }
                }
            }

            // The runner lives in the scene, so its tweens end with the scene.
            private void OnDestroy()
            {
                active.Clear();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, to, true, true, true, duration);
        }

        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            return new Tweener(t, new Vector3(to, 0, 0), true, false, false, duration);
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            return new Tweener(t, new Vector3(0, to, 0), false, true, false, duration);
        }
    }

    public static class DOVirtual
    {
        public static Tweener DelayedCall(float delay, Action callback)
        {
            return new Tweener(null, new Vector3(), false, false, false, delay).OnComplete(callback);
        }
    }
}
