/*
 * Empty view model used as GameLoadView's model type; holds no state.
 */
using Tiny.UIFrame;
using UnityEngine;
using Newtonsoft.Json;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class GameLoadModel : ViewModelBase
    {
        public GameLoadModel()
        {
        }
    }
}
