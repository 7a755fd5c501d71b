/*
 * Exercises the sword, material, hero and pet bags against a running game. Tests fund PrefData
 * with exact costs read from DataManager, so an assertion of zero left proves the whole amount was
 * spent. Give adds exactly the materials that a craft or upgrade asks for. Actions go through Run
 * with scene paths, and results are read back from the notification text, on-screen labels,
 * DataManager and the JSON saved in PrefData.
 */
using System;
using Host;
using TMPro;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests : GameTest
    {
        private static DataManager Data => DataManager.instance;

        /// <summary>
        /// Returns the text of the first TMP_Text under the object at path, which may sit on a
        /// child rather than on the object itself.
        /// </summary>
        private static string Text(string path) => Session.Find(path).GetComponentInChildren<TMP_Text>().text;

        /// <summary>
        /// Adds each of the up to three required materials in the quantity asked. An empty id marks
        /// an unused slot and is skipped. Crafting with exactly this stock leaves none behind.
        /// </summary>
        private static void Give(MaterialCraftInfo need)
        {
            foreach (var (id, count) in new[] { (need.FirstMatId, need.FirstMatQuantity), (need.SecondMatId, need.SecondMatQuantity), (need.ThirdMatId, need.ThirdMatQuantity) })
            {
                if (id != "")
                {
                    Data.OwnedMaterials.AddItem(id, count);
                }
            }
        }

        [Fact]
        public void SwordBagBrowsesWithNextAndPreviousShowingNameLevelStatsAndPassive()
        {
            // The bag opens on the Boomerang at level 1. One Next shows the uncrafted Rapier with
            // its craft button, and two Previous steps from there reach the Basic Sword, id 1.
            game.Start();
            Run("tap btnSwordBag");
            Assert.Equal("Boomerang", Text("InventoryLeftPanelInfo/txtName"));
            Assert.Equal("LV.1", Text("InventoryLeftPanelInfo/txtLevel"));

            Run("tap btnNext");
            Assert.Equal("Rapier", Text("InventoryLeftPanelInfo/txtName"));
            Assert.Equal("NOT CRAFTED", Text("InventoryLeftPanelInfo/txtLevel"));
            Assert.NotNull(Session.Find("BeganContent/btnCraft"));

            Run("tap btnPre", "tap btnPre");
            WeaponInfor sword = Data.GetWeaponDataWithID(1);
            WeaponLevelInfor now = sword.LevelInfors[0], next = sword.LevelInfors[1];
            Assert.Equal("Basic Sword", Text("InventoryLeftPanelInfo/txtName"));
            // The damage line shows the range at the current level, an arrow, then the range at
            // the next level; level values of 10-12 and 14-16 would read "10-12 > 14-16".
            Assert.Equal($"{now.DmgMin}-{now.DmgMax} > {next.DmgMin}-{next.DmgMax}", Text("detailWeaponPanel/txtDamage"));
            // The passive line starts with the passive's name and a colon, and looking a passive
            // up by type returns the same GoldenBoomerangData object.
            Assert.StartsWith(Data.UserWeaponData.GetPassiveWeapon(1).Name + ":", Text("detailWeaponPanel/txtPassive"));
            Assert.Same(Data.UserWeaponData.GoldenBoomerangData, Data.UserWeaponData.GetPassiveWeapon(WeaponPassiveType.GoldenBoomerang));
            Assert.DoesNotContain("error", output.ToString());
        }

        [Fact]
        public void CraftingASwordAtOnceTakesItsSpellsAndMaterialsAndOpensItsStats()
        {
            // The player has 60 sword spells but no materials, so the craft is refused and nothing
            // is taken.
            PrefData.UpdateSpellsSword(60);
            game.Start();
            WeaponInfor rapier = Data.GetWeaponDataWithID(3);
            Run("tap btnSwordBag", "tap btnNext", "tap btnCraft");
            Assert.Equal("YOU HAVEN'T GOT ENOUGH MATERIALS!", Text("NotificationText"));
            Assert.False(Data.IsOwnedWeapon(3));
            Assert.Equal(60, PrefData.CurrentSpellsSword);

            // With exactly the unlock materials, the craft completes at once: the Rapier is owned,
            // spells drop by its level 0 cost, and the first material is used up.
            Give(rapier.UnlockMaterial);
            Run("tap btnCraft");

            Assert.True(Data.IsOwnedWeapon(3));
            Assert.Equal(60 - rapier.LevelInfors[0].Cost, PrefData.CurrentSpellsSword);
            Assert.Equal(0, Data.GetOwnedMaterialCount(rapier.UnlockMaterial.FirstMatId));
            Assert.Equal("Rapier", Text("successPanel(Clone)/nameWeapon"));
            // After crafting, the bag switches to the stats view, which carries the Upgrade
            // button.
            Assert.NotNull(Session.Find("StatsContent/btnUpgrade"));
        }

        [Theory]
        [InlineData("time is up")]
        [InlineData("skipped with gems")]
        [InlineData("done while the game was closed")]
        public void TimedSwordCraftFinishes(string how)
        {
            game.Start();
            // Weapon 5 sits two Next steps from the opening Boomerang. It is funded with exactly
            // its craft cost, its skip price in gems and its materials.
            WeaponInfor blade = Data.GetWeaponDataWithID(5);
            PrefData.UpdateSpellsSword(blade.LevelInfors[0].Cost);
            PrefData.UpdateGem(blade.GemToSkip);
            Give(blade.UnlockMaterial);
            Run("tap btnSwordBag", "tap btnNext", "tap btnNext", "tap btnCraft");
            // This craft is timed: the sword is not owned yet, a remaining time is shown, and the
            // spells are already spent.
            Assert.False(Data.IsOwnedWeapon(5));
            Assert.NotNull(Session.Find("BeganContent/txtTimeRemain"));
            Assert.Equal(0, PrefData.CurrentSpellsSword);

            switch (how)
            {
                case "time is up":
                    // Moves the stored craft value back by the full craft duration so it reads as
                    // finished, then waits a second for the bag to notice.
                    PrefData.SetWeaponCrafting(5, PrefData.GetWeaponCrafting(5) - (int)blade.CraftDuration);
                    Run("wait 1");
                    break;
                case "skipped with gems":
                    // Skipping spends exactly the GemToSkip that was given, leaving 0 gems.
                    Run("tap btnSkip");
                    Assert.Equal(0, PrefData.CurrentGem);
                    break;
                default:
                    // Here the elapsed time is applied while the game is stopped, so the craft
                    // must complete when the bag opens after the restart.
                    game.Stop();
                    PrefData.SetWeaponCrafting(5, PrefData.GetWeaponCrafting(5) - (int)blade.CraftDuration);
                    game.Start();
                    Run("tap btnSwordBag");
                    break;
            }

            // Every path ends with the sword owned and its crafting record removed.
            Assert.True(Data.IsOwnedWeapon(5));
            Assert.False(PrefData.HasWeaponCrafting(5));
        }

        [Fact]
        public void UpgradingASwordTakesItsSpellsAndMaterials()
        {
            game.Start();
            // The bag opens on weapon 6 at level index 0, shown as LV.1. Funding its level 1 cost
            // plus 5 means a successful upgrade leaves exactly 5 spells and raises the saved
            // currentLevel to 1, shown as LV.2.
            WeaponInfor boomerang = Data.GetWeaponDataWithID(6);
            PrefData.UpdateSpellsSword(boomerang.LevelInfors[1].Cost + 5);
            Give(boomerang.UpgradeMaterial);
            Run("tap btnSwordBag", "tap btnUpgrade");

            Assert.Equal("Upgrade successfully", Text("NotificationText"));
            Assert.Equal("LV.2", Text("InventoryLeftPanelInfo/txtLevel"));
            Assert.Equal(5, PrefData.CurrentSpellsSword);
            Assert.Equal(0, Data.GetOwnedMaterialCount(boomerang.UpgradeMaterial.FirstMatId));
            Assert.Contains("\"n_Id\":6,\"currentLevel\":1", PrefData.OwnedWeaponData);
        }

        [Theory]
        [InlineData(0, true, "Not enough Spells Sword")]
        [InlineData(500, false, "Not enough material")]
        public void UpgradeWithoutEnoughSpellsOrMaterialsSpendsNothing(int spells, bool materials, string notice)
        {
            game.Start();
            WeaponInfor boomerang = Data.GetWeaponDataWithID(6);
            PrefData.UpdateSpellsSword(spells);
            // Ten of the first upgrade material are added in both rows, so the second row still
            // fails on materials even with that stock on hand.
            Data.OwnedMaterials.AddItem(boomerang.UpgradeMaterial.FirstMatId, 10);
            if (materials)
            {
                Give(boomerang.UpgradeMaterial);
            }
            // The material count taken before the tap must be unchanged afterwards, and so must
            // the level and the spells.
            int owned = Data.GetOwnedMaterialCount(boomerang.UpgradeMaterial.FirstMatId);
            Run("tap btnSwordBag", "tap btnUpgrade");

            Assert.Equal(notice, Text("NotificationText"));
            Assert.Equal("LV.1", Text("InventoryLeftPanelInfo/txtLevel"));
            Assert.Equal(spells, PrefData.CurrentSpellsSword);
            Assert.Equal(owned, Data.GetOwnedMaterialCount(boomerang.UpgradeMaterial.FirstMatId));
        }

        [Fact]
        public void SwordSkinIsBoughtWithItsCurrencyAndAnOwnedOneIsPutOn()
        {
            game.Start();
            WeaponInfor sword = Data.GetWeaponDataWithID(1);
            // Skin 2 is funded in coins to its exact cost, and skin 3 in gems one short of its
            // cost. The coin button shows the cost in thousands, so a cost of 2500 reads "2.5K".
            int coinSkin = sword.ListWeaponSkin[1].Cost, gemSkin = sword.ListWeaponSkin[2].Cost;
            PrefData.UpdateCoin(coinSkin);
            PrefData.UpdateGem(gemSkin - 1);
            Run("tap btnSwordBag", "tap btnPre", "tap TabSkins", "tap SkinItem2");
            Assert.Equal(coinSkin / 1000f + "K", Text("btnUnlockCoin"));

            // Buying with coins empties the wallet and puts skin 2 on straight away.
            Run("tap btnUnlockCoin");
            Assert.Equal(0, PrefData.CurrentCoin);
            Assert.Equal(2, Data.OwnedWeapons.GetWeapon(1).currentSkin);

            // The gem skin is refused and is not added to the owned skins.
            Run("tap SkinItem3", "tap btnUnlockGem");
            Assert.Equal("YOU HAVEN'T GOT ENOUGH GEMS!", Text("NotificationText"));
            Assert.Equal(gemSkin - 1, PrefData.CurrentGem);
            Assert.DoesNotContain(3, Data.OwnedWeapons.GetWeapon(1).skins);

            // Tapping an owned skin puts it on without a purchase. The saved weapon JSON then
            // holds skin 1 as current, with skins 1 and 2 owned.
            Run("tap SkinItem1");
            Assert.Contains("\"n_Id\":1,\"currentLevel\":0,\"currentSkin\":1,\"skins\":[1,2]", PrefData.OwnedWeaponData);
        }

        [Fact]
        public void MaterialBagFiltersByGradeAndSellsAQuantityForCoins()
        {
            game.Start();
            // Both m1-1 and m1-2 show under All, but the B grade tab leaves m1-2 out.
            Data.OwnedMaterials.AddItem("m1-1", 20);
            Data.OwnedMaterials.AddItem("m1-2", 10);
            Run("tap btnMaterialBag");
            Assert.NotNull(Session.Find("materialContainer_All/m1-2"));

            Run("tap btnMaterialTab_B");
            Assert.Null(Session.Find("materialContainer_All/m1-2"));
            // Selling 5 refunds five times the material's Price in coins, leaving 15 both in the
            // data and on the label.
            Run("tap m1-1/btnSelect", "type inputQuantity 5", "tap btnSell");

            Assert.Equal("You was refunded " + Data.GetMaterial("m1-1").Price * 5 + " coin", Text("NotificationText"));
            Assert.Equal(Data.GetMaterial("m1-1").Price * 5, PrefData.CurrentCoin);
            Assert.Equal(15, Data.GetOwnedMaterialCount("m1-1"));
            Assert.Equal("x15", Text("m1-1/txtAmount"));

            // A quantity of 0 is refused, and the stack stays as it was.
            Run("tap m1-1/btnSelect", "type inputQuantity 0", "tap btnSell");
            Assert.Equal("You must choose more than an unit", Text("NotificationText"));
            Assert.Equal(15, Data.GetOwnedMaterialCount("m1-1"));
        }

        [Fact]
        public void ASoldOutStackLeavesTheBag()
        {
            game.Start();
            Data.OwnedMaterials.AddItem("m1-3", 2);
            // Max selects the whole stack of 2, so the sale empties it. The item then disappears
            // from the All container, and stays absent after switching to the S tab.
            Run("tap btnMaterialBag", "tap m1-3/btnSelect", "tap btnMax", "tap btnSell");

            Assert.Equal(0, Data.GetOwnedMaterialCount("m1-3"));
            Assert.Null(Session.Find("materialContainer_All/m1-3"));
            Run("tap btnMaterialTab_S");
            Assert.Null(Session.Find("materialContainer_All/m1-3"));
        }

        [Fact]
        public void ExtractorTurnsTheMaterialsMovedIntoItIntoSpellsOfTheChosenKind()
        {
            game.Start();
            Data.OwnedMaterials.AddItem("m1-1", 20);
            Data.OwnedMaterials.AddItem("m1-2", 10);
            // Moving 4 of the 10 m1-2 into the extractor lowers only the shown amount, to 6. The
            // owned count stays 10 until extraction, and the moved stack appears in a slot.
            Run("tap btnMaterialBag", "tap m1-2/btnSelect", "type inputQuantity 4", "tap detailMaterialPanel/btnExtract");
            Assert.Equal("x6", Text("m1-2/txtAmount"));
            Assert.Equal(10, Data.GetOwnedMaterialCount("m1-2"));
            Assert.NotNull(Session.Find("slotContainer/m1-2"));

            // Pet spells is chosen, auto fill adds the rest of the bag, and extracting consumes
            // every material.
            Run("tap btnPetSpells", "tap btnAutoFill", "tap extractPanel/btnExtract");

            // Each unit yields a tenth of its Price, rounded down, but at least 1. With 20 units
            // at price 25 (2 each) and 10 units at price 7 (1 each), the total would be 50 pet
            // spells.
            int spells = Math.Max(1, Data.GetMaterial("m1-1").Price / 10) * 20 + Math.Max(1, Data.GetMaterial("m1-2").Price / 10) * 10;
            Assert.Equal(spells, PrefData.CurrentSpellsPet);
            // Only the chosen spell kind grows; sword spells stay at 0.
            Assert.Equal(0, PrefData.CurrentSpellsSword);
            Assert.Empty(Data.OwnedMaterials.items);
            Assert.Equal($"+{spells} PET SPELLS", Text("refundPanel/txtRefund"));
        }

        [Theory]
        [InlineData("btnUpgradeCoin", SMCurreny.Coin, "YOU HAVEN'T GOT ENOUGH COINS!")]
        [InlineData("btnUpgradeGem", SMCurreny.Diamond, "YOU HAVEN'T GOT ENOUGH GEMS!")]
        [InlineData("btnUpgradeSpells", SMCurreny.CSpells, "YOU HAVEN'T GOT ENOUGH HERO SPELLS!")]
        public void HeroIsUpgradedAndUnlockedWithEachCurrency(string button, SMCurreny currency, string notice)
        {
            game.Start();
            // Each currency is funded with exactly what Ronin's level 2 and Valkyrie's unlock cost
            // in it. Whichever button a row uses therefore drops the combined wallet by
            // cost(currency) and leaves that currency at 0.
            CharacterInfor ronin = Data.GetCharacter(1), valkyrie = Data.GetCharacter(2);
            Func<SMCurreny, int> cost = c => ronin.LevelInfors[1].GetPrice(c).Cost + valkyrie.LevelInfors[0].GetPrice(c).Cost;
            PrefData.UpdateCoin(cost(SMCurreny.Coin));
            PrefData.UpdateGem(cost(SMCurreny.Diamond));
            PrefData.UpdateSpellsHero(cost(SMCurreny.CSpells));
            int wallet = PrefData.CurrentCoin + PrefData.CurrentGem + PrefData.CurrentSpellsHero;

            Run("tap btnCharacterBag", "tap " + button);
            // The level label is one-based over the number of level entries, so LevelInfors[1]
            // reads as LEVEL 2 of that count.
            Assert.Equal("LEVEL 2/" + ronin.LevelInfors.Count, Text("StatsContent/txtLevel"));
            Run("tap btnNext", "tap " + button);
            Assert.Equal("Valkyrie unlocked", Text("NotificationText"));
            Assert.True(valkyrie.IsOwn);
            Assert.Equal(wallet - cost(currency), PrefData.CurrentCoin + PrefData.CurrentGem + PrefData.CurrentSpellsHero);

            // The chosen currency is now spent, so the next Valkyrie upgrade is refused with that
            // currency's notice and her level stays 0.
            Run("tap " + button);
            Assert.Equal(notice, Text("NotificationText"));
            Assert.Equal(0, valkyrie.currentLevel);
        }

        [Fact]
        public void HeroSkinIsBoughtWithItsCurrencyAndAnOwnedOneIsSelected()
        {
            game.Start();
            // Funded the same way as the sword skins: skin 2 exactly in coins, skin 3 one gem
            // short. Buying skin 2 selects it and shows its name.
            CharacterInfor ronin = Data.GetCharacter(1);
            PrefData.UpdateCoin(ronin.ListSkin[1].Cost);
            PrefData.UpdateGem(ronin.ListSkin[2].Cost - 1);
            Run("tap btnCharacterBag", "tap TabSkins", "tap SkinItem2", "tap btnUnlockCoin");
            Assert.Equal(0, PrefData.CurrentCoin);
            Assert.Equal(2, ronin.CurrentSkinId);
            Assert.Equal(ronin.ListSkin[1].Name, Text("InventoryCharacterInfo/txtSkinName"));

            Run("tap SkinItem3", "tap btnUnlockGem");
            Assert.Equal("YOU HAVEN'T GOT ENOUGH GEMS!", Text("NotificationText"));
            Assert.False(ronin.ListSkin[2].IsOwn);

            // Selecting skin 1 again is saved: the character JSON read back has skin 1 as current
            // and still owns skin 2.
            Run("tap SkinItem1");
            CharacterInfor saved = UnityEngine.JsonUtility.FromJson<GListCharacterData>(PrefData.OwnedCharacterData).GetCharacter(1);
            Assert.Equal(1, saved.CurrentSkinId);
            Assert.True(saved.ListSkin[1].IsOwn);
        }

        [Fact]
        public void PetIsCraftedWithJustEnoughFedAndEquippedWithItsBonusesSaved()
        {
            game.Start();
            PetInfor pet = Data.UserPetData.GetPetInfor(1);
            Give(pet.UnlockMaterial);
            Give(pet.UpgradeMaterial);
            // The bag is opened through Menu directly, since the home pet bag button only shows
            // Coming Soon; the wait lets the panel finish opening.
            Menu.Instance.ShowPetBagPanel();
            Run("wait 0.5", "tap btnCraft");
            Assert.Equal("YOU HAVEN'T GOT ENOUGH PET SPELLS!", Text("NotificationText"));
            Assert.False(pet.IsOwn);

            // Materials alone are not enough, so pet spells for the level 0 craft plus the level 1
            // feed are added next.
            PrefData.UpdateSpellsPet(pet.LevelInfos[0].Cost + pet.LevelInfos[1].Cost);
            Run("tap btnCraft");
            Assert.Equal(pet.Name, Text("successPanel(Clone)/nameWeapon"));
            // Crafting puts the pet at LEVEL 1. One feed reaches LEVEL 2 and uses up the remaining
            // spells and the upgrade materials.
            Assert.Equal("LEVEL 1/" + pet.LevelInfos.Count, Text("StatsContent/levelProgress"));

            Run("tap successPanel(Clone)/closeButton", "tap btnFeed");
            Assert.Equal("LEVEL 2/" + pet.LevelInfos.Count, Text("StatsContent/levelProgress"));
            Assert.Equal(0, PrefData.CurrentSpellsPet);
            Assert.Empty(Data.OwnedMaterials.items);

            // Equipping pet 1 saves its id along with the HP and damage bonuses of its current
            // level entry, LevelInfos[1].
            Run("tap TabSkins", "tap SkinItem1");
            Assert.Equal(1, PrefData.CurrentPetID);
            Assert.Equal(pet.LevelInfos[1].HP, PrefData.HpExtraPet);
            Assert.Equal(pet.LevelInfos[1].Dmg, PrefData.DmgExtraPet);
        }

        [Fact]
        public void APetPickedInTheEquipmentPanelBringsItsBonuses()
        {
            game.Start();
            // Pet 1 is set to level 0 and pet 2 to level index 1, so the bonuses expected later
            // come from pet 2's LevelInfos[1].
            PetInfor second = Data.UserPetData.GetPetInfor(2);
            (Data.UserPetData.GetPetInfor(1).currentLevel, second.currentLevel) = (0, 1);
            Data.SetSkinWasEquiped(1);
            Run("tap Level1-1/mainButton", "tap btnSelectPet");
            // Pets are told apart by the EquipPetItem on each button's parent, so the button for
            // pet 2 is found by its petInfo rather than by name.
            Session.Find("mainButton", g => g.transform.parent.GetComponent<EquipPetItem>()?.petInfo == second).GetComponent<UnityEngine.UI.Button>().Tap();
            Run("tap btnEquip");

            PetLevelInfor level = second.LevelInfos[1];
            // Comparing one tuple checks the saved pet id and all four bonuses of pet 2's
            // LevelInfos[1] in a single assertion.
            Assert.Equal((2, level.HP, level.Dmg, level.CritPercent, level.DmgCrit), (PrefData.CurrentPetID, PrefData.HpExtraPet, PrefData.DmgExtraPet, PrefData.CritPercentExtraPet, PrefData.DmgCritExtraPet));
        }
    }
}
