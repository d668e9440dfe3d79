/*
 * Holds one walk's target node, duration and the callback for when it ends.
 */
using MonoEngine;
using Tiny.Config;
using QPathFinder;
using Tiny.Fsm;
using UnityEngine;
using DG.Tweening;
using System;

namespace Tiny.Battle
{
    public class MoveInfo
    {
        public Node targetNode;
        public float totalTime;

        //当顾客移动结束时执行
        public Action onMoveEnd;
    }
}
