/*
 * The game's top-level state, one per GameManager FSM state that sets it.
 */
namespace Tiny
{
    public enum GameState
    {
        AssetUpdate,
        Preload,
        Login,
        InitGame,
        MainGame,
    }
}
