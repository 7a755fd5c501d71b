/*
 * Checks the home and pre-battle screens: which levels and zones the story map unlocks and marks,
 * how a chosen level opens the equipment panel and starts a story battle, and how swords fill or
 * swap slots. It also checks saving the chosen hero and pet, the mini-mode season panel and its
 * chest claim, and spending special-zone tickets. TapCard finds a card by its name label and taps
 * the mainButton beside it; BorderedCard reads the name next to the selection border. Most tests
 * set PrefData before game.Start so the map is built from those values.
 */
using System.Collections.Generic;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PreBattleTests : GameTest
    {
        public PreBattleTests() : base(server: false)
        {
        }

        /// <summary>
        /// Reads TextMeshPro labels only. A path that holds only a legacy Text component makes this
        /// throw.
        /// </summary>
        private static string Text(string path) => Session.Find(path).GetComponent<TMP_Text>().text;

        /// <summary>Taps the card (sword, hero or pet) whose name label reads cardName.</summary>
        private void TapCard(string cardName)
        {
            // The null-conditional skips "name" objects that have no TextMeshPro label. The button
            // is a sibling of the label under the same card, and the 0.5 s wait lets the selection
            // take effect.
            GameObject label = Session.Find("name", g => g.GetComponent<TMP_Text>()?.text == cardName);
            label.transform.parent.Find("mainButton").GetComponent<Button>().Tap();
            game.Execute("wait 0.5");
        }

        private static string BorderedCard() => Session.Find("selectedBorder").transform.parent.Find("name").GetComponent<TMP_Text>().text;

        [Fact]
        public void StoryMapShowsUnlocksStarsAndTheBossLevelAndRefusesLockedLevels()
        {
            PrefData.UnlockedZone = 2;
            PrefData.UnlockedLevel = 3;
            // Instantiate gives a copy of the mission asset, so the loaded asset itself is not
            // changed. Completing the first two missions of level 1 is what makes the map read
            // "Stars 2/30".
            SMMapMissionData missions = Object.Instantiate(Resources.Load<SMMapMissionData>("Data/MissionData"));
            List<SMMission> first = missions.ListMissionData[0].ListLevelMission[0].ListMission;
            first[0].CurrentAmount = first[0].TargetAmount;
            first[1].CurrentAmount = first[1].TargetAmount;
            PrefData.SetMapMission(1, JsonUtility.ToJson(missions.ListMissionData[0]));
            game.Start();

            Assert.Equal("Stars 2/30", Text("MapSelection/txtZoneStars"));
            Assert.NotNull(Session.Find("Level1-10/bossIcon"));
            Assert.Null(Session.Find("Level1-9/bossIcon"));

            // Zone 2 is unlocked up to level 3. Level 4 refuses the tap and opens no menu frame.
            // Zone 3 is labelled locked, and both its level and special buttons are disabled.
            game.Execute("tap btnNextZone");
            Assert.Equal("Frozen River", Text("MapSelection/txtZoneName"));
            Assert.True(Session.Find("Level2-3/mainButton").GetComponent<Button>().IsInteractable());
            Assert.False(game.Tap("Level2-4/mainButton"));
            Assert.Null(Menu.Instance.CurrentFrame);

            game.Execute("tap btnNextZone");
            Assert.Equal("Icy Cave (Locked)", Text("MapSelection/txtZoneName"));
            Assert.False(Session.Find("Level3-1/mainButton").GetComponent<Button>().IsInteractable());
            Assert.False(Session.Find("Special3/mainButton").GetComponent<Button>().IsInteractable());
        }

        [Fact]
        public void HeroStandingOnTheBossLevelHidesItsMark()
        {
            // With the hero standing on level 10, its marker takes the place of the boss icon.
            PrefData.UnlockedLevel = 10;
            PrefData.CurrentLevel = 10;
            game.Start();

            Assert.NotNull(Session.Find("Level1-10/unLockedGroup/currentCharacter"));
            Assert.Null(Session.Find("Level1-10/bossIcon"));
        }

        [Fact]
        public void ChosenLevelShowsItsMissionsAndStartBattlePlaysItInStoryMode()
        {
            PrefData.UnlockedLevel = 3;
            game.Start();
            // The right panel is found with includeInactive true while still hidden, so its size
            // can be compared before and after the panel opens.
            RectTransform right = (RectTransform)Session.Find("Menu").GetComponentInChildren<EquipmentPanel>(true).transform.Find("rightPanel");
            Vector2 size = right.rect.size;

            game.Execute("tap Level1-2/mainButton");

            Assert.Equal(size, right.rect.size);
            Assert.IsType<EquipmentPanel>(Menu.Instance.CurrentFrame);
            Assert.Equal("Zone 1 : Forest\n<size=80%>Level 2</size>", Text("leftEquipmentPanel/label"));
            SMLevelMission level = DataManager.instance.MissionData.ListMissionData[0].ListLevelMission[1];
            // The first monster's quantity label must match the text given by GetQuantity(false)
            // for that mission.
            Assert.Equal(level.ListMission[0].GetQuantity(false), Text("Monster1/quantity"));
            Assert.Equal("100", Text("EquipmentPanel/txtHP"));
            Assert.DoesNotContain("error", output.ToString());

            game.Execute("tap btnStartBattle");

            Assert.Equal(GameMode.StoryMode, Global.Instance.GameMode);
            Assert.Equal(GameState.Playing, Global.Instance.GameState);
            // Starting the battle records the chosen level, zone 1 level 2, as current.
            Assert.Equal((1, 2), (PrefData.CurrentZone, PrefData.CurrentLevel));
        }

        [Fact]
        public void APanelOpenedWithoutALevelAfterAClosedOneStartsTheSavedLevel()
        {
            PrefData.UnlockedLevel = 3;
            game.Start();
            // Escape closes the panel opened for level 2. Opening the panel with no level then
            // starts the saved level 1-1, so the earlier choice of level 2 must not have been
            // kept.
            Run("tap Level1-2/mainButton", "key Escape");

            Menu.Instance.ShowEquipmentPanel();
            game.Execute("tap btnStartBattle");

            Assert.Equal((GameState.Playing, 1, 1), (Global.Instance.GameState, PrefData.CurrentZone, PrefData.CurrentLevel));
        }

        [Theory]
        [InlineData("btnEquiptSword1", "Rapier", 3, 6)]
        [InlineData("btnEquiptSword1", "Boomerang", 6, 1)]
        [InlineData("btnEquiptSword2", "Basic Sword", 6, 1)]
        [InlineData("btnEquiptSword2", "Rapier", 1, 3)]
        public void ChosenSwordFillsItsSlotOrSwapsWithTheOtherSlot(string slot, string sword, int sword1, int sword2)
        {
            game.Start();
            DataManager.instance.SaveWeaponOwned(3);
            game.Execute("tap Level1-1/mainButton");
            game.Execute("tap " + slot);

            TapCard(sword);

            Assert.Equal(sword, BorderedCard());
            Assert.Equal((sword1, sword2), (PrefData.CurrentSword1, PrefData.CurrentSword2));
            game.Execute("tap btnEquip");
            Assert.IsType<EquipmentPanel>(Menu.Instance.CurrentFrame);
            // The slot images are expected to use sprites named sword_{id}_1.
            Assert.Equal($"sword_{sword1}_1", Session.Find("imgSword1").GetComponent<Image>().sprite.name);
            Assert.Equal($"sword_{sword2}_1", Session.Find("imgSword2").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void ChosenHeroAndPetAreSavedAndShown()
        {
            // Only the first two entries of the hero list and of the pet list get currentLevel 0
            // before they are saved. The third entry of each is expected not to appear in the
            // chooser.
            GListCharacterData heroes = Object.Instantiate(Resources.Load<GCharacterData>("Data/CharacterData")).ListData;
            heroes.Datas[0].currentLevel = 0;
            heroes.Datas[1].currentLevel = 0;
            PrefData.OwnedCharacterData = JsonUtility.ToJson(heroes);
            PrefData.CurrentCharacter = 1;
            GListPetData pets = Object.Instantiate(Resources.Load<GPetData>("Data/PetData")).ListData;
            pets.Datas[0].currentLevel = 0;
            pets.Datas[1].currentLevel = 0;
            PrefData.OwnedPetData = JsonUtility.ToJson(pets);
            game.Start();
            game.Execute("tap Level1-1/mainButton");

            game.Execute("tap btnSelectCharacter");
            Assert.Null(Session.Find("name", g => g.GetComponent<TMP_Text>().text == heroes.Datas[2].Name));
            TapCard(heroes.Datas[1].Name);
            Assert.Equal(heroes.Datas[1].Name, BorderedCard());
            game.Execute("tap btnEquip");

            Assert.Equal(2, PrefData.CurrentCharacter);
            Assert.NotNull(Session.Find("EquipmentPanel/characterParent/character_2_1(Clone)"));
            // The damage shown must be the first LevelInfors entry of the chosen hero.
            Assert.Equal(heroes.Datas[1].LevelInfors[0].Dmg.ToString(), Text("EquipmentPanel/txtDmg"));

            game.Execute("tap btnSelectPet");
            Assert.Null(Session.Find("name", g => g.GetComponent<TMP_Text>().text == pets.Datas[2].Name));
            TapCard(pets.Datas[1].Name);
            Assert.Equal(pets.Datas[1].Name, BorderedCard());
            // Unlike the hero, the pet is saved as soon as its card is tapped, with no Equip tap.
            Assert.Equal(2, PrefData.CurrentPetID);
            Assert.DoesNotContain("error", output.ToString());
        }

        [Theory]
        [InlineData("btnDefendMode", MiniModeType.DEFEND, "Cuisine Sprint")]
        [InlineData("btnMatrixMode", MiniModeType.MATRIX, "Sky Labyrinth")]
        [InlineData("btnJumpQuestMode", MiniModeType.JUMPQUEST, "Frosty Leap")]
        public void MiniModeShowsTheSeasonAndPlaysTheChosenMode(string button, MiniModeType mode, string title)
        {
            game.Start();
            game.Execute("tap btnMinimodePanel");
            MiniModeSeason season = DataManager.instance.CurrentSeason;
            // The date range shows the start as dd/MM and the end as dd/MM/yyyy, both taken from
            // the season data.
            Assert.Equal($"{System.Convert.ToDateTime(season.FromDate):dd/MM} - {System.Convert.ToDateTime(season.ToDate):dd/MM/yyyy}", Text("txtDateRemain"));
            Assert.Equal($"0/{season.Target2No}", Text("txtTarget2"));

            game.Execute("tap " + button);

            Assert.IsType<EquipmentPanel>(Menu.Instance.CurrentFrame);
            Assert.Equal(title, Text("miniModeDescription/txtLevel"));
            Assert.Null(Session.Find("leftPanel"));

            game.Execute("tap btnStartBattle");

            Assert.Equal(GameMode.MiniMode, Global.Instance.GameMode);
            Assert.Equal(mode, Menu.Instance.MinimodePanel.currentMode);
            Assert.Equal(GameState.Playing, Global.Instance.GameState);
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(5, true)]
        public void SeasonChestIsClaimedOnlyWhenAllTargetsAreMet(int overTarget2, bool claimable)
        {
            game.Start();
            // UpdateCurrentSeason runs before CurrentSeason is read, so the amounts are added to
            // the season the panel will show.
            DataManager.instance.UpdateCurrentSeason();
            MiniModeSeason season = DataManager.instance.CurrentSeason;
            PrefData.AddCurrentSeasonAmount("TARGET1_AMOUNT", season.Target1No);
            PrefData.AddCurrentSeasonAmount("TARGET2_AMOUNT", season.Target2No - 1 + overTarget2);
            PrefData.AddCurrentSeasonAmount("TARGET3_AMOUNT", season.Target3No);
            game.Execute("tap btnMinimodePanel");

            Assert.Equal(claimable, game.Tap("btnClaim"));
            game.Execute("wait 0.5");

            if (claimable)
            {
                Assert.IsType<OpenChestPopup>(Popup.Instance.CurrentFrame);
                Assert.Contains(DataManager.instance.GetChestInfo(season.Reward.RewardId).Name, Session.Screen());
                Assert.Equal($"{overTarget2 - 1}/{season.Target2No}", Text("txtTarget2"));
                Assert.Equal($"0/{season.Target1No}", Text("txtTarget1"));
                Assert.False(game.Tap("btnClaim"));
            }
            else
            {
                Assert.Null(Popup.Instance.CurrentFrame);
                Assert.Equal(season.Target1No, PrefData.GetCurrentSeasonAmount("TARGET1_AMOUNT"));
            }
        }

        [Fact]
        public void WithNoCurrentSeasonTheMiniModeSaysSeasonEnded()
        {
            game.Start();
            // The private _data is replaced with a MiniModeData holding a single season that has
            // already ended. This leaves no current season, so the panel shows placeholders and
            // refuses both play and claim.
            MiniModeData past = ScriptableObject.CreateInstance<MiniModeData>();
            past.ListSeason.Add(new MiniModeSeason { SeasonId = 9, FromDate = "2020-01-01 00:00:00", ToDate = "2020-02-01 00:00:00" });
            Set(DataManager.instance, "_data", past);

            game.Execute("tap btnMinimodePanel");

            Assert.Equal("Season ended", Text("txtDateRemain"));
            Assert.Equal("???/???", Text("txtTarget1"));
            Assert.False(game.Tap("btnDefendMode"));
            Assert.False(game.Tap("btnClaim"));
            game.Execute("tap btnMatrixModeInfo");
            Assert.Equal("Season ended", Text("rewardDialog/txtTarget"));
        }

        [Theory]
        [InlineData(2, 1, 1, 1)]
        [InlineData(0, 1, 0, 0)]
        public void SpecialZonePlaySpendsATicketPurchasedOnesFirst(int purchased, int free, int purchasedLeft, int freeLeft)
        {
            game.Start();
            PrefData.SetSpecialPurchasedTicket(ZoneName.Forest, purchased);
            PrefData.SetSpecialGiveTicket(ZoneName.Forest, free);

            game.Execute("tap Special1/mainButton");
            Assert.IsType<EquipmentPanel>(Menu.Instance.CurrentFrame);
            Assert.Null(Session.Find("leftPanel"));
            game.Execute("tap btnStartBattle");

            Assert.Equal((GameMode.SpecialMode, ZoneName.Forest), (Global.Instance.GameMode, Global.Instance.zoneClicked));
            Assert.Equal(GameState.Playing, Global.Instance.GameState);
            Assert.Equal(purchasedLeft, PrefData.GetSpecialPurchasedTicket(ZoneName.Forest));
            Assert.Equal(purchasedLeft + freeLeft, PrefData.GetTotalSpecialTicket(ZoneName.Forest));
        }

        [Fact]
        public void SpecialZoneWithNoTicketLeftIsRefused()
        {
            game.Start();
            // With the free tickets set to 0 and none bought, the tap shows the refusal text,
            // opens no panel and leaves story mode in place. A direct MinusPlaySpecialTimes call
            // also returns false.
            PrefData.SetSpecialGiveTicket(ZoneName.Forest, 0);

            game.Execute("tap Special1/mainButton");

            Assert.Contains("No ticket left", Session.Screen());
            Assert.Null(Menu.Instance.CurrentFrame);
            Assert.Equal(GameMode.StoryMode, Global.Instance.GameMode);
            Assert.False(PrefData.MinusPlaySpecialTimes(ZoneName.Forest));
        }
    }
}
