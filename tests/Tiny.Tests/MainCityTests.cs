using System;
using System.IO;
using System.Runtime.CompilerServices;
using ProtoVO;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    // Trade: the negotiation timing and the claims, in the game's classes and the running game.
    [Collection("Game")]
    public class MainCityTests
    {
        private readonly GameFixture fixture;

        public MainCityTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static void FindAssets([CallerFilePath] string path = "")
        {
            for (DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(path)); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "002_Tiny", "Assets")))
                {
                    Engine.AssetsFolder = Path.Combine(dir.FullName, "002_Tiny", "Assets");
                    return;
                }
            }
        }

        // A staffed point's bar runs to 100 over NegotiateTime minutes less Accelerate[n-1] percent,
        // also when that is not whole minutes (2 staff at point 1: 108 s), and stays a number at 100.
        [Fact]
        public void TradeProgressRunsOverTheAcceleratedDuration()
        {
            FindAssets();
            TradingPointConfig cfg = ConfigManager.Instance.Get<TradingPointConfig>(1);
            TradePoint tp = new TradePoint { tradePointId = 1, progress = 40, startTime = Tools.GetSyncServerTime() };
            tp.personnels.Add(1);
            tp.personnels.Add(2);

            BusinessManager.Instance.UpdateTradePointData(tp, true);
            int seconds = (int)((100 - cfg.Accelerate[1]) / 100.0f * cfg.NegotiateTime * 60);
            Assert.Equal(seconds, tp.totalTime);
            Assert.Equal(100f / seconds, tp.progressPerSec, 3);
            Assert.Equal(40f, tp.clientProgress);

            tp.progress = 100;
            BusinessManager.Instance.UpdateTradePointData(tp, false);
            Assert.False(float.IsNaN(tp.progressPerSec));
        }

        // The trade screen asks for the points again while a talk runs: the talk's bar goes on where the talk is, not
        // from its last whole minute, so the minutes the stop box counts at the bar's end are the ones the stop pays.
        [Fact]
        public void TradeBarGoesOnWhereTheTalkIsWhenThePointsComeAgain()
        {
            Player.Game game = fixture.Game;
            BusinessManager trade = BusinessManager.Instance;
            trade.Req_C2SAssignPersonnel(1, 1, 1);
            game.Wait(5);
            trade.Req_C2STradePoints();
            game.Wait(1);
            TradePoint tp = trade.tradePointDic[1];
            float progress = (Tools.GetSyncServerTime() - tp.startTime) * 100f / tp.totalTime;
            Assert.InRange(tp.clientProgress, progress - 2, progress + 2);

            trade.Req_C2SAssignPersonnel(1, 1, 0);
            game.Wait(1);
        }

        // Claiming while a talk runs takes only its output (the speed-up ad adds the point's ADOutput,
        // as the ad box shows) and the talk goes on; calling the last person back stops it: the point
        // starts over.
        [Fact]
        public void TradeClaimWhileRunningKeepsTheTalkAndCallingBackStopsIt()
        {
            Player.Game game = fixture.Game;
            BusinessManager trade = BusinessManager.Instance;
            trade.Req_C2SAssignPersonnel(1, 1, 1);
            game.Wait(1);
            Assert.Equal(new[] { 1 }, trade.tradePointDic[1].personnels.ToArray());

            trade.Req_C2SProgressSpeedUp(1, GameConst.AD_TRADE_SPEED_UP);
            game.Wait(1);
            TradePoint tp = trade.tradePointDic[1];
            Assert.True(tp.progress < 100);
            Assert.True(tp.currentOutput > 0);
            int progress = tp.progress;
            long coin = GameData.Instance.playerInfo.coin;

            trade.Req_C2SCompletionReward(1);
            game.Wait(1);
            tp = trade.tradePointDic[1];
            Assert.True(tp.progress >= progress);
            Assert.Equal(0, tp.currentOutput);
            Assert.Single(tp.personnels);
            Assert.True(GameData.Instance.playerInfo.coin > coin);

            trade.Req_C2SAssignPersonnel(1, 1, 0);
            game.Wait(1);
            tp = trade.tradePointDic[1];
            Assert.Equal(0, tp.progress);
            Assert.Empty(tp.personnels);
            Assert.Equal(0, BusinessManager.Instance.GetTradePointId(1));
        }
    }
}
