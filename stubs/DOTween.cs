// Stand-in for DOTween (DG.Tweening): a small working replacement with the shortcuts the game calls.
// Tweens move linearly and are advanced each frame by a hidden object that lives across scenes; a 0 s
// tween completes on the next frame; DOKill(true) completes at once and runs the callback.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal bool started, paused, killed;
        internal Vector3 start, end;
        internal System.Func<Vector3> get;
        internal System.Action<Vector3> set;
        internal TweenCallback onComplete;

        internal void Step(float dt)
        {
            if (!started) start = get();
            started = true;
            elapsed += dt;
            if (elapsed >= duration) Complete();
            else set(Vector3.Lerp(start, end, elapsed / duration));
        }

        internal void Complete()
        {
            killed = true;
            set(end);
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject updater;

        internal static Tweener Add(Transform target, float duration, Vector3 end, System.Action<Vector3> set,
            System.Func<Vector3> get)
        {
            if (updater == null)
            {
                updater = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(updater);
                updater.AddComponent<Updater>();
            }

            var t = new Tweener { target = target, duration = duration, end = end, set = set, get = get };
            tweens.Add(t);
            return t;
        }

        internal static int Each(Component target, System.Action<Tween> action)
        {
            var found = tweens.Where(t => t.target == target && !t.killed).ToList();
            found.ForEach(action);
            return found.Count;
        }

        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToList())
                {
                    if (t.target == null) t.killed = true;
                    if (!t.killed && !t.paused) t.Step(Player.FrameTime);
                }

                tweens.RemoveAll(t => t.killed);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, duration, new Vector3(endValue, 0),
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
                () => target.localPosition);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, duration, new Vector3(0, endValue),
                v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z),
                () => target.localPosition);

        /// <summary>
        /// Euler angles are lerped one by one from their current values, so 350 to 10 turns back
        /// through 340 degrees. DOTween's default rotate mode takes the short way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, duration, endValue, v => target.localEulerAngles = v, () => target.localEulerAngles);

        /// <summary>With complete, each tween running now ends at its end value and runs its callback.</summary>
        public static int DOKill(this Component target, bool complete = false) =>
            DOTween.Each(target, t =>
            {
                if (complete) t.Complete();
                else t.killed = true;
            });

        public static int DOPause(this Component target) => DOTween.Each(target, t => t.paused = true);

        public static int DOPlay(this Component target) => DOTween.Each(target, t => t.paused = false);

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
