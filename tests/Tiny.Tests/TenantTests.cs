/*
 * Tenant behaviour and demand-money tests that run without the shared game: each test resets the
 * engine and builds only the ECS systems, components or config it needs. The state and walk tests
 * drive their system by stepping the ECS update with fixed deltas. The money test instead loads
 * config from the project's asset folder and checks two TenantDataManager2 totals against one
 * reward value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.SimpleECS;
using UnityEngine;
using Xunit;

namespace Tiny.Tests
{
    public class TenantTests
    {
        /// <summary>
        /// Resets the engine and ECS before creating the entity, so systems and entities from
        /// earlier tests don't carry over.
        /// </summary>
        private static TenantData NewTenant()
        {
            Engine.Reset();
            EcsManager.Instance.Init(10);
            TenantData td = new TenantData();
            td.E = EcsManager.Instance.CreateEntity();
            return td;
        }

        // A tenant's action state runs for the AI's EndTime, then marks the behaviour as ended so
        // the behaviour system picks the next one.
        [Fact]
        public void StateEndsTheBehaviourAfterItsEndTime()
        {
            TenantData td = NewTenant();
            EcsManager.Instance.AddSystem<TenantIdleSystem>();
            td.E.AddComponent<CTenantIdle>(td).SetData(1f, 0);

            // With a 1-second EndTime, one 0.6 step is not enough (0.6 < 1), but the second brings
            // the total to 1.2, which passes it.
            EcsManager.Instance.UpdateSystem(0.6f);
            Assert.False(td.CurBehaviourEnd);
            EcsManager.Instance.UpdateSystem(0.6f);
            Assert.True(td.CurBehaviourEnd);
        }

        // A walking tenant follows its path corners at the move speed and reports its arrival.
        [Fact]
        public void WalkFollowsThePathAndArrives()
        {
            TenantData td = NewTenant();
            EcsManager.Instance.AddSystem<TenantWalkSystem>();
            td.Position = Vector3.zero;
            td.CurPaths.AddRange(new[] { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 0, 4) });
            CTenantWalk walk = td.E.AddComponent<CTenantWalk>(td);
            walk.TargetPosition = new Vector3(4, 0, 4);

            // The loop caps at 200 steps of 0.05, about 10 seconds of walking, so a tenant that
            // never arrives fails the test instead of hanging.
            for (int i = 0; i < 200 && !td.WalkArrive; i++)
            {
                EcsManager.Instance.UpdateSystem(0.05f);
                // The route runs along z = 0 to x = 4, then along x = 4, so any point with z above
                // 0 and x below 3.4 lies off both legs.
                Assert.True(td.Position.z <= 0.01f || td.Position.x >= 3.4f, "cut the corner at " + td.Position);
            }

            Assert.True(td.WalkArrive);
            Assert.True(walk.IsArrive);
            Assert.True((td.Position - walk.TargetPosition).magnitude < 1f, td.Position.ToString());
        }

        // A demand card shows the rewards of the tenant's base demands (a sudden extra demand adds
        // none) less the rewards of the demands done, extras included.
        [Fact]
        public void DemandCardMoneyIsBaseRewardsLessCompletedRewards()
        {
            Engine.Reset();
            string dir = AppContext.BaseDirectory;
            // Walks up from the test binary's folder until it finds the game's Assets, so config
            // loads from the project files.
            while (!Directory.Exists(Path.Combine(dir, "002_Tiny", "Assets")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Engine.AssetsFolder = Path.Combine(dir, "002_Tiny", "Assets");
            GameData.Instance.playerInfo = new PlayerInfo { level = 1 };
            new GameObject("TechnologyContext").AddComponent<TechnologyContext>();
            RentTenantConfig config = ConfigManager.Instance.Get<RentTenantConfig>(110001);
            List<DemandDetail> demands = new List<DemandDetail>
            {
                new DemandDetail { demandConfId = 200001, totalCount = 2, state = 0 },
                new DemandDetail { demandConfId = 200001, totalCount = 1, state = 2 },
                new DemandDetail { demandConfId = 200001, totalCount = 1, state = 2, extraDemand = true },
            };
            int reward = BattleModel.Instance.CountNormlTenantReward(200001);

            Assert.True(reward > 0);
            // Base demands count 2 + 1 = 3 units; the extra demand adds none, so the total is 3 ×
            // reward.
            Assert.Equal(3 * reward, TenantDataManager2.Instance.GetInitMoney(demands, config));
            // Both done demands count, the extra included: 1 + 1 = 2 × reward.
            Assert.Equal(2 * reward, TenantDataManager2.Instance.GetDemandCompletMoney(demands, config));
        }
    }
}
