/*
 * Groups the slots merged under one proxy slot with their CombineInstance entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DragonBones
{

    public struct CombineMeshInfo
    {
        public UnitySlot proxySlot;
        public List<CombineInstance> combines;
        public List<UnitySlot> slots;
    }

}
