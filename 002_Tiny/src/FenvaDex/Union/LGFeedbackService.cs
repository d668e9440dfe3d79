/*
 * Forwards the feedback screen request and disposal to an Android implementation made in the
 * constructor, and throws NotImplementedException if none is set. Results arrive through the
 * static actions on LGAbsFeedback.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 意见反馈服务
    /// </summary>
    public class LGFeedbackService : Singeton<LGFeedbackService>
    {
        private LGAbsFeedback _lgAbsFeedback;

        public LGFeedbackService()
        {
            _lgAbsFeedback = new LGAndroidFeedback();
        }

        public void OpenUserFeedback()
        {
            if (_lgAbsFeedback != null)
            {
                _lgAbsFeedback.OpenUserFeedback();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Dispose keeps the field set, so a later OpenUserFeedback still calls the disposed
        /// implementation.
        /// </summary>
        public void Dispose()
        {
            if (_lgAbsFeedback != null)
            {
                _lgAbsFeedback.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
