// The game's rules: upgrade prices, the bomb allowance and count, the offline cap,
// the chest price and countdown's start, the ad-paid upgrade offer and the interstitial count.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RuleTests
{
    [Fact]
    public void UpgradePricesRoundToNearestAndAreMaxAboveLevel40()
    {
        // Rod level 40 and hook level 9 put one upgrade past the last priced level and one just
        // below it.
        using (Game g = new Game(Saves.AwayFor(0, d => { d._fishingRodLength = 40; d._fishhookMaxValue = 9; })))
        {
            int[] grades = { 1, 3, 4, 10, 40, 41 };
            // Each price is CalculatePrice of the level: 3 costs 95, 4 costs 120 and 40 costs
            // 491974, while anything past 40 is int.MaxValue.
            Assert.Equal(new[] { 60, 95, 120, 480, 491974, int.MaxValue }, grades.Select(Game.Data.CalculatePrice));
            // The buttons show the next level's price. Rod level 40 looks up 41 and reads Max, and
            // hook level 9 shows level 10's $480.
            Assert.Equal("Max", g.Text("Win_Main/btn_length/text_length_next"));
            Assert.Equal("$480", g.Text("Win_Main/btn_strength/text_str_next"));
        }
    }

    [Fact]
    public void CastBombAllowanceAndStoredBombCount()
    {
        using (Game g = new Game())
        {
            GL_CoreData d = Game.Data;
            int[] stored = { 0, 2, 3, 50 };
            // The cast's bomb allowance is the stored count capped at three: 0, 2, 3 and 50 give
            // 0, 2, 3 and 3.
            Assert.Equal(new[] { 0, 2, 3, 3 }, stored.Select(n => { d._data._bombNumber = n; d.FishInit(); return d._curFishMaxBombNumber; }));
            Assert.Equal(3, d._curFishBombNumber);

            d._data._bombNumber = 5;
            // Spending one takes it from both counts: stored 5 becomes 4, and the cast's 3, left
            // from the last FishInit, becomes 2.
            d.AddBombNumber(-1);
            Assert.Equal(new[] { 4, 2 }, new[] { d._data._bombNumber, d._curFishBombNumber });
            // The stored count clamps at 0 below and 999 above.
            d.AddBombNumber(-9);
            Assert.Equal(0, d._data._bombNumber);
            d._data._bombNumber = 998;
            d.AddBombNumber(3);
            Assert.Equal(999, d._data._bombNumber);
        }
    }

    [Fact]
    public void OfflineEarningsAreCappedAtFourTimesTheDearestUpgrade()
    {
        // 161 minutes x level 3 = 483 passes the cap of 4 x $120 by less than 4.
        using (Game g = new Game(Saves.AwayFor(161.5)))
        {
            Assert.Equal(4 * 120, Game.Main.TheOfflineEarnings);
            Assert.Equal("+$480", g.Text("Win_OfflineEarnings/t_earning"));
        }
    }

    [Fact]
    public void ChestPriceFollowsTheLevelsAndTheCountdownStarts()
    {
        using (Game g = new Game())
        {
            GL_CoreData d = Game.Data;
            d._data._fishingRodLength = 5;
            d._data._fishhookMaxValue = 7;
            d.SettlementBox();
            Assert.Equal(491, d._data._boxPrice);            // 70^1.0008 x 7
            d.DoUpdate(0f);
            // A zero-length update is enough to start the chest countdown, which then reads
            // between 299 and 300.
            Assert.InRange(d._uiShowBoxTime, 299, 300);
        }
    }

    [Fact]
    public void UpgradeOfferIsOnlyForUnaffordableUpgradesAndNeedsAnAd()
    {
        // $200: the rod is at Max (never offered), the hook's $604 is out of reach, offline earnings' $120 is not.
        using (Game g = new Game(Saves.AwayFor(0, d => { d._totalMoney = 200; d._fishingRodLength = 40; d._fishhookMaxValue = 10; })))
        {
            HashSet<int> offers = new HashSet<int>();
            for (int i = 0; i < 40; i++)
            {
                // The offer is drawn anew on each refresh, so 40 refreshes gather the indexes it
                // picks; only 0 and 2 may appear, 0 being no offer.
                Game.Data.RefreshUpgradeData();
                offers.Add(Game.Data._adUpgradeIndex);
            }
            Assert.Equal(new[] { 0, 2 }, offers.OrderBy(o => o));

            // With the network off no ad can be shown, so every refresh gives 0.
            UnityEngine.Device.Network(false);
            for (int i = 0; i < 20; i++)
            {
                Game.Data.RefreshUpgradeData();
                Assert.Equal(0, Game.Data._adUpgradeIndex);
            }
        }
    }

    [Fact]
    public void EveryFourthRoundAsksForAnInterstitial()
    {
        using (Game g = new Game())
        {
            for (int round = 1; round <= 8; round++)
            {
                Singleton<GL_AD_Logic>._instance.AddNumber();
                // Integer division gives the expected count: rounds 1 to 3 expect none, round 4
                // expects one and round 8 expects two.
                Assert.Equal(round / 4, AdTests.Count(g, "[ad] displayAd Playing"));
            }
        }
    }
}
