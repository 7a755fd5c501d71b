/*
 * Drives the home-screen jobs through a running game. Each test seeds PrefData or the GameServer
 * settings, starts the game with Play, then taps buttons by scene path and checks the wallet, the
 * saved prefs and the badges. A badge counts as shown when a "notification" child exists under its
 * button. Both game taps and the Tap helper advance the engine, so the UI has settled before each
 * assertion. Store launches are caught from Application.URLOpened into storeOpened; the
 * constructor hooks that event, and Dispose unhooks it and turns the debug log panel flag back
 * off, since one test switches it on.
 */
using System;
using System.Linq;
using Host;
using Sydelio.SwordMan.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Daily login, achievements, mailbox, server notice and settings, each from the home screen.</summary>
    public class HomeJobsTests : GameTest
    {
        /// <summary>
        /// Last URL the game asked to open, or null when nothing was opened; the update-prompt test
        /// reads it to tell whether the store was launched.
        /// </summary>
        private string storeOpened;

        public HomeJobsTests()
        {
            Application.URLOpened += OnUrl;
        }

        private void OnUrl(string url) => storeOpened = url;

        public override void Dispose()
        {
            // The handler sits on a type-level event, so it must be removed here or later tests
            // would still write URLs into this disposed instance.
            Application.URLOpened -= OnUrl;
            // The developer test turns the debug log on; clearing the flag keeps the next test
            // from starting with that panel showing.
            Utilities.ShowDebugLogPanel = false;
            base.Dispose();
        }

        /// <summary>
        /// Starts the game and steps it until the server settings have arrived. With waitForMail it
        /// also waits until unread mail is non-empty. The test fails if RunUntil gives up first.
        /// </summary>
        private void Play(bool waitForMail = false)
        {
            game.Start();
            Assert.True(RunUntil(() => DataManager.instance.ServerSetting != null && (!waitForMail || !string.IsNullOrEmpty(PrefData.UnreadMail))));
        }

        /// <summary>
        /// Taps the Button on the named child of c, then runs the engine for half a second so the
        /// result shows. It returns the Tap result, which the tests expect to be false once a
        /// reward or a claim has been used.
        /// </summary>
        private static bool Tap(Component c, string child)
        {
            bool tapped = c.transform.Find(child).GetComponent<Button>().Tap();
            Engine.Run(0.5f, Session.Frame);
            return tapped;
        }

        private static bool Badge(string button) => Session.Find(button + "/notification") != null;

        /// <summary>
        /// Titles of the listed mail items in container order, read from their MailBoxItem
        /// components.
        /// </summary>
        private static string[] MailTitles() =>
            Session.Find("mailBoxContainter").GetComponentsInChildren<MailBoxItem>().Select(m => m.MailInfo.Title).ToArray();

        [Fact]
        public void TodaysLoginRewardIsClaimedOnceAndTheBadgeGoes()
        {
            // A fresh save has nothing claimed, so the first day is open and the badge shows.
            Play();
            Assert.True(Badge("btnDailyReward"));

            game.Execute("tap btnDailyReward");
            DailyRewardItem[] days = Menu.Instance.DailyRewardPanel.GetComponentsInChildren<DailyRewardItem>();
            Assert.True(Tap(days[0], "button"));

            // Claiming day one puts 100 coins into an empty wallet and clears the badge; a second
            // tap on the same item is refused.
            Assert.Equal(100, PrefData.CurrentCoin);
            Assert.False(Badge("btnDailyReward"));
            Assert.False(Tap(days[0], "button"));

            // The next day's item still takes the tap but only shows the wait message, so coins
            // stay at 100 and the claimed count stays at 1.
            Assert.True(Tap(days[1], "button"));
            Assert.Contains("Oops! You can get it next days. Be patient!", Session.Screen());
            Assert.Equal(100, PrefData.CurrentCoin);
            Assert.Equal(1, PrefData.DailyRewardChecked);

            // After the panel is closed and reopened, the next day to claim carries the selected
            // border.
            Run("key Escape", "tap btnDailyReward");
            Assert.NotNull(days[1].transform.Find("selectedBorder"));
        }

        [Theory]
        [InlineData("2026-03-05 09:00:00", 3, 4, 250)]
        [InlineData("2026-03-01 09:00:00", 30, 1, 100)]
        public void ANewServerDayOpensTheNextRewardAndTheFirstOfTheMonthRestartsTheCount(string serverTime, int claimed, int nextDay, int coins)
        {
            // Sets the server clock and a claim made one day earlier. First row: three days were
            // claimed, so the count reads 3 after start, item index 3 is day four, and claiming it
            // brings coins to 250 and the count to 4. Second row: the server day is the first of a
            // month, so the count of 30 drops to 0 on start, item 0 opens again, and claiming it
            // pays 100.
            GameServer.SetSetting("Time", serverTime);
            PrefData.DailyRewardChecked = claimed;
            PrefData.DailyRewardCheckinDate = serverTime.ToDateTime().AddDays(-1);
            Play();
            Assert.True(Badge("btnDailyReward"));
            Assert.Equal(nextDay - 1, PrefData.DailyRewardChecked);

            game.Execute("tap btnDailyReward");
            Assert.True(Tap(Menu.Instance.DailyRewardPanel.GetComponentsInChildren<DailyRewardItem>()[nextDay - 1], "button"));

            Assert.Equal(coins, PrefData.CurrentCoin);
            Assert.Equal(nextDay, PrefData.DailyRewardChecked);
            Assert.False(Badge("btnDailyReward"));
        }

        [Fact]
        public void AReachedAchievementStepIsClaimedOnceAndTheBadgeFollows()
        {
            // The stored open count of 2 becomes 3 on this start, which reaches the first step of
            // achievement 1; a craft step is also marked passed before the game loads.
            PrefData.SetInt("OPEN_TIMES", 2);
            PrefData.SetPassedAchievement(AchievementPanel.CRAFT_TIMES_PREF, 1, true);
            Play();
            Assert.Equal(3, PrefData.OpenTimes);
            Assert.True(Badge("btnAchievement"));

            game.Execute("tap btnAchievement");
            // The claimable achievement must be listed first in its container.
            AchievementItem loyal = Menu.Instance.AchievementPanel.GetComponentsInChildren<AchievementItem>().Single(i => i.Id == 1);
            Assert.Same(loyal.transform, loyal.transform.parent.GetChild(0));
            // Claiming pays 5 gems and moves the item on to its next step, shown as progress 3 of
            // 7. A second claim is refused and pays nothing.
            Assert.True(Tap(loyal, "btnClaim"));

            Assert.Equal(5, PrefData.CurrentGem);
            Assert.Contains("Open the game 7 times (3/7)", Session.Screen());
            Assert.False(Tap(loyal, "btnClaim"));
            Assert.Equal(5, PrefData.CurrentGem);

            // Once the panel closes with nothing left to claim, both the badge and DataManager
            // report no claimable achievement.
            game.Execute("key Escape");
            Assert.False(Badge("btnAchievement"));
            Assert.False(DataManager.instance.HasAchievementClaimable());
        }

        [Fact]
        public void ServerMailIsListedThenClaimedOneByOneOrAllAtOnce()
        {
            // waitForMail keeps the test from opening the mailbox before the server mail has been
            // stored as unread.
            Play(waitForMail: true);
            Assert.True(Badge("btnMailBox"));

            game.Execute("tap btnMailBox");
            // Opening the list marks the mail as read, so the badge goes.
            Assert.Equal(new[] { "Welcome, hunter!", "Supply box" }, MailTitles());
            Assert.False(Badge("btnMailBox"));

            // Claiming the selected first mail pays 2000 coins and 30 gems, and its claim button
            // then no longer taps.
            game.Execute("tap btnClaimGift");
            Assert.Equal(2000, PrefData.CurrentCoin);
            Assert.Equal(30, PrefData.CurrentGem);
            Assert.Contains("Successfully", Session.Screen());
            Assert.False(game.Tap("btnClaimGift"));

            // Claim All pays the remaining mail: coins stay at 2000, while sword spells and five
            // m1-1 materials arrive. Every saved mail is then marked claimed.
            game.Execute("tap btnClaimAll");
            Assert.Equal(2000, PrefData.CurrentCoin);
            Assert.Equal(10, PrefData.CurrentSpellsSword);
            Assert.Equal(5, DataManager.instance.OwnedMaterials.GetItem("m1-1").Count);
            Assert.All(JsonUtility.FromJson<ServerMessageData>(PrefData.MailBox).Data, m => Assert.True(m.IsClaim));
        }

        [Fact]
        public void TheTutorialTriggerIsPushedOnceAndUnlocksItsMailAtTheNextStart()
        {
            Play(waitForMail: true);
            // On the first run the tutorial trigger reaches RemoteData, but the mail it unlocks is
            // not there yet.
            Assert.True(RunUntil(() => RemoteData.Instance.TriggerKey.Contains("tutorial_done")));
            Assert.DoesNotContain("Training complete", PrefData.UnreadMail);
            game.Stop();

            // On the next start the trigger is recorded as pushed and the unlocked mail arrives.
            // It is the fourth item in the list, and claiming it gives weapon 5.
            game.Start();
            Assert.True(RunUntil(() => PrefData.UnreadMail.Contains("Training complete")));
            Assert.Contains("tutorial_done", PrefData.PushedTrigger);
            game.Execute("tap btnMailBox");
            game.Execute("tap mailBoxContainter/3");
            game.Execute("tap btnClaimGift");
            Assert.True(DataManager.instance.IsOwnedWeapon(5));
            game.Stop();

            // A third start must not push the trigger again: the pipe-separated PushedTrigger
            // still holds a single entry, and no error was logged.
            game.Start();
            Engine.Run(1f, Session.Frame);
            Assert.Single(PrefData.PushedTrigger.Split('|', StringSplitOptions.RemoveEmptyEntries));
            Assert.DoesNotContain("error", output.ToString());
        }

        [Fact]
        public void MailIsSortedNewestFirstAndDeletedOnlyAfterConfirming()
        {
            // Three player mails with single-letter titles and day-month-year times, stored in the
            // order A, B, C.
            PrefData.MailBox = "{\"Data\":[{\"ID\":\"a\",\"Title\":\"A\",\"Time\":\"10-01-2025\",\"Type\":0},"
                + "{\"ID\":\"b\",\"Title\":\"B\",\"Time\":\"15-03-2026\",\"Type\":0},{\"ID\":\"c\",\"Title\":\"C\",\"Time\":\"01-02-2026\",\"Type\":0}]}";
            Play(waitForMail: true);
            game.Execute("tap btnMailBox");
            // Keeps only the single-letter titles, so the server mail in the same list does not
            // disturb the order checks.
            string[] Mine() => MailTitles().Where(t => t.Length == 1).ToArray();
            Assert.Equal(new[] { "A", "B", "C" }, Mine());

            // The first sort tap orders newest first, giving B, C, A; a second tap returns to the
            // stored order.
            game.Execute("tap btnSort");
            Assert.Equal(new[] { "B", "C", "A" }, Mine());
            game.Execute("tap btnSort");
            Assert.Equal(new[] { "A", "B", "C" }, Mine());

            // Deleting needs confirmation: No keeps all three, and Yes removes B from both the
            // list and the saved MailBox JSON.
            game.Execute("tap mailBoxContainter/2");
            game.Execute("tap btnDeleteSelected");
            Assert.Contains("Are you sure?", Session.Screen());
            game.Execute("tap noBtn");
            Assert.Equal(new[] { "A", "B", "C" }, Mine());
            game.Execute("tap btnDeleteSelected");
            game.Execute("tap yesBtn");
            Assert.Equal(new[] { "A", "C" }, Mine());
            Assert.DoesNotContain("\"B\"", PrefData.MailBox);

            // Delete All, once confirmed, empties the list and the saved data, shows the empty-box
            // text and leaves Claim All with nothing to tap.
            game.Execute("tap btnDeleteAll");
            game.Execute("tap yesBtn");
            Assert.Empty(MailTitles());
            Assert.Contains("NO EMAIL TODAY!", Session.Screen());
            Assert.Empty(JsonUtility.FromJson<ServerMessageData>(PrefData.MailBox).Data);
            Assert.False(game.Tap("btnClaimAll"));
        }

        [Theory]
        [InlineData("1.1", true, "", "New Version", "OK", true)]
        [InlineData("1.1", false, "", "New Version", "Update Skip", true)]
        [InlineData("1.0", false, "Servers restart at noon", "Notice", "OK", false)]
        [InlineData("1.0", true, "", null, null, false)]
        public void TheServerSettingsGiveTheUpdatePromptOrTheNotice(string version, bool force, string message, string title, string buttons, bool opensStore)
        {
            // The two 1.1 rows give the update prompt: a forced update offers only OK and opens
            // the store, while an optional one offers Update and Skip. On 1.0, a message appears
            // as a notice with OK and no store, and an empty message shows no popup at all.
            GameServer.SetSetting("Version", version);
            GameServer.SetSetting("ForceUpdate", force);
            GameServer.SetSetting("Message", message);
            Play();
            Engine.Run(0.5f, Session.Frame);
            if (title == null)
            {
                Assert.Null(Popup.Instance.CurrentFrame);
                return;
            }
            Assert.Contains($"titleText \"{title}\"", Session.Screen());
            // Joins the labels of whichever confirm buttons exist, so one button yields "OK" and
            // two yield "Update Skip".
            Assert.Equal(buttons, string.Join(" ", new[] { "yesBtn", "noBtn" }
                .Select(b => Session.Find($"ConfirmPopup/{b}/tmpTitle")?.GetComponent<TMPro.TMP_Text>().text).Where(t => t != null)));

            // Pressing the first button closes the popup, and only the update prompt then asks for
            // a URL to be opened.
            game.Execute("tap yesBtn");
            Assert.Null(Popup.Instance.CurrentFrame);
            Assert.Equal(opensStore, storeOpened != null);
        }

        [Fact]
        public async System.Threading.Tasks.Task ANewerCloudCopyIsRestoredAndShownOnTheHomeScreen()
        {
            // Signs in through the Play Games platform so that its user id can key the cloud save.
            GooglePlayGames.PlayGamesPlatform platform = GooglePlayGames.PlayGamesPlatform.Activate();
            platform.Authenticate(null);
            // Uploads to the GAME_SERVER endpoint a save whose data version is one above the local
            // one, with 777 coins, three levels unlocked and the tutorial played.
            string cloud = JsonUtility.ToJson(new Sydelio.CloudData.UserData { DVerion = PrefData.DataVersion + 1, Coin = 777, UnlockedLevel = 3, PlayedTut = true });
            using (var http = new System.Net.Http.HttpClient())
            {
                await http.GetStringAsync($"{Environment.GetEnvironmentVariable("GAME_SERVER")}api/swordman/userdata/save?device={platform.GetUserId()}&data={Uri.EscapeDataString(cloud)}");
            }

            Play();
            // The newer copy replaces the local wallet. One extra frame lets the coin label
            // refresh, and the third level's button becomes usable.
            Assert.True(RunUntil(() => PrefData.CurrentCoin == 777));
            Engine.Step(Session.Frame);
            Assert.Equal("777", Session.Find("CoinInfo/txtValue").GetComponent<TMPro.TMP_Text>().text);
            Assert.True(Session.Find("Level1-3/mainButton").GetComponent<Button>().IsInteractable());
        }

        [Fact]
        public void SettingsSwitchMusicAndSoundAndHideTheDebugOptions()
        {
            Play();
            game.Execute("tap btnSetting");
            // Without developer mode, neither the utilities button nor the debug log button
            // exists.
            Assert.Null(Session.Find("btnUtilities") ?? Session.Find("btnDebugLog"));

            // Music off mutes the music AudioSource. Turning it back on and moving the slider sets
            // the volume to 0.4, compared to three decimal places.
            game.Execute("tap btnMusic");
            Assert.Contains("\"Music: OFF\"", Session.Screen());
            Assert.Equal(0f, SoundManager.instance.GetComponent<AudioSource>().volume);
            game.Execute("tap btnMusic");
            Session.Find("sliderMusic").GetComponent<Slider>().value = 0.4f;
            Assert.Equal(0.4f, SoundManager.instance.GetComponent<AudioSource>().volume, 3);

            // Sound keeps its slider value: off sets the effect volume to 0, and on restores 0.5.
            Session.Find("sliderSound").GetComponent<Slider>().value = 0.5f;
            game.Execute("tap btnSound");
            Assert.Equal(0f, SoundManager.instance.SEVolume);
            game.Execute("tap btnSound");
            Assert.Equal(0.5f, SoundManager.instance.SEVolume, 3);
        }

        [Fact]
        public void TheDeveloperCodeOpensTheUtilitiesThatWriteTheSave()
        {
            // Today's reward counts as already taken, so the home screen opens without the daily
            // badge.
            PrefData.DailyRewardChecked = 1;
            PrefData.DailyRewardCheckinDate = DateTime.Now;
            Play();
            Assert.False(Badge("btnDailyReward"));
            game.Execute("tap btnMinimodePanel");
            game.Execute("key Escape");
            game.Execute("tap btnShop");
            game.Execute("tap btnGiftcodeTab");
            // The gift code DEVELOPER turns on developer mode, after which the settings panel
            // offers the debug log and the utilities.
            game.Execute("type inputCode DEVELOPER");
            game.Execute("tap btnOK");
            Assert.True(RunUntil(() => Session.Screen().Contains("You're now Developer")));
            game.Execute("key Escape");
            game.Execute("tap btnSetting");
            game.Execute("tap btnDebugLog");
            Assert.Contains("\"Debug Log: ON\"", Session.Screen());
            Assert.True(Session.Find("DebugLogPanel(Clone)").GetComponentInChildren<Canvas>().enabled);
            game.Execute("tap btnUtilities");

            void Choose(string dropdown, int option, string button, string input = "")
            {
                Session.Find(dropdown).GetComponent<Dropdown>().value = option;
                if (input.Length > 0)
                {
                    game.Execute("type " + input);
                }
                game.Execute("tap " + button);
            }
            // Adding currency with an empty value logs a FormatException. Adding 500 coins and
            // then removing 200 leaves 300.
            Choose("dropdownCurrency", 1, "btnAddCurrency");
            Assert.Contains("! error: System.FormatException", output.ToString());
            Choose("dropdownCurrency", 1, "btnAddCurrency", "inputCurrencyValue 500");
            Choose("dropdownCurrency", 1, "btnRemoveCurrency", "inputCurrencyValue 200");
            Assert.Equal(300, PrefData.CurrentCoin);
            string material = DataManager.instance.MaterialBaseData.Datas[0].Id;
            int owned = DataManager.instance.OwnedMaterials.GetItem(material)?.Count ?? 0;
            // Material option 1 adds four of the first material in the base data, on top of
            // whatever was owned before.
            Choose("DropDownMaterial", 1, "BtnDropDownAdd", "inputNumberMat 4");
            Assert.Equal(owned + 4, DataManager.instance.OwnedMaterials.GetItem(material).Count);
            // Unlock option 2 makes every weapon in the weapon data owned.
            Choose("dropdownUnlock", 2, "btnApplyUnlock");
            Assert.All(DataManager.instance.UserWeaponData.Datas, w => Assert.True(DataManager.instance.IsOwnedWeapon(w.n_Id)));

            // Data option 3 resets the daily reward count to 0, so the badge comes back.
            Choose("dropdownDataOption", 3, "btnApplyData");
            Assert.Equal(0, PrefData.DailyRewardChecked);
            Assert.True(Badge("btnDailyReward"));

            // Called directly, AddMiniModeT2 stores the given amount under the TARGET2_AMOUNT
            // season key.
            Session.Find("utilitiesPanel").GetComponent<UtilitiesPanel>().AddMiniModeT2(3);
            Assert.Equal(3, PrefData.GetCurrentSeasonAmount("TARGET2_AMOUNT"));
            Assert.Contains(DebugLogPanel.Instance.GetComponentsInChildren<TMPro.TMP_Text>(true), t => t.text.EndsWith(" Debug log on"));
        }
    }
}
