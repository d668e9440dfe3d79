namespace EventHandling
{
    /// <summary>
    /// 2D碰撞事件
    /// </summary>
    public delegate void CollisionEvent2D(LightCollision2D collision);
}
