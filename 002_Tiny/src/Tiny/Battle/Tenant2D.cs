/*
 * Drives one tenant sprite on the city map. A per-instance state machine decides what the tenant
 * does, and the movement methods walk or run it along path-finder routes with DOTween, changing
 * the directional animation at each waypoint. Init places the tenant according to its server
 * demands and starts the machine in Idle or Service. MoveToService sends it to a building gate and
 * hides it there; CompleteService shows it again and walks it back to a wait point. Speeds,
 * animation rates and the node graph come from the AIManager singleton. The move methods return a
 * MoveInfo whose onMoveEnd runs when the tween completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QPathFinder;
using DG.Tweening;
using Tiny.Utility;
using MonoEngine;
using Tiny.Fsm;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Gamelogic;
using strange.extensions.signal.impl;
using Tiny.Asset;
namespace Tiny.Battle
{
    public class Tenant2D : SpriteBase
    {
        /// <summary>
        /// Within this class only Awake writes this value and only IsInService reads it.
        /// </summary>
        public TenantState state;
        /// <summary>
        /// The move methods set this before they look up the node. Only the tween's completion
        /// callback clears it.
        /// </summary>
        public bool inMove = false;
        public TenantData2D tenantData;
        /// <summary>
        /// Created in Awake with this instance's hash code as its name, and destroyed in OnDestroy.
        /// </summary>
        public IFsm<Tenant2D> fsm;
        /// <summary>
        /// Released in OnDestroy.
        /// </summary>
        private ResourceLoader resourceLoader = new ResourceLoader();
        public Animator animator2D;
        public Animation2DState animationState;
        public float aniamtionSpeed = 0.25f;
        /// <summary>
        /// These properties read the AIManager singleton on every access, so no stale copy of a
        /// speed is kept here.
        /// </summary>
        private float walkSpeed { get { return MonoEngine.MonoSingleton<AIManager>.Instance.walkSpeed; } }
        private float runSpeed { get { return MonoEngine.MonoSingleton<AIManager>.Instance.runSpeed; } }
        public float idleAmationSpeed { get { return MonoEngine.MonoSingleton<AIManager>.Instance.idleAmationSpeed; } }
        public float walkAmationSpeed { get { return MonoEngine.MonoSingleton<AIManager>.Instance.walkAmationSpeed; } }
        public float runAnimationSpeed { get { return MonoEngine.MonoSingleton<AIManager>.Instance.runAnimationSpeed; } }
        protected override void Awake()
        {
            base.Awake();

            state = TenantState.Idle;
            // GetComponentInChildren also searches this object itself, so the Animator may sit
            // here or on a child.
            animator2D = this.GetComponentInChildren<Animator>();


            // Every state instance is registered once. Init then picks Idle or Service as the
            // starting state, and the other states are reached through ChangeState calls such as
            // the one in LeaveScene.
            List<FsmState<Tenant2D>> m_States = new List<FsmState<Tenant2D>>();
            m_States.Add(new Tenant2D_Enter());
            m_States.Add(new Tenant2D_Idle());
            m_States.Add(new Tenant2D_Wander());
            m_States.Add(new Tenant2D_Service());

            m_States.Add(new Tenant2D_Leave());

            fsm = AppController.Instance.fsmManager.CreateFsm(this.GetHashCode().ToString(), this, m_States.ToArray());

        }


        protected override void Update()
        {
            base.Update();
        }


        /// <summary>
        /// Killing the tweens first stops any pending OnWaypointChange or OnComplete callback from
        /// touching this object after destruction. After that it announces the removal, frees
        /// loaded resources and destroys the state machine.
        /// </summary>
        void OnDestroy()
        {
            transform.DOKill();
            BattlesSignal.onRemoveTenant.Dispatch(this);
            resourceLoader.Dispose();
            AppController.Instance.fsmManager.DestroyFsm(fsm);
        }

        private QPathFinder.GraphData mapAIData { get { return MonoEngine.MonoSingleton<AIManager>.Instance.pathFinder.graphData; } }
        AIManager aiManager { get { return MonoEngine.MonoSingleton<AIManager>.Instance; } }
        /// <summary>
        /// Recomputed from the current position every time it is read.
        /// </summary>
        public int curInNode { get { return PathFinder.instance.FindNearestNode(transform.position); } }



        /// <summary>
        /// Needs Awake to have run first, because it starts the state machine created there. Call
        /// it once per tenant, after instantiation.
        /// </summary>
        public void Init(int eId)
        {
            //初始化客户数据
            tenantData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetTenantData(eId);

            gameObject.name = eId.ToString();

          
            // Removes the collider and rigidbody inherited from SpriteBase right away. Movement
            // here is done only by tweens.
            DestroyImmediate(pCollider2D);
            DestroyImmediate(rigid2D);
            spriteRender.transform.localPosition = Vector3.zero;


            BattlesSignal.onAddTenant.Dispatch(this);
            // The active demand is the first one whose state equals 1. startDemand is the next
            // demand BattleModel reports as due to begin.
            var activeDemand = tenantData.serverData.demands.Find(x => x.state.Equals(1));
            var startDemand = MonoEngine.MonoSingleton<BattleModel>.Instance.GetNextStartDemand(eId);
            // There are three start cases. If an extra demand is queued behind a completed active
            // one, the tenant waits near a random wait point in Idle. Any other active demand puts
            // it hidden at that building's gate in Service. With no active demand, it stands
            // exactly on a wait point in Idle.
            if (startDemand != null && startDemand.extraDemand && activeDemand != null && activeDemand.isComplete)
            {
                var cityAIConfig = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Count-1 can be picked. An empty WaitPoint list makes the indexer throw.
                var p = cityAIConfig.WaitPoint[UnityEngine.Random.Range(0, cityAIConfig.WaitPoint.Count)];

                // A random offset of 0 to 0.25 on each axis spreads out tenants that share a node,
                // and z is forced to 0.
                this.transform.position = new Vector3(GetNode(p).Position.x + UnityEngine.Random.Range(0f, 0.25f),
                   GetNode(p).Position.y + UnityEngine.Random.Range(0f, 0.25f), 0f);

                fsm.Start<Tenant2D_Idle>();
            }
            else if (activeDemand != null)
            {
                Debug.LogWarning("eId=" + eId + " demandId=" + activeDemand.demandId + " state=" + activeDemand.state);

                //服务状态
                var buildingConfig = Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(activeDemand.buildingId);
                var startNode = this.GetNode(buildingConfig.GatePoint);
                this.transform.position = new Vector3(startNode.Position.x + UnityEngine.Random.Range(0f, 0.25f),
                    startNode.Position.y + UnityEngine.Random.Range(0f, 0.25f), 0f);
                // Hidden while in service, matching what MoveToService does when the tenant
                // arrives at the gate.
                HideSprite();
                fsm.Start<Tenant2D_Service>();
            }
            else
            {
                var cityAIConfig = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);
                int key = cityAIConfig.WaitPoint[UnityEngine.Random.Range(0, cityAIConfig.WaitPoint.Count)];
                // Unlike the other two branches, this one adds no random offset and keeps the
                // node's own z.
                transform.position = GetNode(key).Position;
                fsm.Start<Tenant2D_Idle>();
            }


        }



        //随机寻找一个路点行走
        public MoveInfo RandomWalkTo()
        {
            // Picks any node key in the whole graph, with no distance limit.
            var randomNode = GetRandomNode();
            return WalkTo(randomNode);
        }

        /// <summary>
        /// Keeps the given node keys that lie strictly closer than radius, then drops the node
        /// nearest the tenant so it is not picked as a destination. Example: with radius 3 and
        /// nodes at distances 1, 2.5 and 4, the first two qualify. If the node at distance 1 is the
        /// nearest, only the 2.5 one is returned.
        /// </summary>
        public List<Node> GetRandomNodesInRadius(float radius, List<int> ponits)
        {
            var result = new List<Node>();
            for (int i = 0; i < ponits.Count; i++)
            {
                var node = mapAIData.GetNodeWithKey(ponits[i]);
                if (Vector3.Distance(transform.position, node.Position) < radius)
                {
                    result.Add(node);
                }
            }

            // Looked up the same way as curInNode, so it is compared by the same nearest-node
            // rule.
            var inNode = mapAIData.GetNodeWithKey(PathFinder.instance.FindNearestNode(transform.position));

            if (result.Contains(inNode))
            {
                result.Remove(inNode);
            }

            return result;
        }

        //在半径内随机找点行走
        public MoveInfo RandomWalkTo(float radius, List<int> ponits)
        {
            var nodes = GetRandomNodesInRadius(radius, ponits);
            // Null means no candidate node was in range. Callers must check for it before using
            // the result.
            if (nodes.Count == 0)
            {
                return null;
            }
            // Uses the one-argument WalkTo, so the tenant moves at the configured walk speed.
            return WalkTo(nodes[UnityEngine.Random.Range(0, nodes.Count)].autoGeneratedID);
        }

        /// <summary>
        /// Sets the animator speed for the state's group, then plays the Animator state named
        /// exactly like the enum member, so the Animator's state names must match Animation2DState.
        /// A state outside the three groups keeps the previous speed.
        /// </summary>
        public void SetAnimation(Animation2DState aState)
        {
            animationState = aState;
            switch (animationState)
            {
                case Animation2DState.Down_Idle:
                case Animation2DState.Left_Idle:

                case Animation2DState.Right_Idle:
                case Animation2DState.Up_Idle:
                    animator2D.speed = idleAmationSpeed;
                    break;
                case Animation2DState.Down_Walk:
                case Animation2DState.Left_Walk:

                case Animation2DState.Right_Walk:
                case Animation2DState.Up_Walk:
                    animator2D.speed = walkAmationSpeed;
                    break;
                case Animation2DState.Down_Run:
                case Animation2DState.Left_Run:

                case Animation2DState.Right_Run:
                case Animation2DState.Up_Run:
                    animator2D.speed = runAnimationSpeed;
                    break;
                default:
                    break;
            }
            animator2D.Play(animationState.ToString());
        }

        /// <summary>
        /// Switches a walk or run state to the idle state facing the same way. An idle or unlisted
        /// state matches no case, so nothing is replayed.
        /// </summary>
        public void SetAnimationIdle()
        {
            switch (animationState)
            {
                case Animation2DState.Down_Run:
                case Animation2DState.Down_Walk:
                    SetAnimation(Animation2DState.Down_Idle);
                    break;
                case Animation2DState.Up_Run:
                case Animation2DState.Up_Walk:
                    SetAnimation(Animation2DState.Up_Idle);
                    break;
                case Animation2DState.Left_Run:
                case Animation2DState.Left_Walk:
                    SetAnimation(Animation2DState.Left_Idle);
                    break;
                case Animation2DState.Right_Run:
                case Animation2DState.Right_Walk:
                    SetAnimation(Animation2DState.Right_Idle);
                    break;


            }
        }

        /// <summary>
        /// The path search runs with Execution.Synchronous, so the callback has already started the
        /// tween when this returns. A caller can still assign onMoveEnd on the result afterwards,
        /// because it is read only when the tween completes.
        /// </summary>
        public MoveInfo WalkTo(int node, float speed)
        {
            inMove = true;
            var destNode = mapAIData.GetNodeWithKey(node);
            if (destNode == null)
            {
                Debug.LogError("找不到寻路点=" + node);
                return null;
            }
            var move = new MoveInfo();
            move.targetNode = destNode;



            PathFinder.instance.FindShortestPathOfPoints(transform.position, destNode.Position, mapAIData.lineType, Execution.Synchronous, SearchMode.Simple, points =>
            {
                //终止之前的行走
                transform.DOKill();
                // With a null or empty path no tween starts, so the tenant stays put and onMoveEnd
                // never runs.
                if (points != null && points.Count > 0)
                {
                    float time = aiManager.CountWalkotalTime(points);
                    move.totalTime = time;
                    // SetSpeedBased turns the second argument into units per second instead of a
                    // duration. The linear ease keeps the pace constant over the whole path.
                    transform.DOPath(points.ToArray(), speed, PathType.Linear).SetEase(Ease.Linear).SetSpeedBased(true).OnWaypointChange(indx =>
                     {
                         // The last waypoint has no next point, so the facing does not change
                         // there.
                         if (indx < points.Count - 1)
                         {
                             PathFinder.instance.FindNearestNode(points[indx]);
                             int nextNode = PathFinder.instance.FindNearestNode(points[indx + 1]);
                             //检查下一步node的 xy
                             Node nextNo = mapAIData.GetNodeWithKey(nextNode);

                             // The offset to the next node chooses the facing. Example: xt = -1
                             // and yt = 0.5 plays Left_Walk, while xt = 1 and yt = 0.5 plays
                             // Up_Walk. If either difference is exactly 0, no branch matches and
                             // the current animation keeps playing.
                             float xt = nextNo.Position.x - transform.position.x;
                             float yt = nextNo.Position.y - transform.position.y;
                             if (xt < 0 && yt > 0)
                             {
                                 //往左上走,跑步动画   走路的动画方向反的
                                 SetAnimation(Animation2DState.Left_Walk);
                             }

                             if (xt > 0 && yt < 0)
                             {
                                 //往右下走
                                 SetAnimation(Animation2DState.Right_Walk);
                             }

                             if (xt > 0 && yt > 0)
                             {
                                 //往右上走
                                 SetAnimation(Animation2DState.Up_Walk);
                             }

                             if (xt < 0 && yt < 0)
                             {
                                 //往左下走
                                 SetAnimation(Animation2DState.Down_Walk);
                             }
                         }
                     }).OnComplete(() =>
                     {
                         inMove = false;
                         SetAnimationIdle();
                         move.onMoveEnd?.Invoke();
                     });
                }
            });
            return move;
        }

        /// <summary>
        /// Same flow as the two-argument WalkTo, but the tween runs at the configured walk speed.
        /// </summary>
        public MoveInfo WalkTo(int node)
        {
            inMove = true;
            var destNode = mapAIData.GetNodeWithKey(node);
            if (destNode == null)
            {
                Debug.LogError("找不到寻路点=" + node);
                return null;
            }
            var move = new MoveInfo();
            move.targetNode = destNode;



            PathFinder.instance.FindShortestPathOfPoints(transform.position, destNode.Position, mapAIData.lineType, Execution.Synchronous, SearchMode.Simple, points =>
            {
                //终止之前的行走
                transform.DOKill();
                if (points != null && points.Count > 0)
                {
                    float time = aiManager.CountWalkotalTime(points);
                    move.totalTime = time;
                    transform.DOPath(points.ToArray(), walkSpeed, PathType.Linear).SetEase(Ease.Linear).SetSpeedBased(true).OnWaypointChange(indx =>
                    {
                        if (indx < points.Count - 1)
                        {
                            PathFinder.instance.FindNearestNode(points[indx]);
                            int nextNode = PathFinder.instance.FindNearestNode(points[indx + 1]);
                            //检查下一步node的 xy
                            Node nextNo = mapAIData.GetNodeWithKey(nextNode);

                            float xt = nextNo.Position.x - transform.position.x;
                            float yt = nextNo.Position.y - transform.position.y;
                            if (xt < 0 && yt > 0)
                            {
                                //往左上走,跑步动画   走路的动画方向反的
                                SetAnimation(Animation2DState.Left_Walk);
                            }

                            if (xt > 0 && yt < 0)
                            {
                                //往右下走
                                SetAnimation(Animation2DState.Right_Walk);
                            }

                            if (xt > 0 && yt > 0)
                            {
                                //往右上走
                                SetAnimation(Animation2DState.Up_Walk);
                            }

                            if (xt < 0 && yt < 0)
                            {
                                //往左下走
                                SetAnimation(Animation2DState.Down_Walk);
                            }
                        }
                    }).OnComplete(() =>
                    {
                        inMove = false;
                        SetAnimationIdle();
                        move.onMoveEnd?.Invoke();
                    });
                }
            });
            return move;
        }
        /// <summary>
        /// Uses the FromTotal node lookups and searches between node keys. The search starts at the
        /// node nearest the tenant, not at its exact position. The tween, facing and completion
        /// logic match WalkTo.
        /// </summary>
        public MoveInfo WalkToFromTotal(int node)
        {
            inMove = true;

            var destNode = mapAIData.GetNodeWithKeyFromTotal(node);
            if (destNode == null)
            {
                Debug.LogError("找不到寻路点=" + node);
                return null;
            }
            var move = new MoveInfo();
            move.targetNode = destNode;
            var key = PathFinder.instance.FindNearestNodeFromTotal(transform.position);
            // This overload takes start and end keys and passes no SearchMode, unlike the
            // position-based searches in the other move methods.
            PathFinder.instance.FindShortestPathOfPoints(key, node, mapAIData.lineType, Execution.Synchronous, points =>
            {
                //终止之前的行走
                transform.DOKill();
                if (points != null && points.Count > 0)
                {
                    float time = aiManager.CountWalkotalTime(points);
                    move.totalTime = time;
                    transform.DOPath(points.ToArray(), walkSpeed, PathType.Linear).SetEase(Ease.Linear).SetSpeedBased(true).OnWaypointChange(indx =>
                    {
                        if (indx < points.Count - 1)
                        {
                            PathFinder.instance.FindNearestNodeFromTotal(points[indx]);
                            int nextNode = PathFinder.instance.FindNearestNodeFromTotal(points[indx + 1]);
                            //检查下一步node的 xy
                            Node nextNo = mapAIData.GetNodeWithKeyFromTotal(nextNode);

                            float xt = nextNo.Position.x - transform.position.x;
                            float yt = nextNo.Position.y - transform.position.y;
                            if (xt < 0 && yt > 0)
                            {
                                //往左上走,跑步动画   走路的动画方向反的
                                SetAnimation(Animation2DState.Left_Walk);
                            }

                            if (xt > 0 && yt < 0)
                            {
                                //往右下走
                                SetAnimation(Animation2DState.Right_Walk);
                            }

                            if (xt > 0 && yt > 0)
                            {
                                //往右上走
                                SetAnimation(Animation2DState.Up_Walk);
                            }

                            if (xt < 0 && yt < 0)
                            {
                                //往左下走
                                SetAnimation(Animation2DState.Down_Walk);
                            }
                        }
                    }).OnComplete(() =>
                    {
                        inMove = false;
                        SetAnimationIdle();
                        move.onMoveEnd?.Invoke();
                    });
                }
            });
            return move;
        }

        public MoveInfo RunTo(int node, float speed)
        {
            inMove = true;
            var destNode = mapAIData.GetNodeWithKey(node);
            if (destNode == null)
            {
                Debug.LogError("找不到寻路点=" + node);
                return null;
            }
            // Fetches the apartment move-speed buff for the building this tenant belongs to.
            var buff = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.APARTMENT, BuffEffectType.MOVE_SPEED_ADDITION, tenantData.serverData.belongsBuilding);
            // buff.y scales the speed as a ratio and buff.x adds a flat amount. Example: speed 4
            // with buff (1, 0.5) gives 4 × 1.5 + 1 = 7.
            speed = speed * (1f + buff.y) + buff.x;

            var move = new MoveInfo();
            move.targetNode = destNode;
            PathFinder.instance.FindShortestPathOfPoints(transform.position, destNode.Position, mapAIData.lineType, Execution.Synchronous, SearchMode.Simple,
                points =>
                {
                    //终止之前的行走
                    transform.DOKill();
                    if (points != null && points.Count > 0)
                    {
                        // The time is based on the buffed speed, so totalTime matches the tween's
                        // actual pace.
                        float time = aiManager.CountRuntotalTime(points, speed);
                        move.totalTime = time;

                        transform.DOPath(points.ToArray(), speed, PathType.Linear).SetEase(Ease.Linear).SetSpeedBased(true).OnWaypointChange(indx =>
                        {
                            if (indx < points.Count - 1)
                            {
                                PathFinder.instance.FindNearestNode(points[indx]);
                                int nextNode = PathFinder.instance.FindNearestNode(points[indx + 1]);
                                //检查下一步node的 xy
                                Node nextNo = mapAIData.GetNodeWithKey(nextNode);

                                float xt = nextNo.Position.x - transform.position.x;
                                float yt = nextNo.Position.y - transform.position.y;
                                // Same direction rules as the walk methods, but these play the Run
                                // animations.
                                if (xt < 0 && yt > 0)
                                {
                                    //往左上走,跑步动画   走路的动画方向反的
                                    SetAnimation(Animation2DState.Left_Run);
                                }

                                if (xt > 0 && yt < 0)
                                {
                                    //往右下走
                                    SetAnimation(Animation2DState.Right_Run);
                                }

                                if (xt > 0 && yt > 0)
                                {
                                    //往右上走
                                    SetAnimation(Animation2DState.Up_Run);
                                }

                                if (xt < 0 && yt < 0)
                                {
                                    //往左下走
                                    SetAnimation(Animation2DState.Down_Run);
                                }
                            }
                        })
                            .OnComplete(() =>
                          {
                              inMove = false;
                              SetAnimationIdle();
                              move.onMoveEnd?.Invoke();
                          });
                    }
                }
            );
            return move;
        }




        /// <summary>
        /// Changes to the Service state before moving, then runs to the building's gate at the
        /// configured run speed and hides the sprite on arrival. The returned MoveInfo already has
        /// onMoveEnd set, and assigning it again replaces the hide.
        /// </summary>
        public MoveInfo MoveToService(int buildId)
        {
            //开始走路
            fsm.ChangeState<Tenant2D_Service>();
            var buildConfig = ConfigManager.Instance.Get<BuildingBaseConfig>(buildId);
            if (buildConfig == null)
            {
                Debug.LogError("MoveToService ==>BuildingBaseConfig 找不到 TypeId=" + buildId);
            }

            var move = RunTo(buildConfig.GatePoint, runSpeed);
            move.onMoveEnd = () =>
            {
                //消失
                HideSprite();
            };
            return move;
        }


        public bool IsInService()
        {
            if (state == TenantState.Service)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reverses MoveToService: it shows the sprite, places it near the gate of the demand's
        /// building, then walks it to a random wait point. Arrival switches the machine back to
        /// Idle.
        /// </summary>
        public void CompleteService(int demandId)
        {
            //回到池子位置
            ShowSprite();

            // Looks up the demand by tenant and demand id to find which building the tenant is
            // leaving.
            var demand = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerDemandData(tenantData.serverData.tenantId, demandId);
            var buildConfig = ConfigManager.Instance.Get<BuildingBaseConfig>(demand.buildingId);
            var n = GetNode(buildConfig.GatePoint);
            this.transform.position = new Vector3(n.Position.x + UnityEngine.Random.Range(0f, 0.25f),
                n.Position.y + UnityEngine.Random.Range(0f, 0.25f), 0f);
            var cityAIConfig = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);

            var p = cityAIConfig.WaitPoint[UnityEngine.Random.Range(0, cityAIConfig.WaitPoint.Count)];

            // fsm.Owner is this tenant, passed to CreateFsm in Awake. The onMoveEnd is assigned
            // after WalkTo returns, which works because the synchronous search has already started
            // the tween.
            fsm.Owner.WalkTo(p, walkSpeed).onMoveEnd = () =>
            {
                fsm.ChangeState<Tenant2D_Idle>();
            };
        }

        public void LeaveScene()
        {
            // The departure itself is carried out by the Leave state entered here.
            fsm.ChangeState<Tenant2D_Leave>();


        }

        /// <summary>
        /// Picks a key from the graph's main node set.
        /// </summary>
        public int GetRandomNode()
        {
            return mapAIData.GetRandomKey();
        }

        /// <summary>
        /// Looks up a node in the graph's main node set. The FromTotal variant below uses the
        /// lookup that WalkToFromTotal relies on.
        /// </summary>
        public Node GetNode(int key)
        {
            return mapAIData.GetNodeWithKey(key);
        }
        public Node GetNodeWithKeyFromTotal(int key)
        {
            return mapAIData.GetNodeWithKeyFromTotal(key);
        }

        void OnDrawGizmos()
        {
        }


        /// <summary>
        /// Re-enables rendering and broadcasts the change with this tenant as the argument.
        /// </summary>
        public void ShowSprite()
        {
            spriteRender.enabled = true;
            BattlesSignal.onShowTenant.Dispatch(this);
         
        }

        /// <summary>
        /// Only stops rendering; position, tweens and the state machine carry on, and the change is
        /// broadcast with this tenant as the argument.
        /// </summary>
        public void HideSprite()
        {
            spriteRender.enabled = false;
            BattlesSignal.onHideTenant.Dispatch(this);
      
        }
    }
}
