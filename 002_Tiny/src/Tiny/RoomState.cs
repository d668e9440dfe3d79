namespace Tiny
{
    /// <summary>
    /// 房间的装修状态：普通、粉刷、嵌入
    /// </summary>
    public enum RoomState
    {
        Norml,
        Paint,
        Embed,
    }
}
