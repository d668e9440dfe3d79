/*
 * Personnel level data row whose costGold reads the gold amount from Cost on first access and
 * caches it.
 */
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Config
{
    [System.Serializable]
    public class PersonnelLevelConfig : ConfigBase
    {
        public int TypeId;
        public int ID;
        public int Level;
        public int NextLevel;
        public string Cost;
        public int Output;
        public int Efficiency;

        /// <summary>
        /// -99999 means not parsed yet. An empty Cost caches -1; otherwise the second '_' part is
        /// used, so "1_500" gives 500.
        /// </summary>
        private int m_costGold = -99999;
        public int costGold
        {
            get
            {
                if (m_costGold == -99999)
                {
                    if (Cost != "")
                    {
                        var temp = Cost.Split('_');
                        m_costGold = int.Parse(temp[1]);
                    }
                    else
                    {
                        m_costGold = -1;
                    }
                }
                return m_costGold;
            }
        }
    }
}
