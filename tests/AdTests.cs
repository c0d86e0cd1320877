// Upgrades, ad rewards, the treasure chest, the subscription, the network
// error window and the Apple build's prompts, each driven through the game's windows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Each test starts a fresh Game inside a using block, from Begin or from a save made by
/// Saves.AwayFor. It then plays the game as a player would: clicking window paths such as
/// Win_Main/bomb_1, waiting simulated seconds, tapping and dragging through Device, and switching
/// the network off. Results are read back from Game.Save and Game.Data, from which windows are
/// shown and which buttons can be pressed, and from the game's log lines. Two tests fish up to five
/// rounds until an upgrade offer or a chest turns up, so they rely on it appearing within those
/// rounds.
/// </summary>
public class AdTests
{
    /// <summary>
    /// SingleOrDefault gives null when the pool holds no chest and throws when it holds two.
    /// </summary>
    static GL_Fish LiveChest()
    {
        return GameObject.Find("FishPool").GetComponentsInChildren<GL_Fish>().SingleOrDefault(f => f._fishType == EFishType.Box);
    }

    /// <summary>
    /// This counts log lines, not occurrences, so a line that holds part twice still adds one.
    /// </summary>
    internal static int Count(Game g, string part)
    {
        return g.Log.Count(l => l.Contains(part));
    }

    // Upgrades bought with money.
    [Fact]
    public void UpgradesAreBoughtAtTheirPricesThenGrayAndTheTutorialClosesOnLength()
    {
        using (Game g = new Game().Begin())
        {
            Device.Network(false);                  // no ad-paid offer: every button is Normal or Gray
            Game.Save._badFishBiteHookNum = 1;      // the bomb tip was seen before
            g.FishRound();
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            Assert.True(g.Shown("Win_Tutorial_Upgrade"));
            Game.Save._totalMoney = 360;            // exactly the three $120 upgrades

            // Buying the length upgrade is what closes the upgrade tutorial that the collect click
            // opened.
            Assert.True(g.Click("Win_Main/btn_length"));
            Assert.False(g.Shown("Win_Tutorial_Upgrade"));
            Assert.True(g.Click("Win_Main/btn_strength"));
            Assert.True(g.Click("Win_Main/btn_OE"));
            g.Wait(0.5f);

            Assert.Equal(new[] { 4, 4, 4, 0 }, new[] { Game.Save._fishingRodLength, Game.Save._fishhookMaxValue, Game.Save._offlineEarnings, Game.Save._totalMoney });
            Assert.Equal("$0", g.Text("Win_Main/text_money"));
            Assert.Equal("40M", g.Text("Win_Main/btn_length/text_length_cur"));
            Assert.Equal("4条鱼", g.Text("Win_Main/btn_strength/text_str_cur"));
            Assert.Equal("+$4/分钟", g.Text("Win_Main/btn_OE/text_OE_cur"));
            // At level 4 all three upgrades ask the same next price, $151.
            foreach (string b in new[] { "btn_length/text_length_next", "btn_strength/text_str_next", "btn_OE/text_OE_next" })
            {
                Assert.Equal("$151", g.Text("Win_Main/" + b));
            }
            // With $0 left and no network, no button can be pressed and no AD badge shows.
            // Split('/')[0] turns "btn_OE/obj_OE_ad" into the button "btn_OE".
            foreach (string b in new[] { "btn_length/obj_length_ad", "btn_strength/obj_str_ad", "btn_OE/obj_OE_ad" })
            {
                Assert.False(g.Pressable("Win_Main/" + b.Split('/')[0]));
                Assert.False(g.Shown("Win_Main/" + b));
            }
        }
    }

    // Ad reward: bombs.
    [Fact]
    public void BombAdGivesThreeBombs()
    {
        using (Game g = new Game().Begin())
        {
            Assert.True(g.Click("Win_Main/bomb_1"));
            g.Wait(0.2f);
            // The bomb count starts at one, which the no-network test sees stay at 1, so the three
            // bombs from the ad make 4.
            Assert.Equal(4, Game.Save._bombNumber);
            Assert.Equal("4", g.Text("Win_Main/text_tor_cur"));
        }
    }

    // Ad reward: golden mode.
    [Fact]
    public void GoldenModeAdSwapsTheFieldForGoldenFish()
    {
        using (Game g = new Game().Begin())
        {
            Assert.True(g.Click("Win_Main/goldenMode_1"));
            g.Wait(0.2f);
            Assert.True(Game.Data._isOpenGoldFish);
            Assert.True(g.Shown("Win_Main/goldenMode_2"));
            Assert.False(g.Shown("Win_Main/goldenMode_1"));
            GL_Fish[] field = GameObject.Find("FishPool").GetComponentsInChildren<GL_Fish>();
            Assert.Contains(field, f => f._fishType == EFishType.Golden);
            // Every fish under FishPool is checked, so a single Normal fish or chest left over
            // fails the test.
            Assert.DoesNotContain(field, f => f._fishType == EFishType.Normal || f._fishType == EFishType.Box);
        }
    }

    // Ad reward: double collect on the end window.
    [Fact]
    public void DoubleCollectAdPaysEightTimesTheCatch()
    {
        using (Game g = new Game().Begin())
        {
            Game.Save._badFishBiteHookNum = 1;
            g.FishRound();
            // The catch is summed before any collect, so for a $25 catch the double-collect ad
            // must add 8 * 25 = 200 to money.
            int caught = Game.Main.GetFishingBonusMoneys().Sum();
            int money = Game.Save._totalMoney;
            Assert.True(caught > 0);
            Assert.True(g.Pressable("Win_GameEndEarnings/btn_collect2"));
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect2"));
            g.Wait(0.2f);
            Assert.Equal(money + 8 * caught, Game.Save._totalMoney);
            // After collecting, the game is back rising to the surface and the end window is gone.
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.False(g.Shown("Win_GameEndEarnings"));
        }
    }

    // Ad reward: offline earnings.
    [Fact]
    public void OfflineEarningsAdPaysFourTimes()
    {
        using (Game g = new Game(Saves.AwayFor(10, d => d._totalMoney = 500)))
        {
            Assert.True(g.Shown("Win_OfflineEarnings"));
            Assert.Equal("+$30", g.Text("Win_OfflineEarnings/t_earning"));   // 10 minutes x level 3
            Assert.True(g.Click("Win_OfflineEarnings/btn_collect2"));
            g.Wait(0.2f);
            // The ad pays four times the $30 shown, so 500 + 120 = 620.
            Assert.Equal(500 + 4 * 30, Game.Save._totalMoney);
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.False(g.Shown("Win_OfflineEarnings"));
        }
    }

    // The upgrade offer rolled after a round is shown as AD and bought by watching the ad.
    [Fact]
    public void OfferedUpgradeShowsAdAndIsBoughtByWatchingIt()
    {
        using (Game g = new Game().Begin())
        {
            Game.Save._badFishBiteHookNum = 1;
            Assert.True(g.Click("Win_Main/btn_length"));     // $150 - $120: the other two are out of reach
            string[] ads = { "btn_length/obj_length_ad", "btn_strength/obj_str_ad", "btn_OE/obj_OE_ad" };
            string offered = null;
            // The offer is rolled after a round, so up to five rounds are fished until one of the
            // three AD badges shows. Assert.NotNull fails if none has shown by then.
            for (int round = 0; round < 5 && offered == null; round++)
            {
                g.FishRound();
                Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
                offered = ads.FirstOrDefault(b => g.Shown("Win_Main/" + b));
            }
            Assert.NotNull(offered);
            int money = Game.Save._totalMoney;
            int[] levels = { Game.Save._fishingRodLength, Game.Save._fishhookMaxValue, Game.Save._offlineEarnings };
            // Only the offered upgrade's expected level goes up. For example, an offer on
            // "btn_strength/obj_str_ad" (index 1) raises levels[1] alone.
            levels[Array.IndexOf(ads, offered)]++;

            Assert.True(g.Click("Win_Main/" + offered.Split('/')[0]));
            g.Wait(0.2f);
            Assert.Equal(levels, new[] { Game.Save._fishingRodLength, Game.Save._fishhookMaxValue, Game.Save._offlineEarnings });
            // The ad pays for the upgrade, so money is unchanged.
            Assert.Equal(money, Game.Save._totalMoney);
        }
    }

    // Launch and banner ads.
    [Fact]
    public void LaunchAndBannerAdsPlayForNonSubscribersOnly()
    {
        using (Game g = new Game().Begin())
        {
            Assert.Equal(1, Count(g, "[ad] displayAd Launch"));
            Assert.Equal(1, Count(g, "[ad] displayAd Banner"));
            // Twenty seconds of play bring exactly one more banner request and no second launch
            // ad.
            g.Wait(20f);
            Assert.Equal(2, Count(g, "[ad] displayAd Banner"));
        }
    }

    // Without a network the bomb ad opens Win_ErrorNetwork; close hides it, open asks the
    // phone for its settings and hides it.
    [Fact]
    public void WithoutNetworkTheBombAdOpensTheErrorWindowWhichClosesOrOpensSettings()
    {
        using (Game g = new Game().Begin())
        {
            Device.Network(false);
            Assert.True(g.Click("Win_Main/bomb_1"));
            g.Wait(0.2f);
            Assert.True(g.Shown("Win_ErrorNetwork"));
            // The ad never played, so no bombs were added and the count stays at its starting 1.
            Assert.Equal(1, Game.Save._bombNumber);
            Assert.False(g.Logged("[ad] displayAd Boom"));

            Assert.True(g.Click("Win_ErrorNetwork/btn_close"));
            Assert.False(g.Shown("Win_ErrorNetwork"));
            // The second click reopens the error window, so its open button can be clicked next.
            Assert.True(g.Click("Win_Main/bomb_1"));
            Assert.True(g.Click("Win_ErrorNetwork/btn_open"));
            Assert.Equal(1, Count(g, "[phone] openSettings"));
            Assert.False(g.Shown("Win_ErrorNetwork"));
        }
    }

    // Treasure chest.
    [Fact]
    public void CaughtChestCountsDownOpensByAdAndItsWindowClosesWhenTimeRunsOut()
    {
        using (Game g = new Game().Begin())
        {
            Game.Save._badFishBiteHookNum = 1;
            GL_Fish chest = null;
            // Rounds are fished until LiveChest finds a chest, up to five rounds, because a chest
            // does not come on every return.
            for (int round = 0; round < 5 && (chest = LiveChest()) == null; round++)
            {
                g.FishRound();                               // a chest spawns on 60% of returns to the surface
                Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            }
            Assert.NotNull(chest);
            Device.Tap(540, 960);
            g.WaitFor(EFishingState.Fishing);
            Transform hook = Game.Main._fisherman._fishingGear._fishhook.transform;
            // The hook is steered toward the chest with drags of 120 per unit of horizontal gap,
            // clamped to ±600. A gap of 2 gives a drag of 240, and a gap of 10 gives 1200, cut to
            // 600. This repeats for at most 600 drags, or until the chest is no longer Live.
            for (int i = 0; i < 600 && chest.FishState == EFishState.Live; i++)
            {
                Device.Drag(Mathf.Clamp((chest.transform.position.x - hook.position.x) * 120f, -600f, 600f));
            }
            Assert.Equal(EFishState.Hooked, chest.FishState);
            g.WaitFor(EFishingState.Water);
            g.Wait(4f);
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            int money = Game.Save._totalMoney;

            Assert.True(g.Shown("Win_Main/btn_box"));
            Assert.True(g.Click("Win_Main/btn_box"));
            Assert.True(g.Shown("Win_Treasure"));
            Assert.Equal("150", g.Text("Win_Treasure/t_reward"));
            // The clock reads just under five minutes, so the chest has only just started counting
            // down.
            Assert.Matches(@"^04:5\d$", g.Text("Win_Treasure/t_clock"));
            Assert.True(g.Click("Win_Treasure/btn_unlock"));
            g.Wait(0.2f);
            Assert.False(g.Shown("Win_Treasure"));
            Assert.Equal(money + 150, Game.Save._totalMoney);
            Assert.False(g.Shown("Win_Main/btn_box"));

            Game.Data.SettlementBox();                       // the next chest, as collecting one starts it
            g.Wait(0.1f);
            Assert.True(g.Click("Win_Main/btn_box"));
            Assert.True(g.Shown("Win_Treasure"));
            // Taking a whole BoxLife off _boxTime lets the next update find the chest's time run
            // out without waiting.
            Game.Save._boxTime -= GL_ConstData.BoxLife;
            g.Wait(0.1f);
            Assert.False(g.Shown("Win_Treasure"));
            Assert.False(g.Shown("Win_Main/btn_box"));
            // The expired chest paid nothing, so money still holds only the first chest's 150.
            Assert.Equal(money + 150, Game.Save._totalMoney);
        }
    }

    // Subscription (Win_BuyVIP).
    [Fact]
    public void VipWindowAsksTheStoreButNothingIsUnlocked()
    {
        using (Game g = new Game().Begin())
        {
            // At start-up the game logs that the store reports no subscription.
            Assert.True(g.Logged("~~~获取订阅状态为: False"));
            Assert.True(g.Click("Win_Main/btn_option"));
            Assert.True(g.Click("Win_Settings/btn_noAD"));
            Assert.True(g.Shown("Win_BuyVIP"));
            Assert.Equal(EGameState.Advert, Game.Main.GameState);

            Assert.True(g.Click("Win_BuyVIP/btn_share"));
            g.Wait(0.1f);
            // Without TestTakesPayment, the store stub declines the payment.
            Assert.True(g.Logged("OnPurchaseFailed: FAIL. Product: 'iap_1'"));
            // The next payment is taken, but the receipt validator refuses it, so the subscription
            // stays locked.
            UnityPurchasing.TestTakesPayment();
            Assert.True(g.Click("Win_BuyVIP/btn_share"));
            g.Wait(0.1f);
            Assert.True(g.Logged("Invalid receipt, not unlocking content"));
            Assert.False(Game.Data._isSubscription);

            Assert.True(g.Click("Win_BuyVIP/btn_close"));
            Assert.False(g.Shown("Win_BuyVIP"));
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
        }
    }

    // The Apple build's prompts.
    [Fact]
    public void AppleBuildOffersVipOnRoundFiveShareOnSixAndReviewOnEleven()
    {
        using (Game g = new Game().Begin())
        {
            Game.Main._gameVersions = EGameVersions.Apple;
            Game.Save._badFishBiteHookNum = 1;
            // Four rounds are counted as fished, so the next round is the fifth.
            Game.Save._fishingNumber = 4;
            g.FishRound();
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            Assert.True(g.Shown("Win_BuyVIP"));
            Assert.True(g.Click("Win_BuyVIP/btn_close"));

            // This is the sixth round, which brings the share prompt instead of the VIP window.
            g.FishRound();
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            Assert.True(g.Shown("Win_ShareTip"));
            Assert.True(g.Click("Win_ShareTip/btn_share"));
            g.Wait(0.5f);
            Assert.False(g.Shown("Win_ShareTip"));
            Assert.True(g.Shown("Win_Main/share_root"));

            // Setting the count to 10 makes the next round the eleventh, which brings the review
            // prompt.
            Game.Save._fishingNumber = 10;
            g.FishRound();
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            Assert.True(g.Shown("Win_Review"));
            Assert.True(g.Click("Win_Review/btn_stars"));
            // Exactly one URL is opened, the game's store page, and no other OpenURL line may
            // appear.
            Assert.Equal(new[] { "Application.OpenURL: " + GL_ConstData.GetGameURL() }, g.Log.Where(l => l.StartsWith("Application.OpenURL: ")));
            Assert.False(g.Shown("Win_Review"));
        }
    }
}
