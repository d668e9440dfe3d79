/*
 * Entry point for game code. Init starts the dev kit and the account service through reflection by
 * type name, then registers the init callback. Static properties hand out the three service
 * singletons.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGSDKCore
    {
        public const string SDK_VERSION = "2.0.4.1";

        public static void Init(Action<LGInitSuccessInfo> initCallback)
        {
            // Types are named by string, so this file compiles without a reference to them. Both
            // calls run before the init callback is registered.
            ReflectionHelper.InvokeStaticMethod("FenvaDex.Union.LGSDKDevKit", "Init",
                BindingFlags.Public);

            ReflectionHelper.InvokeSingletonMethod("FenvaDex.Union.LGAccountService", "Init", "Instance");

            Singeton<LGInitService>.Instance.Init(initCallback);
        }

        /// <summary>
        /// applog log service 
        /// </summary>
        public static LGAppLogService AppLogService => Singeton<LGAppLogService>.Instance;
        
        /// <summary>
        /// game report service 
        /// </summary>
        public static LGGameReportService GameReportService => Singeton<LGGameReportService>.Instance;

        /// <summary>
        /// debug service 
        /// </summary>
        public static LGDebugService DebugService => Singeton<LGDebugService>.Instance;
    }
}
