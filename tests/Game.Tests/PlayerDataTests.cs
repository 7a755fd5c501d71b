/*
 * Checks how the player profile is set up and kept. It covers the defaults of a fresh start, the
 * intro that leads into the tutorial, and a second StartGame that reloads saved weapon levels,
 * skins, mission progress and unlocks. It also checks the wallet, whose balances stop at zero
 * while spending is still counted. Values the startup has to see are written to PrefData before
 * StartGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerDataTests : SceneTest
    {
        [Fact]
        public void FreshProfileGetsTheStartingHeroSwordOneSlotsMapAndMissions()
        {
            // A fresh profile starts with hero 1 and sword 1. Sword 6 is equipped in the second
            // slot without being owned, and ownership of it comes only after the tutorial (see the
            // next-but-one test).
            StartGame();
            DataManager data = DataManager.instance;

            Assert.Equal(1, PrefData.CurrentCharacter);
            Assert.True(data.OwnedCharacterData.GetCharacter(1).IsOwn);
            Assert.True(data.IsOwnedWeapon(1));
            Assert.False(data.IsOwnedWeapon(6));
            Assert.Equal(6, PrefData.CurrentSword2);
            Assert.Equal(6, data.CurrentSword2.n_Id);
            Assert.True(data.MapData.ListMap[0].LevelInfomation[0].Unlocked);
            Assert.False(data.MapData.ListMap[0].LevelInfomation[1].Unlocked);
            Assert.False(data.MapData.ListMap[1].Unlocked);
            Assert.True(PrefData.HasMapMission(1));
            // The first two weapon entries must be 6 and 1. Sorting them in descending order makes
            // the check independent of the order in which they were stored.
            Assert.Equal(new[] { 6, 1 }, data.UserWeaponData.Datas.Take(2).Select(w => w.n_Id).OrderByDescending(i => i));
        }

        [Fact]
        public void ANewPlayerSeesTheIntroThenEntersTheTutorial()
        {
            StartGame();
            Assert.True(Object.FindObjectOfType<CanvasIntro>() != null);

            // Eight seconds of game time let the intro finish and hand over to the tutorial run.
            Engine.Run(8f, Host.Session.Frame);

            Assert.Equal(GameMode.Tutorial, Global.Instance.GameMode);
            Assert.Equal(GameState.Playing, Global.Instance.GameState);
        }

        [Fact]
        public void FreshProfileThatPlayedTheTutorialAlsoOwnsSwordSix()
        {
            PrefData.PlayedTutorial = true;

            StartGame();

            Assert.True(DataManager.instance.IsOwnedWeapon(6));
        }

        [Fact]
        public void SavedProfileGetsItsLevelsSkinsMapAndMissionProgressBack()
        {
            PrefData.PlayedTutorial = true;
            StartGame();
            DataManager data = DataManager.instance;
            data.OwnedWeapons.UpdateWeapon(1, 3);
            CharacterInfor hero = data.OwnedCharacterData.GetCharacter(1);
            int skin = hero.ListSkin[1].Id;
            PrefData.UpdateCoin(hero.ListSkin[1].Cost);
            data.UnlockCharacterSkin(1, skin, SMCurreny.Coin);
            data.SaveCurrentSkin(1, skin);
            // The saved mission JSON gets an extra mission and an extra level-mission entry. The
            // reload must still put progress 2 back into the first mission, so stored lists longer
            // than the data must not break loading.
            data.MissionData.ListMissionData[0].ListLevelMission[0].ListMission[0].CurrentAmount = 2;
            data.SaveAllMissionData();
            SMMissionData saved = JsonUtility.FromJson<SMMissionData>(PrefData.GetMapMission(1));
            saved.ListLevelMission[0].ListMission.Add(new SMMission());
            saved.ListLevelMission.Add(new SMLevelMission());
            PrefData.SetMapMission(1, JsonUtility.ToJson(saved));
            PrefData.UnlockedZone = 2;
            PrefData.UnlockedLevel = 3;

            StartGame();
            data = DataManager.instance;

            // Counts both StartGame calls in this test.
            Assert.Equal(2, PrefData.OpenTimes);
            Assert.Equal(3, data.GetWeaponDataWithID(1).currentLevel);
            Assert.Equal(skin, data.OwnedCharacterData.GetCharacter(1).CurrentSkinId);
            Assert.Equal(2, data.MissionData.ListMissionData[0].ListLevelMission[0].ListMission[0].CurrentAmount);
            // UnlockedZone 2 and UnlockedLevel 3 unlock every level of zone 1 and levels 1 to 3 of
            // zone 2. Index 2 is the third level, and index 3 stays locked.
            Assert.All(data.MapData.ListMap[0].LevelInfomation, l => Assert.True(l.Unlocked));
            Assert.True(data.MapData.ListMap[1].LevelInfomation[2].Unlocked);
            Assert.False(data.MapData.ListMap[1].LevelInfomation[3].Unlocked);
        }

        [Fact]
        public void WalletNeverGoesBelowZeroAndCountsOnlySpending()
        {
            // Worked numbers: 100 minus 30 (passed with true) leaves 70, counts 30 as spent and
            // counts one shop purchase. A further -500 stops the balance at 0, yet the spent total
            // grows by the full 500 to 530. Gems go 5 minus 9 to 0, and a spell sword count below
            // zero also stops at 0.
            PrefData.UpdateCoin(100);
            PrefData.UpdateCoin(-30, true);
            Assert.Equal(70, PrefData.CurrentCoin);
            Assert.Equal(30, PrefData.UseCoinValuePref);
            Assert.Equal(1, PrefData.UseCoinShopPref);

            PrefData.UpdateCoin(-500);
            Assert.Equal(0, PrefData.CurrentCoin);
            Assert.Equal(530, PrefData.UseCoinValuePref);

            PrefData.UpdateGem(5);
            PrefData.UpdateGem(-9, true);
            PrefData.UpdateSpellsSword(-1);
            Assert.Equal(0, PrefData.CurrentGem);
            Assert.Equal(1, PrefData.UseGemShopPref);
            Assert.Equal(0, PrefData.CurrentSpellsSword);
        }
    }
}
