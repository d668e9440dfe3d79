namespace Tiny.Gamelogic
{
    /// <summary>
    /// 寻路结果：无路、部分路径、完整路径 (PathComplete 与 Complete 同值)
    /// </summary>
    public enum PathStatus
    {
        Nothing,
        Part,
        Complete,
        PathComplete = Complete,
    }
}
