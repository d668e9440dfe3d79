/*
 * Holds a parameterless signal that tells open activity views to close.
 */
using strange.extensions.signal.impl;

namespace HotFix_Project
{
    public class ActivitySignal
    {
        public static Signal CloseViewSignal = new Signal();
    }
}
