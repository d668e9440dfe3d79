/*
 * What a tech card's buff applies to; the value is the objectId of the card's buffData.
 */
namespace Tiny.Gamelogic
{
    public enum BuffTarget
    {
        Tenant = 1,
        Rent = 2,
        Satisfaction = 3,
        RaisePrice = 4,
        CollectVegetables = 5,
        APARTMENT = 6,
        SERVICE = 7,
        CARD_HANGUP = 8,
        DECORATION_HANGUP = 9,
        STALL = 10,
        Chest = 11,
        BUSINESS_EXPLORE = 12,
        ANSWER = 13,
        PropertyBoost = 14,
        Demand = 15,
        Service = 16,
    }
}
