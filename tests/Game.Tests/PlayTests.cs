/*
 * Drives the whole game through its on-screen buttons and checks what a run does: the battle
 * screen it builds, pause, the gem and video revive prices, coins kept on game over, win rewards
 * and unlocks, the mini mode's timer and rating prompt, and the scrolling river. StartLevel and
 * StartMiniMode reach the Playing state by tapping from the home screen. Die repeatedly deals the
 * hero's whole HP as damage until the hero is dead. Play is a small bot that presses direction and
 * attack buttons every 0.1 s of game time until the run leaves Playing, an optional predicate
 * holds, or 1500 steps pass. PrefData values that a test needs are set before the game is started.
 */
using System;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PlayTests : GameTest
    {
        public PlayTests() : base(server: false)
        {
        }

        /// <summary>
        /// An expression-bodied property, so every use reads the singleton again and always gets
        /// the hero of the current run, including after a replay.
        /// </summary>
        private static PlayerController Hero => PlayerController.Instance;

        /// <summary>
        /// Reads a TextMeshPro label first and falls back to the legacy UI Text component, because
        /// the HUD uses both kinds of label.
        /// </summary>
        private static string Text(string path) => Session.Find(path).GetComponent<TMP_Text>()?.text ?? Session.Find(path).GetComponent<Text>().text;

        /// <summary>
        /// The mini result panel shows its state as an image, so the sprite name identifies it; the
        /// tests below expect "pauseSprite", "timeupSprite" and "completeSprite".
        /// </summary>
        private static string Title() => Session.Find("MiniResultPanel/imgTitle").GetComponent<Image>().sprite.name;

        /// <summary>From the home screen: the story map's level, then Start Battle.</summary>
        private void StartLevel(string level = "Level1-1")
        {
            game.Start();
            // Taps the level's button on the story map, then Start Battle, then waits 2 s of game
            // time so the battle scene is in place before any assert runs.
            Run($"tap {level}/mainButton", "tap btnStartBattle", "wait 2");
        }

        private void StartMiniMode()
        {
            // Set before game.Start so that the value is already in effect when the mini-mode run
            // begins.
            PrefData.ImmortalMode = true;
            game.Start();
            Run("tap btnMinimodePanel", "tap btnDefendMode", "tap btnStartBattle", "wait 2");
        }

        /// <summary>An enemy's hit that takes all the hero's HP, then the wait for the revive offer.</summary>
        private void Die()
        {
            // Repeats the full-HP hit, with one engine frame after each, because a single hit is
            // not assumed to kill. The 200-frame cap keeps a hero who never dies from hanging the
            // test, and the asserts that follow then fail instead.
            for (int i = 0; i < 200 && !Hero.IsDead; i++)
            {
                Hero.TakeDamage(Hero.HP);
                Engine.Step(Session.Frame);
            }
            game.Execute("wait 1.5");
        }

        /// <summary>
        /// The button path is the assert message, so a failed tap names the button that could not
        /// be pressed.
        /// </summary>
        private void Press(string button) => Assert.True(game.Tap(button), button);

        /// <summary>Plays with the on-screen buttons: picks up loot, fights the nearest enemy, then takes the gate.</summary>
        private void Play(Func<bool> done = null)
        {
            // Stops at whichever comes first: the game leaving Playing (win, game over or pause),
            // the done predicate returning true, or 1500 steps. At 0.1 s per step that is at most
            // about 150 s of game time.
            for (int step = 0; step < 1500 && Global.Instance.GameState == GameState.Playing && !(done?.Invoke() ?? false); step++)
            {
                float x = Hero.transform.position.x;
                // Measures horizontal distance only, since the hero can only be steered left or
                // right.
                float Away(Component c) => Mathf.Abs(c.transform.position.x - x);
                // Only active dropped items lying below y 0.1 are counted. The nearest one is
                // taken.
                Component loot = GameManager.Instance.DropItemsTran.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.position.y < 0.1f).OrderBy(Away).FirstOrDefault();
                // Scans every object for an Enemy that is active and alive and takes the one
                // nearest the hero.
                Component enemy = Engine.AllObjects().Select(g => g.GetComponent<Enemy>()).Where(e => e && e.gameObject.activeInHierarchy && !e.IsDead).OrderBy(Away).FirstOrDefault();
                // Not sorted by distance: the first active gate that is not an AutoTranferArea is
                // used.
                Component gate = Engine.AllObjects().Select(g => g.GetComponent<LevelGate>()).FirstOrDefault(g => g && g.gameObject.activeInHierarchy && g.Type != GateType.AutoTranferArea);
                // Priority is loot, then an enemy, then the gate. With none of them, goal is null
                // and dx falls back to 0, so the step only lets time pass.
                Component goal = loot ?? enemy ?? gate;
                float dx = goal ? goal.transform.position.x - x : 0;
                string toward = dx >= 0 ? "btnRight" : "btnLeft";
                // fight is true only when the chosen goal really is a live enemy, not just when
                // both are null.
                bool fight = goal == enemy && enemy;
                // Once the gate is the goal and its GetInsideButton is on screen, entering takes
                // precedence over moving.
                if (goal == gate && Session.Find("GetInsideButton"))
                {
                    Press("GetInsideButton");
                }
                else if (Mathf.Abs(dx) > (fight ? 1.2f : 0.2f) && Hero.MoveDirection != Mathf.Sign(dx))
                {
                    Press(toward);
                }
                else if (Mathf.Abs(dx) <= (fight ? 1.2f : 0.2f) && Hero.MoveDirection != 0)
                {
                    Press(Hero.MoveDirection > 0 ? "btnRight" : "btnLeft");
                }
                else if (fight && Hero.MoveDirection == 0)
                {
                    // localScale.x gives the way the hero faces. When it does not match the
                    // enemy's side, two presses start and then stop a step toward the enemy, which
                    // leaves the hero turned to face it before attacking.
                    if (Hero.transform.localScale.x != Mathf.Sign(dx))
                    {
                        Press(toward);
                        Press(toward);
                    }
                    Press("btnAttack1");
                }
                Engine.Run(0.1f, Session.Frame);
            }
        }

        [Fact]
        public void StartBattleBuildsTheLevelFromItsDataAndSwitchesToThePlayScreen()
        {
            StartLevel();

            Assert.Equal(GameState.Playing, Global.Instance.GameState);
            Assert.Null(Session.Find("HomeScene"));
            Assert.Equal(6.5f, Camera.main.orthographicSize, 3);
            MapInformation map = Resources.Load<MapInformation>("Data/MapData/level1-1");
            Transform level = Session.Find("levelRoot/Map 1-1").transform;
            Assert.Equal(map.Sections.Count, level.childCount);
            Assert.Equal(map.Sections[0].Enemies.Select(e => e.Id.ToString()), level.GetChild(0).GetComponentsInChildren<Enemy>().Select(e => e.name));
            Assert.NotNull(level.GetChild(level.childCount - 1).Find("FinishGate"));
            Assert.NotNull(Session.Find("BackgroundManager/Z1BG(Clone)"));
            Assert.Equal(("1", "1", "0"), (Text("IngamePanel/txtZone"), Text("IngamePanel/txtLevel"), Text("CollectUI/_txtValue")));
            Assert.Null(Session.Find("CountDownTimer") ?? Session.Find("BossHPBar"));
            Assert.DoesNotContain("error", output.ToString());
        }

        [Fact]
        public void PauseFreezesTheRunShowsTheMissionsAndSettingsAndResumesOnATap()
        {
            StartLevel();

            game.Execute("tap btnPause");
            Assert.IsType<GamePausePanel>(MenuEndGame.Instance.CurrentFrame);
            Assert.Equal((GameState.Pausing, 0f), (Global.Instance.GameState, Time.timeScale));
            Assert.Equal(3, Session.Find("GamePausePanel/missionListContainer").transform.childCount);
            game.Execute("tap btnSetting");
            Assert.Contains("btnMusic", Session.Screen());
            game.Execute("key Escape");
            Assert.IsType<GamePausePanel>(MenuEndGame.Instance.CurrentFrame);

            game.Execute("tap btnResume");
            Assert.Equal("TAP TO CONTINUE", Text("GameResumePanel/txtCount"));
            game.Execute("tap MenuEndGame/background");
            Assert.IsType<IngamePanel>(MenuEndGame.Instance.CurrentFrame);
            Assert.Equal((GameState.Playing, 1f), (Global.Instance.GameState, Time.timeScale));
        }

        [Theory]
        [InlineData("btnReplay", true)]
        [InlineData("btnHome", false)]
        public void ReplayAndHomeFromThePauseMenuAskFirst(string button, bool preBattle)
        {
            StartLevel();
            Run("tap btnPause", "tap " + button);
            Assert.Equal("Are you sure?", Text("ConfirmPopup/contentText"));

            Run("tap yesBtn", "wait 2");

            Assert.Equal(GameState.HomeUIs, Global.Instance.GameState);
            Assert.Null(Session.Find("Ingame"));
            Assert.Equal(9.6f, Camera.main.orthographicSize, 3);
            Assert.Equal(preBattle, Menu.Instance.CurrentFrame is EquipmentPanel);
        }

        [Theory]
        [InlineData(20, "btnGem", 15, true)]
        [InlineData(14, "btnGem", 9, false)]
        [InlineData(4, "btnVideoAds", 4, false)]
        public void RevivesCostFiveGemsOrAVideoThenFifteenGemsAndOtherwiseTheRunIsOver(int gems, string firstRevive, int gemsLeft, bool secondRevive)
        {
            PrefData.UpdateGem(gems);
            StartLevel();
            Die();
            Assert.Contains("5", Text("GameRevivePanel/txtGemValue"));
            Assert.Equal(gems >= 5, Session.Find("btnGem").GetComponent<Button>().interactable);
            game.Execute("tap " + firstRevive);
            Assert.Equal((gemsLeft, GameState.Playing, Hero.MaxHP), (PrefData.CurrentGem, Global.Instance.GameState, Hero.HP));

            Die();
            Assert.Contains("15", Text("GameRevivePanel/txtGemValue"));
            Assert.False(game.Tap("btnVideoAds"));
            Assert.Equal(secondRevive, game.Tap("btnGem"));
            // A successful revive needs only a short wait. A refused one waits 5 s, after which
            // the test expects the revive offer to have given way to game over.
            game.Execute(secondRevive ? "wait 0.5" : "wait 5");
            if (secondRevive)
            {
                Assert.Equal((0, GameState.Playing), (PrefData.CurrentGem, Global.Instance.GameState));
                Die();
            }

            Assert.IsType<GameOverPanel>(MenuEndGame.Instance.CurrentFrame);
            Assert.Equal(GameState.GameOver, Global.Instance.GameState);
        }

        [Fact]
        public void GameOverKeepsTheCollectedCoinsAndReplayOpensTheLevelAgain()
        {
            StartLevel();
            // Plays only until the coin counter leaves "0", so the death happens with some coins
            // collected.
            Play(() => Text("CollectUI/_txtValue") != "0");
            int coins = int.Parse(Text("CollectUI/_txtValue"));
            Die();
            // RunUntil waits for the game-over panel. The extra 0.1 s lets the game settle before
            // the wallet is compared with the HUD count.
            Assert.True(RunUntil(() => MenuEndGame.Instance.CurrentFrame is GameOverPanel));
            game.Execute("wait 0.1");
            Assert.Equal(coins, PrefData.CurrentCoin);

            Run("tap btnReplay", "wait 2");

            Assert.Equal(1f, Time.timeScale);
            Assert.IsType<EquipmentPanel>(Menu.Instance.CurrentFrame);
            Assert.Equal(coins, PrefData.CurrentCoin);
        }

        [Fact]
        public void WinningGrantsTheRewardsUpdatesTheMissionsUnlocksTheNextLevelAndNextOpensIt()
        {
            StartLevel();
            Play();

            Assert.IsType<GameWinPanel>(MenuEndGame.Instance.CurrentFrame);
            int coins = int.Parse(Text("GameWinPanel/txtCoin"));
            Assert.Equal((coins, 2), (PrefData.CurrentCoin, PrefData.UnlockedLevel));
            SMMission kills = DataManager.instance.MissionData.ListMissionData[0].ListLevelMission[0].ListMission.First(m => m.Type == SMMissionType.Kill);
            Assert.Equal(Math.Min(GameStats.instance.GetKillNumber(kills.TargetId), kills.TargetAmount), kills.CurrentAmount);
            var won = Hero.collectedDropItems.ToDictionary(m => m.Id, m => m.Count);
            Assert.All(won, m => Assert.Equal(m.Value, DataManager.instance.OwnedMaterials.GetItem(m.Key).Count));

            game.Execute("tap btnX2Reward");
            Assert.Equal((2 * coins).ToString(), Text("GameWinPanel/txtCoin"));
            Assert.Equal(2 * coins, PrefData.CurrentCoin);
            Assert.All(won, m => Assert.Equal(2 * m.Value, DataManager.instance.OwnedMaterials.GetItem(m.Key).Count));
            Assert.Null(Session.Find("btnX2Reward"));

            Run("tap btnNext", "wait 2");
            Assert.Contains("Level 2", Text("leftEquipmentPanel/label"));
            Assert.DoesNotContain("error", output.ToString());
        }

        [Theory]
        [InlineData(1, 2, 1, "Level2-1")]
        [InlineData(4, 4, 10, "Level4-10")]
        public void WinningAZonesLastLevelOpensTheNextZoneOrKeepsTheLastOneOpen(int zone, int unlockedZone, int unlockedLevel, string open)
        {
            PrefData.ImmortalMode = true;
            (PrefData.UnlockedZone, PrefData.UnlockedLevel, PrefData.CurrentZone, PrefData.CurrentLevel) = (zone, 10, zone, 10);
            StartLevel($"Level{zone}-10");
            Play();

            Assert.IsType<GameWinPanel>(MenuEndGame.Instance.CurrentFrame);
            Assert.Equal((unlockedZone, unlockedLevel), (PrefData.UnlockedZone, PrefData.UnlockedLevel));
            Run("tap btnHome", "wait 2");
            // The home map opens on the first zone, so btnNextZone is tapped unlockedZone - 1
            // times to reach the page that holds the level to check.
            Run(Enumerable.Repeat("tap btnNextZone", unlockedZone - 1).ToArray());
            Assert.True(Session.Find(open + "/mainButton").GetComponent<Button>().IsInteractable());
        }

        [Fact]
        public void MiniModeRunsAgainstItsTimerPausesIntoItsPanelAndEndsWhenTimeIsUp()
        {
            StartMiniMode();
            MiniModeSeason season = DataManager.instance.CurrentSeason;
            Assert.Equal($"0/{season.Target1No}", Text("CollectUI/_txtValue"));
            Assert.InRange(TimeSpan.ParseExact(Text("CountDownTimer/txtTime"), @"mm\:ss", null).TotalSeconds, season.DefendDuration - 3, season.DefendDuration - 1);
            Assert.NotNull(Session.Find("BackgroundManager/MINI1BG(Clone)"));

            game.Execute("tap btnPause");
            Assert.Equal("pauseSprite", Title());
            Run("tap btnResume", "tap MenuEndGame/background");
            Assert.Equal(GameState.Playing, Global.Instance.GameState);

            game.Execute($"wait {season.DefendDuration}");
            Assert.Equal("timeupSprite", Title());
            Assert.Equal((GameState.WinGame, 0f), (Global.Instance.GameState, Time.timeScale));
            game.Execute("tap btnPause");
            Assert.Equal("timeupSprite", Title());
            Assert.Null(Session.Find("btnResume"));

            Run("tap btnHome", "wait 2");
            Assert.Equal(GameState.HomeUIs, Global.Instance.GameState);
            Assert.Null(Popup.Instance.CurrentFrame);
        }

        [Fact]
        public void AMiniModeRunThatCollectsTheTargetCompletesAndCountsAClear()
        {
            StartMiniMode();
            Play();

            Assert.Equal("completeSprite", Title());
            Assert.Equal(1, PrefData.MiniModeClearTimes);
            Assert.Equal(DataManager.instance.CurrentSeason.Target1No, PrefData.GetCurrentSeasonAmount("TARGET1_AMOUNT"));
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void EveryFifthMiniResultAsksForARatingUntilItIsDone(bool done, bool asked)
        {
            PrefData.RatePopupDone = done;
            StartMiniMode();
            for (int run = 1; run <= 5; run++)
            {
                Assert.Null(Session.Find("RatePopup(Clone)"));
                game.Execute($"wait {DataManager.instance.CurrentSeason.DefendDuration}");
                Assert.Equal("timeupSprite", Title());
                if (run < 5)
                {
                    Run("tap btnReplay", "wait 2", "tap btnStartBattle", "wait 2");
                }
            }
            Assert.Equal(asked, Session.Find("RatePopup(Clone)") != null);
        }

        [Fact]
        public void RiverFollowsTheCameraAndScrollingStopsAtGameOver()
        {
            StartLevel();
            Transform river = Session.Find("River").transform;
            Rigidbody2D water = Session.Find("River/BG1Ren").GetComponent<Rigidbody2D>();

            Run("tap btnRight", "tap btnRight");
            Assert.Equal((Camera.main.transform.position.x, -3f), (river.position.x, river.position.y));
            Assert.Equal(-2f, water.velocity.x);

            Die();
            game.Execute("wait 5");
            Assert.Equal(GameState.GameOver, Global.Instance.GameState);
            Assert.Equal(0f, water.velocity.x);
        }
    }
}
