/*
 * Holds the runtime state of room furniture, tenants and way entities. RoomGoodsData records which
 * tenant is using a piece of furniture and plays its animation state. TenantData turns its AI
 * config into a 100-slot table of behaviour type ids. It also recomputes attributes, satisfaction
 * and rent on every read, from its base values, buffs from TechnologyContext and room sums from
 * HouseDataManager. TenantData and WayEntityData both keep Forward and Right in step with their
 * Rotation setter.
 */
using System;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.SimpleECS;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Wraps one piece of placed furniture: its config, its save data, its scene object and whether
    /// a tenant is using it.
    /// </summary>
    public class RoomGoodsData
    {
        public int Id;
        public BuildItemConfig ConfigData;
        public FurnitureData FData;
        private Furniture m_fture;

        /// <summary>
        /// The setter caches the Animator, so PlayClip does no component lookup. Assigning null
        /// clears the cache, which turns PlayClip into a no-op.
        /// </summary>
        public Furniture Fture
        {
            set
            {
                m_fture = value;
                if (m_fture != null)
                {
                    CurAnimator = m_fture.GetComponent<Animator>();
                }
                else
                {
                    CurAnimator = null;
                }
            }
            get { return m_fture; }
        }

        /// <summary>
        /// Passed to Animator.Play as a state hash; 0 until UpdateData supplies a value.
        /// </summary>
        public int ClipHash = 0;
        public Animator CurAnimator;

        public bool IsBed
        {
            // Needs ConfigData, which the constructor sets through UpdateData. The check is an
            // exact, case-sensitive string match.
            get { return ConfigData.ItemType == "Bed"; }
        }

        /// <summary>
        /// UseTenantId -1 and Free true mean nobody is using the item; NotFree and Freed change
        /// both together. RentedTenantId is a separate value that neither method touches.
        /// </summary>
        public int UseTenantId = -1;
        public bool Free = true;
        public int RentedTenantId = -1;
        public RoomGoodsData(FurnitureData fData , int clipHash)
        {
            // Id is set only here, so later UpdateData calls keep the same identity even if fData
            // carries another eId.
            Id = fData.eId;
            UpdateData(fData , clipHash);
        }

        public void UpdateData(FurnitureData fData, int clipHash)
        {
            // The config is looked up again on each update, so a changed typeId picks up its
            // matching BuildItemConfig.
            var cData = Singleton<ConfigManager>.Instance.Get<BuildItemConfig>(fData.typeId);
            ConfigData = cData;
            FData = fData;
            ClipHash = clipHash;
        }

        /// <summary>
        /// Does not check Free first; a second caller simply replaces the previous user id.
        /// </summary>
        public void NotFree(int useId)
        {
            UseTenantId = useId;
            Free = false;
        }

        public void Freed()
        {
            UseTenantId = -1;
            Free = true;
        }

        public void PlayClip()
        {
            if (CurAnimator != null)
            {
                CurAnimator.Play(ClipHash);
            }
        }
    }

    /// <summary>
    /// One tenant: behaviour selection tables, runtime AI state, culture attributes and the
    /// satisfaction and rent formulas.
    /// </summary>
    public class TenantData : IEntityData, IRuningData
    {
        public int Id;
        public Entity E;
        public TenantConfig ConfigData;
        
        private Dictionary<int, AIConfig> m_aiBehaviours;
        /// <summary>
        /// Assigning this rebuilds m_roomAIBehaviours, m_roomAIPercent and BehaviourPercents. It
        /// reads CurRoomData, so the current room must already be loaded when it is set.
        /// </summary>
        public Dictionary<int, AIConfig> AIBehaviours
        {
            get { return m_aiBehaviours; }
            set
            {
                m_aiBehaviours = value;
                m_roomAIBehaviours.Clear();
                m_roomAIPercent.Clear();
                for (int i=0;i< BehaviourPercents.Length;i++)
                {
                    BehaviourPercents[i] = 0;
                }
                foreach (var ai in m_aiBehaviours)
                {
                    var aiconf = ai.Value;
                    // A GoodsCategoryId of -1 needs no furniture, so the behaviour is always kept.
                    // Any other category is kept only when the current room has goods of that
                    // category.
                    if (aiconf.GoodsCategoryId!=-1)
                    {
                        if (Singleton<RoomDataManager>.Instance.CurRoomData.HasGoods(aiconf.GoodsCategoryId))
                        {
                            m_roomAIBehaviours.Add(aiconf);
                        }
                    }else
                    {
                         m_roomAIBehaviours.Add(aiconf);
                    }
                }

                int sum = 0;
                for (int i = 0; i < m_roomAIBehaviours.Count; i++)
                {
                    var ai = m_roomAIBehaviours[i];
                    sum += ai.Percent;
                }
                for (int i = 0; i < m_roomAIBehaviours.Count; i++)
                {
                    // Turns the weights into whole percentages, truncating. Example: weights 30,
                    // 10 and 20 (sum 60) give 50, 16 and 33, for a total of 99.
                    var v = (int) (m_roomAIBehaviours[i].Percent / (float)sum * 100);
                    m_roomAIPercent.Add(v);
                }

                // endIndex is the first unfilled slot; each behaviour fills pc consecutive slots
                // from there. With the example, slots 0–49, 50–65 and 66–98 get the three TypeIds.
                var endIndex = 0;
                for (int i = 0; i < m_roomAIBehaviours.Count; i++)
                {
                    var ai = m_roomAIBehaviours[i];
                    var beh = Singleton<ConfigManager>.Instance.Get<BehaviourConfig>(ai.BehaviourID);
                    // This runs before the zero-percent skip, so a Wander behaviour is recorded
                    // even when it gets no slots. The last Wander in the list wins.
                    // WanderBehaviour is not reset at the start of the setter, so it keeps its old
                    // value when the new set has no Wander.
                    if (beh.BeTypeEnum == BehaviourType.Wander)
                    {
                        WanderBehaviour = ai;
                    }

                    var pc = m_roomAIPercent[i];
                    if (pc == 0) continue;
                    var c = 0;
                    for (int j = endIndex; j < BehaviourPercents.Length; j++)
                    {
                        BehaviourPercents[j] = ai.TypeId;
                        c++;
                        if (c >= pc)
                        {
                            endIndex = j + 1;
                            break;
                        }
                    }
                }

                // Fills the slots left at 0 by truncation with slot 0's id; in the example, slot
                // 99 gets the first behaviour. If nothing was placed at all, slot 0 is 0 and the
                // whole table stays 0.
                for (int i=BehaviourPercents.Length-1;i>=0;i--)
                {
                    if (BehaviourPercents[i] == 0)
                    {
                        BehaviourPercents[i] = BehaviourPercents[0];
                    }
                }
            }
        }

        private List<AIConfig> m_roomAIBehaviours = new List<AIConfig>();
        private List<int> m_roomAIPercent = new List<int>();
        /// <summary>
        /// Each slot holds an AIConfig TypeId. A behaviour holding n slots is returned for n of the
        /// 100 possible indices, so a uniform index from 0 to 99 picks behaviours by their
        /// percentage.
        /// </summary>
        public int[] BehaviourPercents = new int[100];

        public AIConfig WanderBehaviour;
        public float SpawnOffsetY;
        public bool ShowFoucs = false;
        public Transform MosaicGameObject;
        public AIConfig CurAIBehaviour;
        public Vector3 CurBehaviourPosition;
        public RoomGoodsData CurGoods;
        public bool WalkArrive;
        public bool CurBehaviourEnd;
        public ComponentBase CurStateCom;
        public List<Vector3> CurPaths = new List<Vector3>();
        public PathStatus PathState = PathStatus.Nothing;

        /// <summary>
        /// Unbuffed base values. The matching properties below apply buffs on every read and never
        /// change these fields.
        /// </summary>
        public int TechnologyInit;
        public int EntertainmentInit;
        public int NaturalInit;
        public int ArtInit;
        public int SportInit;
        public int WealthInit;
        private float m_satisfactionInit;
        public readonly Dictionary<int, int> CultureAttrs = new Dictionary<int, int>();

        /// <summary>
        /// Buff result: x is a flat bonus, y a proportional one. Example: TechnologyInit 10 with v
        /// = (5, 0.2) gives 10 × 1.2 + 5 = 17. The other five attributes use the same shape.
        /// </summary>
        public float Technology
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_TECHNOLOGY,ConfigData.TypeId);
                return TechnologyInit * (1 + v.y) + v.x;
            }
        }

        public float Entertainment
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_ENTERTAINMENT, ConfigData.TypeId);
                return EntertainmentInit * (1 + v.y) + v.x;
            }
        }

        public float Natural
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_NATURAL, ConfigData.TypeId);
                return NaturalInit * (1 + v.y) + v.x;
            }
        }

        public float Art
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_ARTISTIC , ConfigData.TypeId);
                return ArtInit * (1 + v.y) + v.x;
            }
        }

        public float Sport
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_MOVEMENT, ConfigData.TypeId);
                return SportInit * (1 + v.y) + v.x;
            }
        }

        public float Wealth
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_WEALTH ,ConfigData.TypeId);
                return WealthInit * (1 + v.y) + v.x;
            }
        }

        public float SatisfactionInit
        {
            get { return m_satisfactionInit; }
            set { m_satisfactionInit = value; }
        }

        /// <summary>
        /// The five attribute satisfactions plus the room's goods comfort are divided by
        /// formula_par11. SatisfactionInit, BedCorrect and only the y part of the buff are then
        /// added. The result is raised to the lower limit if below it and rounded to two decimals.
        /// </summary>
        public float SatisfactionSatisfaction
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Tenant,
                    BuffEffectType.ATTR_SATISFACTION ,ConfigData.TypeId);
                var v1 = (TechnologySatisfaction + EntertainmentSatisfaction + NaturalSatisfaction + ArtSatisfaction +
                          SportSatisfaction + Singleton<HouseDataManager>.Instance.GetRoomGoodsComfort(RoomId)) /
                         InitConfig.formula_par11 + SatisfactionInit + BedCorrect + v.y;
                if (v1 < InitConfig.player_LowerLimit_Satisfaction)
                {
                    v1 = InitConfig.player_LowerLimit_Satisfaction;
                }

                v1 = (float)Math.Round(v1, 2);
                return v1;
            }
        }

        /// <summary>
        /// Attribute^par21 × par22, plus attribute × (room technology sum)^par23 × par24. The four
        /// siblings below are identical except for the attribute and the room sum used.
        /// </summary>
        public float TechnologySatisfaction
        {
            get
            {
                return Mathf.Pow(Technology, InitConfig.formula_par21) * InitConfig.formula_par22 +
                       Technology *
                       Mathf.Pow(Singleton<HouseDataManager>.Instance.GetRoomGoodsTechonlogySum(RoomId),
                           InitConfig.formula_par23) * InitConfig.formula_par24;
            }
        }

        public float EntertainmentSatisfaction
        {
            get
            {
                return Mathf.Pow(Entertainment, InitConfig.formula_par21) * InitConfig.formula_par22 +
                       Entertainment *
                       Mathf.Pow(Singleton<HouseDataManager>.Instance.GetRoomGoodsEntertainmentSum(RoomId),
                           InitConfig.formula_par23) * InitConfig.formula_par24;
            }
        }

        public float NaturalSatisfaction
        {
            get
            {
                return Mathf.Pow(Natural, InitConfig.formula_par21) * InitConfig.formula_par22 + Natural *
                    Mathf.Pow(Singleton<HouseDataManager>.Instance.GetRoomGoodsNaturalSum(RoomId),
                        InitConfig.formula_par23) * InitConfig.formula_par24;
            }
        }

        public float ArtSatisfaction
        {
            get
            {
                return Mathf.Pow(Art, InitConfig.formula_par21) * InitConfig.formula_par22 + Art *
                    Mathf.Pow(Singleton<HouseDataManager>.Instance.GetRoomGoodsArtSum(RoomId),
                        InitConfig.formula_par23) * InitConfig.formula_par24;
            }
        }

        public float SportSatisfaction
        {
            get
            {
                return Mathf.Pow(Sport, InitConfig.formula_par21) * InitConfig.formula_par22 + Sport *
                    Mathf.Pow(Singleton<HouseDataManager>.Instance.GetRoomGoodsSportSum(RoomId),
                        InitConfig.formula_par23) * InitConfig.formula_par24;
            }
        }

        /// <summary>
        /// Always zero or negative. With one bed, (1 − 1) × par31 is 0, and a positive par32 then
        /// gives no penalty. Each extra bed raises it, scaled down by the house BaseRent^par33.
        /// Needs valid RoomId and HouseId.
        /// </summary>
        public float BedCorrect
        {
            get
            {
                var houseData = Singleton<HouseDataManager>.Instance.GetMyHouse(HouseId);
                var houseConfig = houseData.ConfigData;
                
                return -(Mathf.Pow((Singleton<RoomDataManager>.Instance.GetMyRoomData(RoomId).GetBedCount() - 1) *
                                   InitConfig.formula_par31, InitConfig.formula_par32) /
                         Mathf.Pow(houseConfig.BaseRent, InitConfig.formula_par33));
            }
        }

        /// <summary>
        /// SatisfactionRent also reads BaseRent, so one Rent read evaluates BaseRent twice and
        /// queries buffs several times.
        /// </summary>
        public int Rent
        {
            get { return BaseRent + SatisfactionRent; }
        }

        public int BaseRent
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Rent,
                    BuffEffectType.RENT_EXTERNAL_LEASE,ConfigData.TypeId);
                // (house base rent + Wealth^par01 × par02) × (1 + y + RentMarkUp) + x, truncated
                // to int. Example: 100 + 20, y 0.1, markup 0.2, x 5 gives 120 × 1.3 + 5 = 161.
                var baseRent  = ((Singleton<HouseDataManager>.Instance.GetMyHouse(HouseId).ConfigData.BaseRent + Mathf.Pow(Wealth,InitConfig.formula_par01) *
                                 InitConfig.formula_par02) * (1+v.y+RentMarkUp) + v.x);
                return (int)baseRent;
            }
        }

        public int SatisfactionRent
        {
            get
            {
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Satisfaction,
                    BuffEffectType.SATISFACTION_PERCENTAGE,ConfigData.TypeId);
                 // Scales BaseRent by satisfaction, so a negative satisfaction lowers the total
                 // Rent. The cast truncates toward zero.
                 var r = (int)(BaseRent * SatisfactionSatisfaction*(1+v.y)+v.x);
                 return r;
            }
        }

        private float m_RentMarkUp;

        public float RentMarkUp
        {
            get
            {
                return m_RentMarkUp;
            }
            set
            {
                // The RaisePrice buff is applied once, at assignment, using type id -1. The getter
                // returns this buffed value, not the raw one; a later buff change has no effect
                // until the property is assigned again.
                var v = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.RaisePrice,
                    BuffEffectType.RENT_MARK_UP,-1);
                m_RentMarkUp = value*(1+v.y)+v.x;
            }
        }

        public string GetLikeText()
        {
            // The keys are each base value divided by its upper limit. The initializer uses the
            // indexer, so two equal ratios do not throw: the later label overwrites the earlier
            // one.
            Dictionary<float, string> values = new Dictionary<float, string>
            {
                [TechnologyInit / InitConfig.player_UpperLimit_Technology] = "科技",
                [EntertainmentInit / InitConfig.player_UpperLimit_Entertainment] = "娱乐",
                [NaturalInit / InitConfig.player_UpperLimit_Natural] = "自然",
                [ArtInit / InitConfig.player_UpperLimit_Art] = "艺术",
                [SportInit / InitConfig.player_UpperLimit_Sport] = "运动",
            };

            var max = float.MinValue;
            var text = "";
            // Returns the label of the largest ratio. Every finite ratio exceeds float.MinValue,
            // so text is filled on the first entry.
            foreach (var v in values)
            {
                if (v.Key > max)
                {
                    max = v.Key;
                    text = v.Value;
                }
            }

            return text;
        }

        public CultureAttrType MaxCultureAttr;
        public int MaxCultureAttrValue;

        /// <summary>
        /// Uses the unbuffed base values. Add throws on keys already present, so a second call on
        /// the same tenant fails.
        /// </summary>
        public void InitCultureAttr()
        {
            CultureAttrs.Add(0, TechnologyInit);
            CultureAttrs.Add(1, EntertainmentInit);
            CultureAttrs.Add(2, NaturalInit);
            CultureAttrs.Add(3, ArtInit);
            CultureAttrs.Add(4, SportInit);
            var max = int.MinValue;
            var maxK = -1;
            foreach (var v in CultureAttrs)
            {
                var k = v.Key;
                var value = v.Value;
                // The strict comparison keeps the first key seen on a tie. Keys 0–4 are cast
                // straight to CultureAttrType.
                if (v.Value > max)
                {
                    max = value;
                    maxK = k;
                }
            }

            MaxCultureAttr = (CultureAttrType)maxK;
            MaxCultureAttrValue = max;
        }


        /// <summary>
        /// -1 until a room or bed is assigned. The satisfaction, BedCorrect and rent getters look
        /// up the room and house through these ids.
        /// </summary>
        public int RoomId = -1;
        public int BedId = -1;

        public int HouseId;
        private Vector3 m_position;

        public Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        private Quaternion m_rotation;

        public Quaternion Rotation
        {
            get
            {
                return m_rotation;
            }
            // Forward and Right are derived only here. Setting them directly does not change
            // m_rotation, and a later Rotation assignment overwrites them.
            set
            {
                m_rotation = value;
                Forward = m_rotation * Vector3.forward;
                Right = m_rotation * Vector3.right;
            }
        }

        public Vector3 Forward { get; set; }

        public Vector3 Right { get; set; }

        public Vector3 BodyPosition { get; set; }
            
        public float Radius { get; set; }
        public bool Enable { get; set; }
    }
    
    /// <summary>
    /// Runtime transform state for a way entity, with the same Rotation-to-Forward/Right rule as
    /// TenantData.
    /// </summary>
    public class WayEntityData : IEntityData, IRuningData
    {
        public int Id;
        public Entity E;
        public WayEntityConfig ConfigData;
        
        private Vector3 m_position;
        private Quaternion m_rotation;

        public Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public Quaternion Rotation
        {
            get
            {
                return m_rotation;
            }
            // Recomputes both direction vectors from the new rotation, so they match the latest
            // Rotation assignment.
            set
            {
                m_rotation = value;
                Forward = m_rotation * Vector3.forward;
                Right = m_rotation * Vector3.right;
            }
        }

        public Vector3 Forward { get; set; }
        public Vector3 Right { get; set; }

        public Vector3 BodyPosition { get; set; }
            
        public float Radius { get; set; }
        public bool Enable { get; set; }
    }
}
