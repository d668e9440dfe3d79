namespace FenvaDex.Union
{
    /// <summary>
    /// 配置组件
    /// </summary>
    public enum LGEditorComponentType
    {
        //核心组件
        Core,
        //广告参数
        AdParams,
        //聚合广告能力
        AdNet,
        //账号能力
        Account,
        //推送能力
        Push,
        //开发者服务
        DevKit,
        //游戏厅
        GamePlatform,
        //构建方法
        Build,
        //推送构建方法
        BuildPush
        
    }
}
