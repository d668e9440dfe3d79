/*
 * Holds three pairs of one-key login credentials, set through fluent setters that each return the
 * same instance so calls can be chained.
 */
namespace FenvaDex.Union
{
    public class LGOneKeyLoginConfig
    {
        public string mCMAppId;
        public string mCMAppKey;
        public string mCTAppKey;
        public string mCTAppSecret;
        public string mCUAppKey;
        public string mCUAppSecret;
        
        /// <summary>
        /// The parameters share the field names, hence the this. prefix. For example, new
        /// LGOneKeyLoginConfig().setCMSetting(id, key).setCUSetting(k, s) leaves both CT fields
        /// null.
        /// </summary>
        public LGOneKeyLoginConfig setCMSetting(string mCMAppId, string mCMAppKey)
        {
            this.mCMAppId = mCMAppId;
            this.mCMAppKey = mCMAppKey;
            return this;
        }
        
        public LGOneKeyLoginConfig setCTSetting(string mCTAppKey, string mCTAppSecret)
        {
            this.mCTAppKey = mCTAppKey;
            this.mCTAppSecret = mCTAppSecret;
            return this;
        }
        
        public LGOneKeyLoginConfig setCUSetting(string mCUAppKey, string mCUAppSecret)
        {
            this.mCUAppKey = mCUAppKey;
            this.mCUAppSecret = mCUAppSecret;
            return this;
        }
    }
}
