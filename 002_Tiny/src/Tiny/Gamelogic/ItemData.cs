/*
 * Pairs an item type id with a count and looks up its ItemConfig on first read of config, caching
 * any non-null result.
 */
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class ItemData
    {
        public int typeId;
        public int count;
        private ItemConfig m_config;
        public ItemConfig config
        {
            get
            {
                if (m_config == null)
                {
                    m_config = ConfigManager.Instance.Get<ItemConfig>(typeId);
                }
                return m_config;
            }
        }
    }
}
