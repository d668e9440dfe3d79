/*
 * Holds the runtime shapes of the development tree: stages with unlock configs, nodes with server
 * data, links and grid positions, and a fixed grid of UI positions. DevelopDataManager fills
 * these, and node state properties read the server's Data.state.
 */
using ProtoVO;
using System.Collections.Generic;
using Tiny.Config;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class DevelopStage
    {
        public DevelopStageConfig StageConfig;
        public int StartRowIndex;
        public int EndRowIndex;
        public bool Actived;

        public List<DevelopUnlockConfig> UnlockConfigs = new List<DevelopUnlockConfig>();
        public List<ItemConfig> UnlockItemConfigs = new List<ItemConfig>();
    }

    public class DevelopNode
    {
        public DevelopData Data;
        public DevelopStage Stage;
        public DevelopPointConfig PointConfig;
        public int x;
        public int y;
        public Vector2 Position;
        public Transform NodeObject;
        public float xHeigthPercent;

        public List<DevelopUnlockConfig> UnlockConfigs = new List<DevelopUnlockConfig>();
        public List<TaskListConfig> UnlockTaskConfigs = new List<TaskListConfig>();
        public List<ItemConfig> UnlockItemConfigs = new List<ItemConfig>();

        public List<DevelopNode> Parents = new List<DevelopNode>();
        public List<DevelopNode> Childs = new List<DevelopNode>();

        /// <summary>
        /// State codes in Data are 1 UnActive, 2 Activing, 3 CanActive and 4 Actived. Data must be
        /// set before any of these is read.
        /// </summary>
        public bool Actived
        {
            get { return Data.state == 4; }
        }

        public bool Activing
        {
            get { return Data.state == 2; }
        }

        public bool UnActive
        {
            get { return Data.state == 1; }
        }

        public bool CanActive
        {
            get { return Data.state == 3; }
        }

        public void SetActived()
        {
            // Changes only this local copy; server data later replaces Data through
            // RespDevelopList.
            Data.state = 4;
        }
    }

    public class DevelopPosition
    {
        /// <summary>
        /// Indexed [row, column], with 99 rows and 5 columns.
        /// </summary>
        public Vector2[,] Positions;

        private int m_rowCount = 99;
        private int m_columCount = 5;
        private Vector2 m_leftOrg = new Vector2(-246, -60);
        private Vector2 m_topOrg = new Vector2(0, 30);

        /// <summary>
        /// These are read only in the constructor, so changing them later doesn't move existing
        /// Positions.
        /// </summary>
        public float RowOffset = 180;
        public float ColumOffset = 123;

        public DevelopPosition()
        {
            Positions = new Vector2[m_rowCount, m_columCount];
            for (int i = 0; i < m_rowCount; i++)
            {
                // Rows go down by RowOffset and columns go right by ColumOffset from (-246, -60).
                // E.g. [1,2] is (0, -240).
                float y = m_leftOrg.y - RowOffset * i;
                for (int j = 0; j < m_columCount; j++)
                {
                    float x = m_leftOrg.x + ColumOffset * j;
                    Positions[i, j] = new Vector2(x, y);
                }
            }
        }
    }
}
