/*
 * Holds one shared static, argument-less Signal that any code can dispatch or listen to.
 */
using cocosocket4unity;
using strange.extensions.signal.impl;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 主场景Signal
    /// </summary>
    public class MainCitySignal
    {
        public static Signal ClickHouseSignal = new Signal();
    }
}
