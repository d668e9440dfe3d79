/*
 * A module that unlocks by level or by develop progress. The value is the id of its
 * ModuleUnlockConfig row (SkipConfigData.ModuleUnlockId holds the same ids).
 */
namespace Tiny
{
    public enum ModuleType
    {
        develop = 1,
        technology = 2,
        serve = 3,
        purchase = 4,
        decorationHall = 5,
        phone_info = 6,
        technology_express = 7,
        technology_technology = 8,
        tenant_tenant = 9,
        tenant_house = 10,
        BuildingUpgrade = 11,
    }
}
