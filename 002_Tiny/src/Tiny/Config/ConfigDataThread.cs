/*
 * Tracks how many of four numbered load slots were opened and how many loads have finished, as two
 * counters a caller can compare. OpenThread records a slot and bumps ThreadCount; each ThreadNLoad
 * method bumps ThreadComplete, and subclasses can override them to do the actual loading.
 */
using UnityEngine;

namespace Tiny.Config
{
    public class ConfigDataThread
    {
        public int ThreadComplete { get; private set; } 
        public ThreadIndex Thread1 { get; private set; } = ThreadIndex.None;
        public ThreadIndex Thread2 { get; private set; } = ThreadIndex.None;
        public ThreadIndex Thread3 { get; private set; } = ThreadIndex.None;
        public ThreadIndex Thread4 { get; private set; } = ThreadIndex.None;
        public int ThreadCount { get; private set; }

        /// <summary>
        /// Any value other than the four named indices, such as None, changes nothing. Opening the
        /// same index twice counts it twice.
        /// </summary>
        public void OpenThread(ThreadIndex thindex)
        {
            if (thindex == ThreadIndex.First)
            {
                Thread1 = thindex;
                ThreadCount++;
            }
            else if (thindex == ThreadIndex.Second)
            {
                Thread2 = thindex;
                ThreadCount++;
            }
            else if (thindex == ThreadIndex.Third)
            {
                Thread3 = thindex;
                ThreadCount++;
            }
            else if (thindex == ThreadIndex.Fourth)
            {
                Thread4 = thindex;
                ThreadCount++;
            }
        }

        public virtual void Thead1Load()
        {
            ThreadComplete+=1;
            Debug.Log("ConfigDataThread.Thead1Load "+ThreadComplete);
        }

        public virtual void Thead2Load()
        {
            ThreadComplete += 1;
            Debug.Log("ConfigDataThread.Thead2Load " + ThreadComplete);
        }

        public virtual void Thead3Load()
        {
            ThreadComplete++;
        }

        public virtual void Thead4Load()
        {
            ThreadComplete++;
        }

        /// <summary>
        /// Resets only the counters; the Thread1 to Thread4 slot values keep whatever OpenThread
        /// stored.
        /// </summary>
        public void Clear()
        {
            ThreadCount = 0;
            ThreadComplete = 0;
        }
    }
}
