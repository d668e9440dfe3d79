/*
 * Load outcome for full-screen video ads. The loaded ad is typed as object, so receivers must cast
 * it.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public interface ILGFullScreenVideoAdCallback
    {
        void OnError(int code, string message);

        void OnFullScreenVideoAdLoad(object ad);
    }
}
