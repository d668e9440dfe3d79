namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客文化属性，值为 TenantData.CultureAttrs 的键 (0 科技)
    /// </summary>
    public enum CultureAttrType
    {
        None = 0,
        Entertainment = 1,
        Natural = 2,
        Art = 3,
        Sport = 4,
    }
}
