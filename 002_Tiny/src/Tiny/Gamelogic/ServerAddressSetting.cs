using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 代码挂载到场景中
    /// </summary>
    public class ServerAddressSetting : MonoBehaviour
    {
    }
}
