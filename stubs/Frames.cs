// The host's frame loop: the stand-in's own, no engine API. The engine would run frames by itself;
// here the host steps them, at a fixed time step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Frames
    {
        public const float deltaTime = 0.05f;
        /// <summary>
        /// Frame time since the program began, in seconds.
        /// </summary>
        public static float time;
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>
        /// Tweens: each steps once a frame and answers false when it has ended.
        /// </summary>
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();

        public static void Step()
        {
            time += deltaTime;
            Coroutine[] running = coroutines.ToArray();
            foreach (MonoBehaviour behaviour in starts.ToArray())
            {
                starts.Remove(behaviour);
                behaviour.start();
            }
            foreach (Func<bool> tween in tweens.ToArray())
            {
                if (!tween())
                {
                    tweens.Remove(tween);
                }
            }
            foreach (Coroutine coroutine in running)
            {
                if (coroutine.ready())
                {
                    coroutine.moveNext();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        /// <summary>
        /// Runs frames until nothing is pending, or for at most maxFrames; true when idle.
        /// </summary>
        public static bool RunUntilIdle(int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames && !idle(); i++)
            {
                Step();
            }
            return idle();
        }

        static bool idle()
        {
            return starts.Count + tweens.Count + coroutines.Count == 0;
        }
    }
}
