using System;
using System.IO;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    public class SdkTests
    {
        // The SDK login route: the publisher SDK signs the player in, and the game logs into its
        // server as that SDK user.
        [Fact]
        public void SdkLoginLogsIntoTheServerAsTheSdkUser()
        {
            PublisherSdk.JavaSide.Register();
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-sdk-" + Guid.NewGuid().ToString("N"));
            using (Player.Game game = new Player.Game(runFolder))
            {
                MonoSingleton<AppController>.Instance.loginType = LoginType.LOGIN;
                game.Wait(1);
                LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();
                PointerInput.Click(loginView.loginBtn);

                SDKManager sdk = MonoSingleton<SDKManager>.Instance;
                for (int i = 0; i < 600 && !LoggedInAs(sdk.lgUser); i++)
                {
                    game.Tick();
                }
                Assert.NotNull(sdk.lgUser);
                Assert.False(string.IsNullOrEmpty(sdk.lgUser.OpenID));
                Assert.Equal(sdk.lgUser.OpenID, Singleton<GameData>.Instance.playerInfo.name);
            }
        }

        private static bool LoggedInAs(FenvaDex.Union.LGUser user)
        {
            return user != null && Singleton<GameData>.Instance.playerInfo != null
                && Singleton<GameData>.Instance.playerInfo.name == user.OpenID;
        }
    }
}
