/*
 * Opens in-app feedback. Opening errors, opening success and closing are reported through static
 * handlers that all instances share.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class AbsFeedbackService
    {
        public static Action<int, string> Feedback_Open_OnError;
        public static Action Feedback_Open_Success;
        public static Action<bool> Feedback_Close;
        
        public abstract void OpenUserFeedback();
    }
}
