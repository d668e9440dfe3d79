using Tiny.Utility;
using Xunit;

namespace Tiny.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture fixture;

        public StartTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // From the boot objects through the login screen into the main city, with the server stand-in:
        // an empty account gets the game's prompt and stays on the login screen, a typed one logs in.
        [Fact]
        public void TypedAccountLogsInAndReachesMainGame()
        {
            Assert.Equal(GameState.Login, fixture.StateOnLoginScreen);
            Assert.Contains("请输入账号", fixture.ScreenAfterEmptyAccount);
            Assert.Equal(GameState.Login, fixture.StateAfterEmptyAccount);
            Assert.Equal(GameState.MainGame, MonoSingleton<GameManager>.Instance.curGameState);
        }
    }
}
