/*
 * Runs each tenant's AI. Every frame it reads the TenantData behind a CTenantBehaviour and either
 * picks a behaviour, advances the current one, or waits. A picked AIConfig first gets a target,
 * which is a goods item's nav position, a random nav point or the current spot. ChangeBehaviour
 * then uses td.WalkArrive to alternate two phases: it adds a walk component to reach
 * CurBehaviourPosition, then adds the state component for the behaviour type. The previous state
 * component in td.CurStateCom is removed before each add. Goods are reserved with NotFree when a
 * behaviour starts and released with Freed when it ends.
 */
using System;
using Tiny.SimpleECS;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class TenantBehaviourSystem : ComponentSystem<CTenantBehaviour>
    {
        /// <summary>
        /// The order matters. A null behaviour picks one. Next, WalkArrive is checked before
        /// CurBehaviourEnd, so an arrival is handled even when the end flag is also set. Only then
        /// does a finished action release its goods and choose the next behaviour.
        /// </summary>
        protected override void Update(CTenantBehaviour data, float deltaTime)
        {
            TenantData td = (TenantData)data.Data;
            if (td.CurAIBehaviour == null)
            {
                RunNextBehaviour(data, td);
            }
            else
            {
                if (td.WalkArrive)
                {
                    ChangeBehaviour(data, td);
                }
                else
                {
                    if (td.CurBehaviourEnd)
                    {
                        // Releases the item before RunNextBehaviour searches for free goods again.
                        if (td.CurGoods != null)
                        {
                            td.CurGoods.Freed();
                        }
                        RunNextBehaviour(data, td);
                    }
                }
            }
        }

        /// <summary>
        /// b records whether the chosen behaviour got a usable target. On success, the goods are
        /// reserved and the walk phase starts. On failure, which means no behaviour or no complete
        /// path, a wander component is built from td.WanderBehaviour, unless one is already
        /// present.
        /// </summary>
        private void RunNextBehaviour(CTenantBehaviour data, TenantData td)
        {
            bool b = false;
            RoomGoodsData goodsData;
            var bc = GetNextBehaviour(data, td, out goodsData);
            if (bc != null)
            {
                // Cleared so that the nav query below starts from an empty path list.
                td.CurPaths.Clear();
                CTenantView tv = data.Entity.Get<CTenantView>();
                PathStatus ps;
                // Three point types. GoodsPoint paths to the found item. RandomPoint paths to a
                // random spot and drops the old goods. Any other type stays at td.Position and
                // always succeeds.
                if (bc.HaviourPointType == BehaviourPointType.GoodsPoint)
                {
                    td.CurBehaviourPosition = Singleton<RoomDataManager>.Instance.CurRoomData.GetNavPosition(tv.NavAgent, td.Position, td.CurPaths, out ps, goodsData);
                    // Partial or invalid paths count as failure and lead to the wander fallback.
                    b = ps == PathStatus.PathComplete;
                }
                else if (bc.HaviourPointType == BehaviourPointType.RandomPoint)
                {
                    td.CurGoods = null;
                    td.CurBehaviourPosition = Singleton<RoomDataManager>.Instance.CurRoomData.GetNavRandomPosition(tv.NavAgent, td.Position, td.CurPaths, out ps);
                    b = ps == PathStatus.PathComplete;
                }
                else
                {
                    td.CurBehaviourPosition = td.Position;
                    td.CurGoods = null;
                    b = true;
                }
            }


            // b also stays false when bc is null, so a failed pick wanders too.
            if (b)
            {
                // goodsData is non-null whenever the AIConfig has a goods category and a free item
                // was found, whatever the point type. So for a RandomPoint behaviour with a
                // category, it overrides the null set at the earlier step.
                if (goodsData != null)
                {
                    td.CurGoods = goodsData;
                    // The item is reserved under this tenant's id until Freed runs in Update.
                    goodsData.NotFree(td.Id);
                }
                td.CurAIBehaviour = bc;
                td.CurBehaviourEnd = false;
                // After a finished action WalkArrive is false, so ChangeBehaviour begins with the
                // walk phase.
                ChangeBehaviour(data, td);
            }
            else
            {
                // CurAIBehaviour is left as it was. If it is null, Update calls this again every
                // frame. Otherwise nothing moves on until CurBehaviourEnd is set again.
                td.CurBehaviourEnd = false;
                // The Has check keeps repeated failures from stacking wander components.
                if (!td.E.Has<CTenantWander>())
                {
                    RemovePreStateCom(td);
                    var bConfig = Singleton<ConfigManager>.Instance.Get<BehaviourConfig>(td.WanderBehaviour.BehaviourID);
                    var wander = data.Entity.AddComponent<CTenantWander>(data.Data);
                    wander.SetData(td.WanderBehaviour.EndTime, bConfig.ClipHash);
                    td.CurStateCom = wander;
                }
            }
        }

        /// <summary>
        /// This is a weighted pick. Random.Range with ints excludes the upper bound, so the roll is
        /// 0 to 99. BehaviourPercents must answer every one of those rolls with a key into
        /// AIBehaviours. Example: a behaviour filling 30 of the 100 slots is chosen 30% of the
        /// time.
        /// </summary>
        private AIConfig RandomBehaviour(TenantData td)
        {
            var r = UnityEngine.Random.Range(0, 100);
            var an = td.BehaviourPercents[r];
            var ac = td.AIBehaviours[an];
            return ac;
        }

        /// <summary>
        /// Filters one candidate. A behaviour with GoodsCategoryId -1 needs no goods. Any other
        /// category is accepted only if GetFreeGoods finds an item for this tenant; otherwise null
        /// is returned. findGoods is assigned on every path.
        /// </summary>
        private AIConfig GetNextBehaviour(TenantData td, AIConfig ac, out RoomGoodsData findGoods)
        {

            if (ac.GoodsCategoryId != -1)
            {
                findGoods = Singleton<RoomDataManager>.Instance.CurRoomData.GetFreeGoods(ac.GoodsCategoryId, td.Id);
                if (findGoods != null)
                {
                    return ac;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                findGoods = null;
                return ac;
            }
        }

        /// <summary>
        /// First pick is weighted random. After that, a set NextAIID chains straight to that
        /// config, bypassing the random table. Otherwise random rolls look for a TypeId different
        /// from the current one. Only the first differing roll is filtered, so a roll whose goods
        /// are taken returns null and no other roll is tried.
        /// </summary>
        private AIConfig GetNextBehaviour(CTenantBehaviour data, TenantData td, out RoomGoodsData findGoods)
        {
            if (td.CurAIBehaviour == null)
            {
                var ac = RandomBehaviour(td);
                return GetNextBehaviour(td, ac, out findGoods);
            }
            else
            {
                if (td.CurAIBehaviour.NextAIID != -1)
                {
                    AIConfig ac = Singleton<ConfigManager>.Instance.Get<AIConfig>(td.CurAIBehaviour.NextAIID);
                    return GetNextBehaviour(td, ac, out findGoods);
                }
                else
                {
                    data.FindBehaviourTimecounter = 0;
                    // A do/while always rolls at least once, even when FindBehaviourMaxtime is 0.
                    // Example: with a max of 5 and every roll matching the current TypeId, there
                    // are 5 rolls, then findGoods is null and the result is null.
                    do
                    {
                        AIConfig nextTb = RandomBehaviour(td);
                        if (td.CurAIBehaviour.TypeId != nextTb.TypeId)
                        {
                            return GetNextBehaviour(td, nextTb, out findGoods);
                        }
                        data.FindBehaviourTimecounter++;
                    } while (data.FindBehaviourTimecounter < data.FindBehaviourMaxtime);
                    data.FindBehaviourTimecounter = 0;
                    findGoods = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// CurStateCom is not cleared here; it keeps referring to the removed component until a new
        /// one is assigned.
        /// </summary>
        private void RemovePreStateCom(TenantData td)
        {
            if (td.CurStateCom != null)
            {
                td.E.RemoveComponent(td.CurStateCom);
            }
        }

        /// <summary>
        /// When WalkArrive is false, this starts a walk toward CurBehaviourPosition. If the tenant
        /// is already close, it snaps there and sets WalkArrive, and the next Update call comes
        /// back here for the action phase. When WalkArrive is true, it clears the flag and adds the
        /// state component for the behaviour type.
        /// </summary>
        private void ChangeBehaviour(CTenantBehaviour data, TenantData td)
        {
            RemovePreStateCom(td);

            var be = Singleton<ConfigManager>.Instance.Get<BehaviourConfig>(td.CurAIBehaviour.BehaviourID);
            if (!td.WalkArrive)
            {
                // ss is sqrt(speed / 30) and is compared with a squared distance. Example:
                // TenantMoveSpeed 3 gives ss ≈ 0.316, so targets closer than about 0.56 units skip
                // walking.
                var ss = UnityEngine.Mathf.Sqrt(Singleton<GameData>.Instance.TenantMoveSpeed / 30f);
                if ((td.CurBehaviourPosition - td.Position).sqrMagnitude > ss)
                {
                    // SitDownEat walks with CTenantFoodWalk and the FoodWalk clip; every other
                    // type uses CTenantWalk with ClipHash.Walk.
                    if (be.BeTypeEnum == BehaviourType.SitDownEat)
                    {
                        var walk = data.Entity.AddComponent<CTenantFoodWalk>(data.Data);
                        walk.TargetPosition = td.CurBehaviourPosition;
                        walk.IsArrive = false;
                        walk.ClipHash = ClipHash.FoodWalk;
                        td.CurStateCom = walk;
                    }
                    else
                    {
                        var walk = data.Entity.AddComponent<CTenantWalk>(data.Data);
                        walk.TargetPosition = td.CurBehaviourPosition;
                        walk.IsArrive = false;
                        walk.ClipHash = ClipHash.Walk;
                        td.CurStateCom = walk;
                    }
                }
                else
                {
                    td.WalkArrive = true;
                    // Y comes from SpawnOffsetY rather than from the target, so the tenant keeps
                    // its spawn height.
                    td.Position = new UnityEngine.Vector3(td.CurBehaviourPosition.x, td.SpawnOffsetY, td.CurBehaviourPosition.z);
                    // Only goods behaviours turn to face the item; other targets keep the current
                    // rotation.
                    if (td.CurGoods != null)
                    {
                        td.Rotation = UnityEngine.Quaternion.LookRotation(td.CurGoods.Fture.transform.position - td.Position);
                    }
                }
            }
            else
            {
                // Cleared first, so the behaviour that follows this action starts with a walk
                // again.
                td.WalkArrive = false;
                // Each case adds its state component with the config's EndTime and clip hash, then
                // records it in CurStateCom. A type with no case adds nothing, which leaves the
                // entity without a state component after the removal above.
                switch (be.BeTypeEnum)
                {
                    case BehaviourType.BathtupDown:
                        var bathtubDown = data.Entity.AddComponent<CTenantBathtubDown>(data.Data);
                        bathtubDown.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = bathtubDown;
                        break;
                    case BehaviourType.Bathtuping:
                        var bathtuping = data.Entity.AddComponent<CTenantBathtubing>(data.Data);
                        bathtuping.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = bathtuping;
                        break;
                    case BehaviourType.BathtupUp:
                        var bathtubUp = data.Entity.AddComponent<CTenantBathtubUp>(data.Data);
                        bathtubUp.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = bathtubUp;
                        break;
                    case BehaviourType.IceboxFood:
                        var iaeboxFood = data.Entity.AddComponent<CTenantIceboxFood>(data.Data);
                        iaeboxFood.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = iaeboxFood;
                        break;
                    case BehaviourType.Idle:
                        var idle = data.Entity.AddComponent<CTenantIdle>(data.Data);
                        idle.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = idle;
                        break;
                    case BehaviourType.Looking:
                        var looking = data.Entity.AddComponent<CTenantLooking>(data.Data);
                        looking.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = looking;
                        break;
                    case BehaviourType.PianoDown:
                        var pianoDown = data.Entity.AddComponent<CTenantPianoDown>(data.Data);
                        pianoDown.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = pianoDown;
                        break;
                    case BehaviourType.Pianoing:
                        var pianoing = data.Entity.AddComponent<CTenantPianoing>(data.Data);
                        pianoing.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = pianoing;
                        break;
                    case BehaviourType.PianoUp:
                        var pianoUp = data.Entity.AddComponent<CTenantPianoUp>(data.Data);
                        pianoUp.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = pianoUp;
                        break;
                    case BehaviourType.Runing:
                        var runing = data.Entity.AddComponent<CTenantRuning>(data.Data);
                        runing.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = runing;
                        break;
                    case BehaviourType.RunMachine:
                        var runMachine = data.Entity.AddComponent<CTenantRunMachine>(data.Data);
                        runMachine.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = runMachine;
                        break;
                    case BehaviourType.RunStop:
                        var runStop = data.Entity.AddComponent<CTenantRunStop>(data.Data);
                        runStop.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = runStop;
                        break;
                    case BehaviourType.SitDown:
                        var sitDown = data.Entity.AddComponent<CTenantSitDown>(data.Data);
                        sitDown.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sitDown;
                        break;
                    case BehaviourType.SitDownEat:
                        var sitDownEat = data.Entity.AddComponent<CTenantSitDownEat>(data.Data);
                        sitDownEat.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sitDownEat;
                        break;
                    case BehaviourType.SleepGetup:
                        var sleepGetup = data.Entity.AddComponent<CTenantSleepGetup>(data.Data);
                        sleepGetup.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sleepGetup;
                        break;
                    case BehaviourType.SleepGotoBed:
                        var sleepGotoBed = data.Entity.AddComponent<CTenantSleepGotoBed>(data.Data);
                        sleepGotoBed.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sleepGotoBed;
                        break;
                    case BehaviourType.Sleeping:
                        var sleeping = data.Entity.AddComponent<CTenantSleeping>(data.Data);
                        sleeping.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sleeping;
                        break;
                    case BehaviourType.StandUp:
                        var standUp = data.Entity.AddComponent<CTenantStandUp>(data.Data);
                        standUp.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = standUp;
                        break;
                    case BehaviourType.WCDown:
                        var wCDown = data.Entity.AddComponent<CTenantWCDown>(data.Data);
                        wCDown.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = wCDown;
                        break;
                    case BehaviourType.WCing:
                        var wCing = data.Entity.AddComponent<CTenantWCing>(data.Data);
                        wCing.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = wCing;
                        break;
                    case BehaviourType.WCUp:
                        var wCUp = data.Entity.AddComponent<CTenantWCUp>(data.Data);
                        wCUp.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = wCUp;
                        break;
                    case BehaviourType.PhoneCalling:
                        var phoneCalling = data.Entity.AddComponent<CTenantPhoneCalling>(data.Data);
                        phoneCalling.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = phoneCalling;
                        break;
                    case BehaviourType.PhoneStop:
                        var phoneStop = data.Entity.AddComponent<CTenantPhoneStop>(data.Data);
                        phoneStop.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = phoneStop;
                        break;
                    case BehaviourType.PhoneTake:
                        var phoneTake = data.Entity.AddComponent<CTenantPhoneTake>(data.Data);
                        phoneTake.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = phoneTake;
                        break;
                    case BehaviourType.PhonePlaying:
                        var phonePlaying = data.Entity.AddComponent<CTenantPhonePlaying>(data.Data);
                        phonePlaying.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = phonePlaying;
                        break;
                    case BehaviourType.Sitting:
                        var sitting = data.Entity.AddComponent<CTenantSitting>(data.Data);
                        sitting.SetData(td.CurAIBehaviour.EndTime, be.ClipHash);
                        td.CurStateCom = sitting;
                        break;
                }

            }
        }
    }
}
