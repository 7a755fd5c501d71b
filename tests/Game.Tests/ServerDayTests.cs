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
            DateTime server = DateTime.Now.AddDays(10);
            GameServer.SetSetting("Time", server.ToString("yyyy-MM-dd HH:mm:ss"));
            PrefData.PlayedTutorial = true;
            PrefData.LastOpenTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            PrefData.MinusPlaySpecialTimes(ZoneName.Forest);
            PrefData.SetSpecialPurchasedTimesToday(ZoneName.Forest, 2);
            Assert.Equal(0, PrefData.GetTotalSpecialTicket(ZoneName.Forest));

            StartGame();
            Assert.True(RunUntil(() => PrefData.GetTotalSpecialTicket(ZoneName.Forest) == 1));
            UnityEngine.Engine.Step(Host.Session.Frame);
            Assert.Equal("Tickets: 1", Host.Session.Find("txtTicket").GetComponent<TMPro.TMP_Text>().text);
            Assert.Equal(0, PrefData.GetSpecialPurchasedTimesToday(ZoneName.Forest));
            Assert.Equal(server.Date, DateTime.Parse(PrefData.LastOpenTime).Date);

            PrefData.MinusPlaySpecialTimes(ZoneName.Forest);
            StartGame();
            Assert.True(RunUntil(() => DataManager.instance.ServerSetting != null));
            Assert.Equal(0, PrefData.GetTotalSpecialTicket(ZoneName.Forest));
        }
    }
}
