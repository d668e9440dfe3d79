/*
 * Singleton whose only method reaches Unity's resource loading, image decoding, quality, cursor
 * and system-info APIs and the Profiler, Sampler and Recorder APIs. It either calls them or passes
 * their property values to a method that ignores them. Every call uses empty or null arguments and
 * no result is kept, so the method matters only for the calls it contains, not for any value it
 * produces.
 */
using UnityEngine;
using UnityEngine.Profiling;
using System.Collections.Generic;

namespace Assets.UWA
{
    public class TypeHolder
    {
        public static readonly TypeHolder Instance = new TypeHolder();

        /// <summary>
        /// Private constructor: Instance is the only object of this type.
        /// </summary>
        private TypeHolder() { }

        public void Hold()
        {
            Resources.Load("");
            Resources.UnloadAsset(new Object());
            Resources.UnloadUnusedAssets();
            Resources.LoadAll("");

            Texture2D t = null; Font f = null;

            Check(QualitySettings.skinWeights);
            Recorder r = Recorder.Get("");
            r.CollectFromAllThreads();
            r.FilterToCurrentThread();
            Profiler.GetAllocatedMemoryForGraphicsDriver();
            Cursor.lockState = CursorLockMode.None;
            Check(Cursor.lockState);
            Check(SystemInfo.processorFrequency);

            ImageConversion.LoadImage(t, null);

            Sampler.GetNames(new List<string>());
            Sampler s = Sampler.Get("");
            Check(s.isValid);
            Check(s.name);

            Recorder r2 = Recorder.Get("");
            r2.enabled = true;

            Check(r2.isValid);
            Check(r2.enabled);
            Check(r2.sampleBlockCount);
            Check(r2.elapsedNanoseconds);

            Profiler.GetRuntimeMemorySize(null);
            Profiler.GetTotalAllocatedMemory();
            Profiler.GetTotalReservedMemory();
            Profiler.GetTotalUnusedReservedMemory();
            Profiler.GetMonoUsedSize();
            Profiler.GetMonoHeapSize();
            Profiler.enableBinaryLog = true;
            Profiler.enabled = true;
            Profiler.logFile = "";

            Check(Profiler.usedHeapSize);
            Check(Profiler.enableBinaryLog);
            Check(Profiler.enabled);
            Check(Profiler.logFile);
            Check(Profiler.supported);

            Check(f.fontSize);
            Check(t.mipmapCount);
        }

        /// <summary>
        /// Has no body; handing it a value only makes the caller evaluate that property getter.
        /// </summary>
        private void Check(object o) { }
    }
}
