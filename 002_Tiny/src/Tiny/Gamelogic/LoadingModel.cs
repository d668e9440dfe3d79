/*
 * View model for loading that holds one shared static crossTime value, 0.1.
 */
using DG.Tweening;
using Tiny;
using Tiny.Timers;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class LoadingModel : ViewModelBase
    {
        public static float crossTime = 0.1f;
    }
}
