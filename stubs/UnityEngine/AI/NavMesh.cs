// Stands in for Unity's navigation (UnityEngine.AI) with no baked mesh: the walkable area is one
// flat square on the y = 0 plane around the origin and every path is a straight line.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    public static class NavMesh
    {
        private const float HalfSize = 10f;

        public static NavMeshTriangulation CalculateTriangulation()
        {
            return new NavMeshTriangulation
            {
                vertices = new[]
                {
                    new Vector3(-HalfSize, 0, -HalfSize), new Vector3(-HalfSize, 0, HalfSize),
                    new Vector3(HalfSize, 0, HalfSize), new Vector3(HalfSize, 0, -HalfSize)
                },
                indices = new[] { 0, 1, 2, 0, 2, 3 }
            };
        }
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float radius = 0.5f;

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            Vector3 start = transform.position;
            path.corners = new[] { new Vector3(start.x, 0, start.z), new Vector3(targetPosition.x, 0, targetPosition.z) };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }
}
