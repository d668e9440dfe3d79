/*
 * Pairs an integer Id with a rent sum, with no behaviour of its own.
 */
namespace Tiny.Gamelogic
{
    public class LocalHouseRent
    {
        public int Id;
        public int RentSum;
    }
}
