namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskMainConfig.MainTaskExpand
    /// </summary>
    public enum MainTaskExpandType
    {
        //房间内家具
        Room = 1
    }
}
