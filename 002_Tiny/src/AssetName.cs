/// <summary>
/// Holds asset keys as string constants, so callers pass one shared name instead of repeating
/// literals. Each value is a compile-time const. Nothing here checks that an asset with the key
/// exists; a wrong key only shows up when a lookup with it fails. Most values repeat their field
/// name, but MainCity and Effect_AddGold2 do not, so the field name is not always the key to search
/// for among the assets. The groups follow use: effects, gold and vitality effects, task and tip
/// items, atlases, and short build pieces.
/// </summary>
public class AssetName {
    public const string MainCity = "MainCity_Test";
    public const string TaskHouseGround = "TaskHouseGround"; //ui房间地面
    public const string Dust01 = "Dust01";
    public const string Chest = "Chest";
    public const string ArrowTip = "ArrowTip";

    public const string FX_Rainbow = "FX_Rainbow";//非生成类的
    public const string FX_Build_UseItem = "FX_Build_UseItem";
    public const string FX_Build_UnlockItem = "FX_Build_UnlockItem";

    public const string StarExplosionBlue = "StarExplosionBlue";
    public const string StarExplosionGreen = "StarExplosionGreen";
    public const string StarExplosionPink = "StarExplosionPink";
    public const string StarExplosionOrange = "StarExplosionOrange";

    public const string Effect_AddGold = "Effect_AddGold"; //添加金币特效
    public const string Effect_SubGold = "Effect_SubGold"; //付款金币特效
    public const string Effect_Vitality = "Effect_Vitality"; //活跃度增加特效
    public const string Effect_AddGold2 = "Xiao_fx_1"; //添加金币特效

    public const string RentChangeItem = "RentChangeItem";
    public const string TaskTarget = "TaskTarget";
    public const string TaskItem = "TaskItem";
    public const string TaskRequirement = "TaskRequirement";
    public const string TaskRewardItem = "TaskRewardItem";
    public const string RentCostChangeTip = "RentCostChangeTip";
    public const string MoneyRain = "MoneyRain";
    public const string GuideChatView = "GuideChatView";
    public const string Finger = "Finger";
    public const string ChatTip = "ChatTip";
    public const string ActivityTenantTip = "ActivityTenantTip";

    public const string ResourceTip = "ResourceTip";
    public const string Atlas_ItemIcon = "Atlas_ItemIcon";
    public const string Atlas_AttrCard = "Atlas_AttrCard";

    //建造矮墙
    public const string ShortWall = "ShortWall";
    //建造矮门框
    public const string ShortDoorFrame = "ShortDoorFrame";

    public const string TenantTip = "TenantTip";
}
