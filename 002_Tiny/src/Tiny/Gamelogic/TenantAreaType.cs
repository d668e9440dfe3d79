namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客所在区域：看房租客，已租房租客(我的租客，MyTenant 与 RentedHouseTenant 同值)
    /// </summary>
    public enum TenantAreaType
    {
        LookHouseTenant,
        RentedHouseTenant,
        MyTenant = RentedHouseTenant,
    }
}
