/*
 * The developer kit's performance-monitoring service: triggers a crash report and tags the
 * reports with key/value pairs, through the Java APM service fetched on first use.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGApmService : Singeton<LGApmService>
    {
        private AndroidJavaObject apmService;

        private AndroidJavaObject ApmService
        {
            get
            {
                if (apmService == null)
                {
                    apmService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getApmService");
                }

                return apmService;
            }
        }

        public void TriggerCrash()
        {
            ApmService.Call("triggerCrash");
        }

        public void AddApmTags(string key, string value)
        {
            ApmService.Call("addTags", key, value);
        }
    }
}
