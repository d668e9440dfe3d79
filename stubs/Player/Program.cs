// Stands in for the Unity player: the start of the game.
namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
