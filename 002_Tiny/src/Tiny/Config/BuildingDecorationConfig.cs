/*
 * Plain serializable data row for one decoration, tied to a building through BuildingId; it holds
 * fields only and has no logic.
 */
using System.Collections.Generic;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildingDecorationConfig : ConfigBase
    {
        public int TypeId;
        public int BuildingId;
        public int Tpye;
        public int Sequence;
        public List<int> PositionId;
        public int RequireId;
        public string RequireIcon;
        public string TenantSpeak1;
    }
}
