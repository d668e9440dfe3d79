/*
 * Runtime state for one monster entity: its Entity, config, position and facing, hp, attack
 * target, current state component and linked-list node. Setting Position also sets BodyPosition.
 * Setting Rotation recomputes the cached Forward and Right vectors, which GetOffsetPosByForward
 * uses to turn local offsets into world positions.
 */
using System.Collections.Generic;
using Tiny.Astar;
using Tiny.SimpleECS;
using UnityEngine;

public class MonsterData : IEntityData,IRuningData
{
    public int Id;
    public Entity E;
    public MonsterConfigData ConfigData;

    public ObstacleLevel OLevel = ObstacleLevel.Heavy;
    public ObstacleNodeShape ShapeNode = ObstacleNodeShape.One;

    public EntityState State;
    public int ClipHash;
    public ComponentBase StateComponent;

    public CampType Camp;

    public float Radius { get; set; }

    Vector3 m_position;
    public Vector3 Position
    {
        get
        {
            return m_position;
        }
        set
        {
            // BodyPosition follows every Position assignment, but it can still be set on its own
            // afterwards.
            m_position = value;
            BodyPosition = m_position;
        }
    }

    Quaternion m_rotation;
    public Quaternion Rotation
    {
        get
        {
            return m_rotation;
        }
        set
        {
            // For a 90° turn about Y, Forward becomes (1,0,0) and Right becomes (0,0,-1). These
            // vectors only refresh through this setter.
            m_rotation = value;
            Forward = m_rotation * Vector3.forward;
            Right = m_rotation * Vector3.right;
        }
    }
    public Vector3 Forward { get; set; }
    public Vector3 Right { get; set; }
    public Vector3 BodyPosition { get; set; }

    public bool Enable { get; set; }

    public int MaxHp;
    public int Hp;
    public bool IsHit;
    public float HitTime;
    public const float HIT_EFFECT_DURATION = 0.05f;
    public bool IsDrop;


    public int WayIndex=-1;

    public void Init(MonsterConfigData configData)
    {
    }

    /// <summary>
    /// Neither method clamps Hp to zero or to MaxHp.
    /// </summary>
    public void AddHp(int value)
    {
        Hp += value;
    }

    public void RemoveHp(int value)
    {
        Hp -= value;
    }

    public void ClearHp()
    {
        Hp = 0;
    }

    public bool HasAttackTarget = false;
    public MonsterData AttackTarget = null;
    public void SetAttackTarget(MonsterData newTarget)
    {
        // HasAttackTarget is kept in step with AttackTarget: passing null clears both.
        if (newTarget != null)
        {
            HasAttackTarget = true;
            AttackTarget = newTarget;
        }
        else
        {
            HasAttackTarget = false;
            AttackTarget = null;
        }
    }

    public void SetState(EntityState es, ComponentBase sc, int clip = -1)
    {
        // The previous state component is removed from its entity before it is replaced, so this
        // method keeps only one state component attached. A clip of -1 leaves ClipHash unchanged.
        if (StateComponent != null)
        {
            StateComponent.Entity.RemoveComponent(StateComponent);
        }
        State = es;
        StateComponent = sc;
        if (clip != -1)
        {
            ClipHash = clip;
        }
    }
    public bool IsDeath()
    {
        return Hp <= 0;
    }

    /// <summary>
    /// offset.x moves along Right and offset.z along Forward, while y is ignored. With Position
    /// (0,0,0), Forward (0,0,1), Right (1,0,0) and offset (2,5,3), the result is (2,0,3).
    /// </summary>
    public Vector3 GetOffsetPosByForward(Vector3 offset)
    {

        Vector3 forwardOffset = Forward * offset.z;
        Vector3 rightOffset = Right * offset.x;
        return Position + rightOffset + forwardOffset;
    }

    /// <summary>
    /// Same computation from separate components; y is unused.
    /// </summary>
    public Vector3 GetOffsetPosByForward(float x, float y, float z)
    {

        Vector3 forwardOffset = Forward * z;
        Vector3 rightOffset = Right * x;
        return Position + rightOffset + forwardOffset;
    }


    public LinkedListNode<MonsterData> ListNode;


    public bool IsMove = false;
}
