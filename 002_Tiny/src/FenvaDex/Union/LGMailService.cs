/*
 * Forwards mail fetching, acknowledgement and disposal to an Android implementation created in the
 * constructor, and throws NotImplementedException when none is set. Results come back through the
 * static actions on LGAbsMail, not as return values.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 邮件服务
    /// </summary>
    public class LGMailService : Singeton<LGMailService>
    {
        private LGAbsMail _lgAbsMail;

        public LGMailService()
        {
            _lgAbsMail = new LGAndroidMail();
        }

        /// <summary>
        /// 拉取邮件
        /// </summary>
        public void FetchMail()
        {
            if (_lgAbsMail != null)
            {
                _lgAbsMail.FetchMail();
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 确认收到邮件，游戏根据服务器下发的邮件Id，确认收取邮件
        /// </summary>
        /// <param name="mailIds">邮件Id列表</param>
        public void AckMail(int[] mailIds)
        {
            if (_lgAbsMail != null)
            {
                // The id array is passed on as given, and null or empty arrays are not checked
                // here.
                _lgAbsMail.AckMail(mailIds);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The implementation stays referenced after Dispose, so later calls still reach it.
        /// </summary>
        public void Dispose()
        {
            if (_lgAbsMail != null)
            {
                _lgAbsMail.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
