/*
 * Editor core initializer whose Init does nothing and never invokes initCallback.
 */
using System;

namespace FenvaDex.Union.Core.Scripts.Dummy.CoreInit
{
    public class LGEditorCoreInit : LGAbsCoreInit
    {
        /// <summary>
        /// SDK初始化
        /// </summary>
        /// <param name="initCallback">初始化回调</param>
        public override void Init(Action<LGInitSuccessInfo> initCallback)
        {
            
        }
    }
}
