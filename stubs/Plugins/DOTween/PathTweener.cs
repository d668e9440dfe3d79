// Stand-in for DOTween's path tweens (DOPath/DOLocalPath, linear paths): moves from the position at
// start through the waypoints, by distance; OnWaypointChange gets the index of each waypoint reached.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Startup fixes the start position and the running distance to each waypoint; Apply turns
    /// eased progress into a distance, moves within the segment that holds it, and reports each
    /// newly passed waypoint in index order while the tween stays active.
    /// </summary>
    internal sealed class PathTweener : Tweener
    {
        private readonly DOGetter<Vector3> getter;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3[] waypoints;
        private Vector3[] points;
        private float[] lengths;
        private int lastWaypoint = -1;
        internal TweenCallback<int> onWaypointChange;

        // With SetSpeedBased, durationOrSpeed is units per second.
        public PathTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] waypoints, float durationOrSpeed)
        {
            this.getter = getter;
            this.setter = setter;
            this.waypoints = waypoints;
            duration = durationOrSpeed;
        }

        protected override void Startup()
        {
            points = new Vector3[waypoints.Length + 1];
            lengths = new float[points.Length];
            points[0] = getter();
            for (int i = 0; i < waypoints.Length; i++)
            {
                points[i + 1] = waypoints[i];
                lengths[i + 1] = lengths[i] + Vector3.Distance(points[i], points[i + 1]);
            }
            if (speedBased)
                duration = duration > 0 ? lengths[lengths.Length - 1] / duration : 0f;
        }

        protected override void Apply(float t)
        {
            float distance = Eased(t) * lengths[lengths.Length - 1];
            int seg = 1;
            while (seg < points.Length - 1 && lengths[seg] < distance)
                seg++;
            if (points.Length == 1)
            {
                setter(points[0]);
                return;
            }
            float segLength = lengths[seg] - lengths[seg - 1];
            float f = segLength > 0 ? (distance - lengths[seg - 1]) / segLength : 1f;
            setter(Vector3.LerpUnclamped(points[seg - 1], points[seg], f));
            int reached = lastWaypoint;
            while (reached + 1 < waypoints.Length && lengths[reached + 2] <= distance)
                reached++;
            while (lastWaypoint < reached && active)
            {
                lastWaypoint++;
                onWaypointChange?.Invoke(lastWaypoint);
            }
        }
    }
}
