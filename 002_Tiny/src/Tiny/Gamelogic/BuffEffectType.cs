/*
 * What a tech card's buff changes; the value is the effectType of the card's buffData.
 */
namespace Tiny.Gamelogic
{
    public enum BuffEffectType
    {
        ATTR_TECHNOLOGY = 1,
        ATTR_ENTERTAINMENT = 2,
        ATTR_NATURAL = 3,
        ATTR_ARTISTIC = 4,
        ATTR_MOVEMENT = 5,
        ATTR_WEALTH = 6,
        ATTR_SATISFACTION = 7,
        RENT_EXTERNAL_LEASE = 8,
        SATISFACTION_PERCENTAGE = 9,
        RENT_MARK_UP = 10,
        RENT_COLLECTION = 11,
        COIN_ADDITION = 12,
        CD_ADDITION = 13,
        ITEM_COUNT_ADDITION = 14,
        MOVE_SPEED_ADDITION = 15,
        Plus = 16,
        WorkTime = 17,
        ChangeConsumable = 18,
    }
}
