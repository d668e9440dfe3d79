/*
 * Manages way entities spawned from WayEntityConfig. InitData sorts WayPointConfig entries into
 * car and people lists by entity type. CreateData creates one ECS entity per config with view,
 * clip and walk components, then registers it under an increasing id. ClearData removes every
 * registered entity together with its ECS entity. ClearData does not reset m_id, so ids keep
 * growing across clear-and-create cycles.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.SimpleECS;

namespace Tiny.Gamelogic
{
    public class WayEntityDataManager : Singleton<WayEntityDataManager>
    {
        public readonly Dictionary<int, WayEntityData> WayEntitys = new Dictionary<int, WayEntityData>();
        public readonly List<WayPointConfig> PepleMovePoints = new List<WayPointConfig>();
        public readonly List<WayPointConfig> CarMovePoints = new List<WayPointConfig>();

        private int m_id;

        /// <summary>
        /// Appends without clearing, so each call adds the configured points again; types other
        /// than Car and People are skipped.
        /// </summary>
        public void InitData()
        {
            var ds = Singleton<ConfigManager>.Instance.GetDatas<WayPointConfig>();
            foreach (var item in ds)
            {
                var data = item.Value;
                if (data.EntityTypeEnum == WayMoveEntityType.Car)
                {
                    CarMovePoints.Add(data);
                }
                else if (data.EntityTypeEnum == WayMoveEntityType.People)
                {
                    PepleMovePoints.Add(data);
                }
            }
        }

        public void Dispose()
        {
            ClearData();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public WayEntityData Get(int id)
        {
            WayEntityData data;
            WayEntitys.TryGetValue(id, out data);
            return data;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id; ids taken from m_id are unique within this
        /// class.
        /// </summary>
        void Add(WayEntityData data)
        {
            this.WayEntitys.Add(data.Id, data);
        }

        /// <summary>
        /// Removes the ECS entity first when found, then the dictionary entry; an unknown id is
        /// ignored.
        /// </summary>
        void Remove(int id)
        {
            var data = this.Get(id);
            if (data != null)
            {
                data.E.Remove();
            }
            this.WayEntitys.Remove(id);
        }

        public void CreateData()
        {
            foreach (var item in Singleton<ConfigManager>.Instance.GetDatas<WayEntityConfig>())
            {
                Entity e = EcsManager.Instance.CreateEntity();
                WayEntityConfig data = item.Value;
                var newData = new WayEntityData();
                newData.Id = m_id;
                newData.E = e;
                newData.ConfigData = data;
                newData.Position = data.SpawnePointV3;
                m_id++;

                // Picks one model at random. The int Random.Range excludes its max, so 3 entries
                // give an index of 0 to 2. An empty list gives index 0, and the indexer throws.
                var configs = newData.ConfigData.ModelCRCS;
                int total = configs.Count;
                int index = UnityEngine.Random.Range(0, total);
                string assetPath = newData.ConfigData.ModelCRCS[index];
                var cModel = e.AddComponent<CWayEntityView>(newData);
                cModel.AssetId = assetPath;
                cModel.Position = newData.Position;
                cModel.Rotation = newData.Rotation;

                // Clip and walk are attached with default field values; nothing here sets an
                // animator, clips or move points.
                var clip = e.AddComponent<CWayEntityClip>(newData);
                var walk = e.AddComponent<CWayEntityWalk>(newData);

                this.Add(newData);
            }
        }

        public void ClearData()
        {
            // Values are copied first because Remove changes WayEntitys, which would break a
            // foreach over it.
            List<WayEntityData> removeDatas = new List<WayEntityData>();
            foreach (var item in this.WayEntitys)
            {
                removeDatas.Add(item.Value);
            }
            for (int i = 0; i < removeDatas.Count; ++i)
            {
                this.Remove(removeDatas[i].Id);
            }
            this.WayEntitys.Clear();
            removeDatas.Clear();
        }
    }
}
