/*
 * Exposes the customer service chat functions through one shared service object, which forwards
 * every call to an Android implementation created in its constructor. Results are not returned
 * here; the abstract class declares static success and fail actions for opening and for
 * unread-count queries.
 */
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Customersystem，客服系统，即玩家可以跟开发者进行IM聊天的系统
    /// </summary>
    public class LGCustomerSystemService : Singeton<LGCustomerSystemService>
    {
        /// <summary>
        /// Set once in the constructor, and every method throws NotImplementedException if it is
        /// null.
        /// </summary>
        private LGAbsCustomerSystem _lgAbsCustomerSystem;

        public LGCustomerSystemService()
        {
            _lgAbsCustomerSystem = new LGAndroidCustomerSystem();
        }

        public void OpenCustomerSystem() 
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.OpenCustomerSystem();
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        public void FindUnReadMessageCount()
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.FindUnReadMessageCount();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void StartPollingUnreadMessageCount() 
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.StartPollingUnreadMessageCount();
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        public void StopPolling()
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.StopPolling();
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The interval is forwarded unchanged with no range check here, so zero or negative values
        /// reach the implementation as given.
        /// </summary>
        public void SetPollingUnreadMessageIntervalSecond(long intervalSecond)
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.SetPollingUnreadMessageIntervalSecond(intervalSecond);
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Dispose forwards to the implementation but keeps the field set, so later calls still
        /// reach the disposed object.
        /// </summary>
        public void Dispose() 
        {
            if (_lgAbsCustomerSystem != null)
            {
                _lgAbsCustomerSystem.Dispose();
            }
            else 
            {
                throw new NotImplementedException();
            }
        }
    }
}
