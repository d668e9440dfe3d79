/*
 * Holds the shared movement settings for city characters and turns a path of points into a length
 * and a travel time. Awake finds the child transforms named "Tenant" and "House" and copies the
 * walk and run speeds and the animation playback speeds from the CityAIConfig entry with key 1000.
 * Start initialises the path finder's graph data. Tenant2D reads these values through the
 * singleton whenever it needs them, so a change to a field takes effect on that tenant's next move
 * or animation change.
 */
using MonoEngine;
using QPathFinder;
using System.Collections.Generic;
using Tiny.AI;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Battle
{
    public class AIManager : MonoEngine.MonoSingleton<AIManager>
    {
        /// <summary>
        /// 角色行走速度
        /// </summary>
        public float walkSpeed;
        /// <summary>
        /// 角色跑步速度
        /// </summary>
        public float runSpeed;

     

        public float idleAmationSpeed;
        public float walkAmationSpeed;
        public float runAnimationSpeed;


        public float checkRadius = 10f;


        public Transform tenantRoot;
        public Transform buildRoot;

        /// <summary>
        /// Tenant2D reads its node graph through this field. This class never assigns it; Start
        /// uses the static PathFinder.instance instead.
        /// </summary>
        public PathFinder pathFinder;
        protected override void Awake()
        {
            base.Awake();
            tenantRoot = transform.Find("Tenant");
            buildRoot = transform.Find("House");


            //从config读取数据
            var cityAIConfig = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);

            walkSpeed = cityAIConfig.WalkSpeed;
            walkAmationSpeed = cityAIConfig.WalkAnimationSpeed;
            runSpeed = cityAIConfig.RunSpeed;
            runAnimationSpeed = cityAIConfig.RunAnimationSpeed;
            idleAmationSpeed = cityAIConfig.IdleAnimationSpeed;
        }

        // Start is called before the first frame update
        void Start()
        {


            // Initialises the node graph that Tenant2D later uses for node lookups and path
            // searches.
            PathFinder.instance.graphData.Init();



        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// 计算距离
        /// </summary>
        /// <param name="points"></param>
        public float CountDistance(List<Vector3> points)
        {
            // Adds up the straight-line lengths of consecutive segments. The guard below skips the
            // last index because it has no successor, so an empty or one-point list gives 0.
            // Example: (0,0), (3,4), (3,10) gives 5 + 6 = 11.
            float dis = 0f;
            for (int i = 0; i < points.Count; i++)
            {

                if (i < points.Count - 1)
                {
                    dis += Vector3.Distance(points[i], points[i + 1]);
                }
            }
            return dis;
        }

        /// <summary>
        /// 计算走路的耗时
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public float CountWalkotalTime(List<Vector3> points)
        {
            var dis = CountDistance(points);
            // Gives the time in seconds at the configured walk speed. Example: 11 units at
            // walkSpeed 2 gives 5.5. A walkSpeed of 0 yields Infinity, or NaN for a zero-length
            // path.
            return dis / walkSpeed;
        }

        /// <summary>
        /// 计算跑步耗时
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public float CountRuntotalTime(List<Vector3> points, float speed)
        {
            // Works like the walk time but with a caller-supplied speed, so RunTo can pass its
            // buffed run speed.
            return CountDistance(points) / speed;

        }



    }
}
