using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        public ShopTests()
        {
            GameServer.SetSetting("Packs", new[] { new { PackID = "material_pack", OpenTime = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}", EndTime = $"{DateTime.Now.AddHours(2):yyyy-MM-dd HH:mm:ss}" } });
            game.Start();
            game.Execute("tap btnShop");
        }

        private static int AllMaterials => DataManager.instance.OwnedMaterials.items.Sum(m => m.Count);

        private static int Material(string id) => DataManager.instance.OwnedMaterials.GetNoOfItem(id);

        /// <summary>A part of one of the shop's sale pack cells, the starter pack (1) or the material pack (2).</summary>
        private static string SalePack(int pack, string part) => $"salePackItemPrefab(Clone)/{part}[{pack}]";

        /// <summary>The gem and coin cells all carry the same names, so a pack's button is found by its data id.</summary>
        private void TapPack(string id, string button = "BtnBuy")
        {
            Session.Find(button, g => g.transform.parent.GetComponent<GemCoinItem>()?.information.Id == id).GetComponent<Button>().Tap();
            game.Execute("wait 0.5");
        }

        [Theory]
        [InlineData("MapleChest", 1500, 0)]
        [InlineData("IronChest", 0, 60)]
        public void AChestBoughtWithCoinsOrGemsGrantsTheRewardsItShows(string chest, int coins, int gems)
        {
            PrefData.UpdateCoin(2000);
            PrefData.UpdateGem(100);
            int before = AllMaterials;

            game.Execute($"tap {chest}/btnOpen");

            OpenChestPopup popup = Assert.IsType<OpenChestPopup>(Popup.Instance.CurrentFrame);
            int[] shown = popup.GetComponentsInChildren<MaterialRewardItem>().Select(r => int.Parse(r.transform.Find("txtCount").GetComponent<TMP_Text>().text.TrimStart('x'))).ToArray();
            Assert.NotEmpty(shown);
            Assert.Equal(before + shown.Sum(), AllMaterials);
            Assert.Equal(2000 - coins, PrefData.CurrentCoin);
            Assert.Equal(100 - gems, PrefData.CurrentGem);
        }

        [Theory]
        [InlineData("btnChestTab", "MapleChest/btnOpen", "COINS")]
        [InlineData("btnChestTab", "IronChest/btnOpen", "GEMS")]
        [InlineData("btnCharacterTab", "Valkyrie/btnUnlockCoin", "COINS")]
        [InlineData("btnCharacterTab", "Valkyrie/btnUnlockGem", "GEMS")]
        public void AShortBalanceShowsTheNoticeAndSpendsNothing(string tab, string button, string currency)
        {
            PrefData.UpdateCoin(1000);
            PrefData.UpdateGem(50);
            int before = AllMaterials;

            game.Execute("tap " + tab);
            game.Execute("tap " + button);

            Assert.Contains($"YOU HAVEN'T GOT ENOUGH {currency}!", Session.Screen());
            Assert.Null(Popup.Instance.CurrentFrame);
            Assert.Equal((1000, 50, before), (PrefData.CurrentCoin, PrefData.CurrentGem, AllMaterials));
            Assert.False(DataManager.instance.GetCharacter(2).IsOwn);
        }

        [Fact]
        public void TheFreeChestOpensOnceThenWaitsForItsTimer()
        {
            int before = AllMaterials;
            game.Execute("tap OakChest/btnOpen");
            Assert.IsType<OpenChestPopup>(Popup.Instance.CurrentFrame);
            Assert.True(AllMaterials > before);
            game.Execute("key Escape");

            Assert.False(Session.Find("OakChest/btnOpen").GetComponent<Button>().interactable);
            Assert.Contains("Title \"04:00:00\"", Session.Screen());

            PrefData.FreeChestTime = Utilities.GetCurrentUnixTime() - 4 * 60 * 60;
            game.Execute("wait 1");
            Assert.True(Session.Find("OakChest/btnOpen").GetComponent<Button>().interactable);
            Assert.Contains("Title \"FREE\"", Session.Screen());
        }

        [Fact]
        public void GemPacksShowFallbackPricesAndOnlyAPaidPurchaseGrantsGems()
        {
            game.Execute("tap btnGemCoinTab");
            Assert.Contains("Title \"0.99 $\"", Session.Screen());
            Assert.Contains("Title \"1.99 $\"", Session.Screen());

            TapPack("gem_pack_1");
            Assert.Equal((0, 0), (PrefData.CurrentGem, PrefData.UseIAPTimes));

            StandIn.ApproveNextPurchase();
            TapPack("gem_pack_1");
            Assert.Equal((60, 1), (PrefData.CurrentGem, PrefData.UseIAPTimes));

            TapPack("free_gem", "BtnWatch");
            Assert.Equal(65, PrefData.CurrentGem);
            TapPack("free_coin", "BtnWatch");
            Assert.Equal((65, 200), (PrefData.CurrentGem, PrefData.CurrentCoin));
        }

        [Fact]
        public void CoinPacksCostGemsAndAShortBalanceLeadsToTheGemTab()
        {
            PrefData.UpdateGem(100);
            game.Execute("tap btnGemCoinTab");

            TapPack("coin_pack_1");
            game.Execute("tap yesBtn");
            Assert.Equal((80, 1000), (PrefData.CurrentGem, PrefData.CurrentCoin));

            TapPack("coin_pack_3");
            Assert.Contains("You don't have enough", Session.Screen());
            game.Execute("tap yesBtn");
            Assert.Equal((80, 1000), (PrefData.CurrentGem, PrefData.CurrentCoin));
            Assert.Equal(0f, Session.Find("gemCoinGroup").GetComponent<ScrollRect>().horizontalNormalizedPosition);
        }

        [Fact]
        public void RemoveAdsIsRefusedUnpaidAndShowsOwnedOncePaid()
        {
            game.Execute("tap btnGemCoinTab");
            game.Execute("tap _btnBuy");
            Assert.False(PrefData.NoAds);
            Assert.NotNull(Session.Find("_btnBuy"));

            StandIn.ApproveNextPurchase();
            game.Execute("tap _btnBuy");
            Assert.True(PrefData.NoAds);
            Assert.Equal(1, PrefData.UseIAPTimes);
            Assert.Null(Session.Find("_btnBuy"));
            Assert.NotNull(Session.Find("_owned"));

            game.Start();
            game.Execute("tap btnShop");
            game.Execute("tap btnGemCoinTab");
            Assert.NotNull(Session.Find("_owned"));
        }

        [Fact]
        public void AGemSalePackCountsDownToTheServersEndAndGrantsItsMaterial()
        {
            PrefData.UpdateGem(150);
            Assert.True(RunUntil(() => DataManager.instance.ServerSetting != null));
            game.Execute("tap btnGemCoinTab");
            game.Execute("wait 1");
            Assert.Contains("01:59:5", Session.Find(SalePack(2, "txtTimeLeftCoundown")).GetComponent<TMP_Text>().text);

            game.Execute("tap " + SalePack(2, "btnBuy"));
            Assert.Equal((50, 10), (PrefData.CurrentGem, Material("m3-2")));
            Assert.Contains("Buy Material Pack Successfully", Session.Screen());

            game.Execute("tap " + SalePack(2, "btnBuy"));
            Assert.Equal((50, 10), (PrefData.CurrentGem, Material("m3-2")));
            Assert.Contains("You don't have enough", Session.Screen());
        }

        [Fact]
        public void AStoreSalePackIsRefusedUnpaidAndOnceOwnedShowsOwned()
        {
            game.Execute("tap btnGemCoinTab");
            game.Execute("tap " + SalePack(1, "btnBuy"));
            Assert.Contains("Failure", Session.Screen());
            Assert.Equal(0, Material("m1-3"));
            Assert.False(DataManager.instance.GetCharacter(2).IsOwn);

            StandIn.ApproveNextPurchase();
            game.Execute("tap " + SalePack(1, "btnBuy"));
            Assert.Equal(5, Material("m1-3"));
            Assert.True(DataManager.instance.GetCharacter(2).IsOwn);
            Assert.IsType<OpenChestPopup>(Popup.Instance.CurrentFrame);
            Assert.True(PrefData.IsOwnedPack("starter_pack"));
            Assert.Contains("OWNED", Session.Find(SalePack(1, "btnBuy")).GetComponentInChildren<TMP_Text>().text);
            Assert.False(Session.Find(SalePack(1, "btnBuy")).GetComponent<Button>().interactable);
        }

        private string Redeem(string code)
        {
            game.Execute("type inputCode " + code);
            game.Execute("tap btnOK");
            Assert.True(RunUntil(() => Session.Find("LoadingIcon/icon") == null));
            return Session.Screen();
        }

        [Fact]
        public void AGiftCodeGrantsItsRewardsOnceAndUnknownCodesAreInvalid()
        {
            DataManager.instance.OwnedMaterials.AddItem("m1-2", 4);
            game.Execute("tap btnGiftcodeTab");
            game.Execute("tap btnOK");
            Assert.Null(Session.Find("LoadingIcon/icon"));
            Assert.Null(Session.Find("txtNotice"));

            Redeem("HEROPACK");
            Assert.IsType<GiftCodeRewardPopup>(Popup.Instance.CurrentFrame);
            Assert.True(DataManager.instance.GetCharacter(2).IsOwn);
            Assert.True(DataManager.instance.IsOwnedWeapon(3));
            Assert.Equal((9, 3, 20), (Material("m1-2"), Material("m5-1"), PrefData.CurrentSpellsHero));
            Assert.Equal(3, Popup.Instance.CurrentFrame.GetComponentsInChildren<MaterialBagItem>().Length);
            Assert.Equal("x5", Session.Find("m1-2/txtAmount").GetComponent<TMP_Text>().text);
            Assert.DoesNotContain("error", output.ToString());
            game.Execute("key Escape");

            Assert.Contains("This code already used!", Redeem("HEROPACK"));
            Assert.Contains("Invalid GiftCode", Redeem("NOPE"));
            Assert.Equal((9, 20), (Material("m1-2"), PrefData.CurrentSpellsHero));
            Assert.Null(Popup.Instance.CurrentFrame);
        }

        [Theory]
        [InlineData("oKBtn", true, 10, 1)]
        [InlineData("laterBtn", false, 0, 0)]
        [InlineData("neverBtn", true, 0, 0)]
        public void RatePromptYesRewardsAndOpensTheStoreLaterOnlyHidesNeverEndsIt(string button, bool done, int gems, int storeOpened)
        {
            List<string> opened = new List<string>();
            Application.URLOpened += opened.Add;
            game.Execute("key Escape");
            Popup.Instance.ShowPopup<RatePopup>(Global.Instance.PrefabCache.RatePopup);
            game.Execute("wait 0.5");

            game.Execute("tap " + button);
            Application.URLOpened -= opened.Add;

            Assert.Null(Popup.Instance.CurrentFrame);
            Assert.Null(Session.Find(button));
            Assert.Equal((done, gems, storeOpened), (PrefData.RatePopupDone, PrefData.CurrentGem, opened.Count));
        }
    }
}
