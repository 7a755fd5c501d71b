using System;
using Xunit;

namespace Game.Tests
{
    public class ServerDayTests : SceneTest
    {
        public ServerDayTests()
        {
            GameServer.Start();
        }

        public override void Dispose()
        {
            base.Dispose();
            GameServer.Stop();
        }

        [Fact]
        public void ANewServerDayGivesBackTheSpecialTicketsOnceADay()
        {
            PrefData.LastOpenTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
            PrefData.MinusPlaySpecialTimes(ZoneName.Forest);
            PrefData.SetSpecialPurchasedTimesToday(ZoneName.Forest, 2);
            Assert.Equal(0, PrefData.GetTotalSpecialTicket(ZoneName.Forest));

            StartGame();
            Assert.True(RunUntil(() => PrefData.GetTotalSpecialTicket(ZoneName.Forest) == 1));
            Assert.Equal(0, PrefData.GetSpecialPurchasedTimesToday(ZoneName.Forest));
            Assert.Equal(DateTime.Now.Date, DateTime.Parse(PrefData.LastOpenTime).Date);

            PrefData.MinusPlaySpecialTimes(ZoneName.Forest);
            StartGame();
            Assert.True(RunUntil(() => DataManager.instance.ServerSetting != null));
            Assert.Equal(0, PrefData.GetTotalSpecialTicket(ZoneName.Forest));
        }
    }
}
