/*
 * Runs work on Unity's main thread. Java callbacks arrive on Java threads and hand their work to
 * PostTask; the dispatcher's object runs what was queued before each frame's Update, in order.
 * Work posted while the queue drains waits for the next frame. The object is made before the
 * first scene loads and survives scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public class UnityDispatcher : MonoBehaviour
    {
        private static readonly Queue<Action> tasks = new Queue<Action>();
        private static UnityDispatcher instance;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UnityDispatcher");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnityDispatcher>();
            }
        }

        public static void PostTask(Action task)
        {
            lock (tasks)
            {
                tasks.Enqueue(task);
            }

            if (instance == null)
            {
                Init();
            }
        }

        private void Update()
        {
            int count;
            lock (tasks)
            {
                count = tasks.Count;
            }

            // A task that throws leaves the rest queued for the next frame.
            while (count-- > 0)
            {
                Action task;
                lock (tasks)
                {
                    task = tasks.Dequeue();
                }
                task();
            }
        }
    }
}
