/*
 * A timed tenant action with points and a current index.
 */
namespace Tiny.Gamelogic
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CTenantWander : CState<CTenantWander>
    {
        public List<Vector3> Points = new List<Vector3>();
        public int Index;
    }
}
