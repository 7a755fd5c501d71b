/*
 * Checks the home screen that a returning player lands on. The constructor starts the game, so
 * each test begins at GameState.HomeUIs with no menu frame open. Tests then tap buttons or send
 * Escape, and read the Menu and Popup current frames, the screen text and scene paths.
 */
using Host;
using Xunit;

namespace Game.Tests
{
    public class HomeScreenTests : GameTest
    {
        public HomeScreenTests()
        {
            game.Start();
        }

        [Fact]
        public void AReturningPlayerReachesTheHomeScreen()
        {
            Assert.Equal(GameState.HomeUIs, Global.Instance.GameState);
            Assert.Contains("btnShop [button]", Session.Screen());
            Assert.Null(Menu.Instance.CurrentFrame);
            Assert.DoesNotContain("error", output.ToString());
        }

        [Theory]
        [InlineData("btnSetting", typeof(SettingPanel))]
        [InlineData("btnMailBox", typeof(MailBoxPanel))]
        [InlineData("btnAchievement", typeof(AchievementPanel))]
        [InlineData("btnDailyReward", typeof(DailyRewardPanel))]
        [InlineData("btnSwordBag", typeof(WeaponBagPanel))]
        [InlineData("btnMaterialBag", typeof(MaterialBagPanel))]
        [InlineData("btnCharacterBag", typeof(CharacterBagPanel))]
        [InlineData("btnShop", typeof(ShopPanel))]
        [InlineData("btnMinimodePanel", typeof(MinimodePanel))]
        public void EachHomeButtonOpensItsPanelAndEscapeClosesIt(string button, System.Type panel)
        {
            // Each row pairs a home button with the Menu frame type it opens; Escape must then
            // close that frame without leaving a popup behind or logging an error.
            game.Execute("tap " + button);
            Assert.IsType(panel, Menu.Instance.CurrentFrame);
            Assert.True(Menu.Instance.CurrentFrame.gameObject.activeInHierarchy);

            game.Execute("key Escape");
            Assert.Null(Menu.Instance.CurrentFrame);
            Assert.Null(Popup.Instance.CurrentFrame);
            Assert.DoesNotContain("error", output.ToString());
        }

        [Theory]
        [InlineData("btnMonsterPedia")]
        [InlineData("btnPetBag")]
        [InlineData("btnEvent")]
        public void UnfinishedFeaturesSayComingSoon(string button)
        {
            // These buttons only show a Coming Soon message and open no menu frame.
            game.Execute("tap " + button);

            Assert.Contains("Coming Soon", Session.Screen());
            Assert.Null(Menu.Instance.CurrentFrame);
        }

        [Fact]
        public void CoinCounterFollowsTheWalletAndOpensTheShopsCoinTab()
        {
            // The coin label follows PrefData without any tap. Tapping the label opens the shop
            // scrolled to its coin part, at horizontal position 0.79.
            PrefData.UpdateCoin(250);
            Assert.Contains("txtValue \"250\"", Session.Screen());

            game.Execute("tap CoinInfo");

            Assert.IsType<ShopPanel>(Menu.Instance.CurrentFrame);
            Assert.Equal(0.79f, Session.Find("gemCoinGroup").GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition, 3);
        }

        [Fact]
        public void MailBadgeFollowsUnreadMail()
        {
            // The badge is read after each OnGotNewMessage dispatch: empty unread mail hides it,
            // and any content shows it.
            PrefData.UnreadMail = "";
            Sydelio.Common.EventDispatcher.Dispatch(Sydelio.Common.EventKey.OnGotNewMessage);
            Assert.Null(Session.Find("btnMailBox/notification"));

            PrefData.UnreadMail = "1";
            Sydelio.Common.EventDispatcher.Dispatch(Sydelio.Common.EventKey.OnGotNewMessage);

            Assert.NotNull(Session.Find("btnMailBox/notification"));
        }

        [Fact]
        public void ALockedLevelOnTheStoryMapShowsNoStar()
        {
            // Level 1-2 is still locked for this player, so it shows its lock group and no first
            // star.
            Assert.NotNull(Session.Find("Level1-2/lockGroup"));
            Assert.Null(Session.Find("Level1-2/Star1"));
        }

        [Fact]
        public void EscapeOnTheBareHomeScreenAsksToQuit()
        {
            // With no panel open, Escape goes to the quit confirmation rather than to a menu.
            game.Execute("key Escape");

            Assert.IsType<ConfirmPopup>(Popup.Instance.CurrentFrame);
            Assert.Contains("Are you sure?", Session.Screen());
        }
    }
}
