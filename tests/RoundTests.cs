// A round of fishing, the bad fish and the bomb.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    static List<string> Floats(Game g)
    {
        return g.UI("Win_Game/reward_root").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
    }

    [Fact]
    public void RoundCatchesFishAndCollectsTheirMoney()
    {
        using (Game g = new Game().Begin())
        {
            // A tap on the screen while the line is up casts it, switching the game to WaterDown
            // and the main window to the game window.
            Device.Tap(540, 960);
            Assert.Equal(EGameState.WaterDown, Game.Main.GameState);
            Assert.True(g.Shown("Win_Game"));
            Assert.False(g.Shown("Win_Main"));
            g.WaitFor(EFishingState.Fishing);
            // The hook settles at a depth of -30, compared to one decimal place.
            Assert.Equal(-30f, Game.Main.FishhookPosition.y, 1);
            Saves.SwimToHook(EFishType.Normal);
            Assert.Equal(1, Game.Main.CurFishNumber);
            Assert.Contains(Floats(g), t => t.StartsWith("+$"));
            // The short wait comes before the counter is read; it shows one caught fish over the
            // starting capacity of three.
            g.Wait(0.1f);
            Assert.Equal("1/3", g.Text("Win_Game/text_fishNum"));
            Device.Drag(300);
            Assert.True(Game.Main.FishhookPosition.x > 0f);
            // A fish reborn facing left, as it faced before, is mirrored again.
            GL_Fish reborn = Object.FindObjectsOfType<GL_Fish>().First(f => f.FishState == EFishState.Live);
            reborn.RebirthFish(reborn.transform.position, (int)EFishForward.Left);
            reborn.RebirthFish(reborn.transform.position, (int)EFishForward.Left);
            Assert.True(reborn.transform.localScale.x < 0f);
            g.FishRound();
            // The expected total is summed from the round's bonus list. On a first round the end
            // window must show that same figure both as the earnings and as the best score.
            int sum = Game.Main.GetFishingBonusMoneys().Sum();
            Assert.True(sum > 0);
            Assert.True(g.Shown("Win_GameEndEarnings"));
            Assert.Equal("+$" + sum, g.Text("Win_GameEndEarnings/earnings_root/t_earnings"));
            Assert.Equal("最高分: " + sum, g.Text("Win_GameEndEarnings/earnings_root/t_bestNum"));
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            // Collecting adds the round's total to the starting $150 and raises the line, and the
            // upgrade tutorial follows.
            Assert.Equal(150 + sum, Game.Save._totalMoney);
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.True(g.Shown("Win_Main"));
            Assert.True(g.Shown("Win_Tutorial_Upgrade"));
        }
    }

    [Fact]
    public void FullHookRisesAtOnceAndCollectsItsFish()
    {
        using (Game g = new Game().Begin())
        {
            // A capacity of one means the first fish fills the hook, so it starts rising at once.
            Game.Save._fishhookMaxValue = 1;
            g.Cast();
            GL_Fish fish = Saves.SwimToHook(EFishType.Normal);
            Assert.Equal(EFishingState.FishhookRising, Game.Main._fisherman.FishingState);
            g.FishRound();
            Assert.True(g.Click("Win_GameEndEarnings/btn_collect1"));
            Assert.Equal(150 + fish._price, Game.Save._totalMoney);
        }
    }

    [Fact]
    public void FirstBadBiteOpensBombTipWithAFreeBombAndStopsTime()
    {
        using (Game g = new Game().Begin())
        {
            // With no stored bombs, the first bad bite still hands out one bomb for this cast.
            Game.Save._bombNumber = 0;
            g.Cast();
            GL_Fish bad = Saves.SwimToHook(EFishType.Bad);
            Assert.True(g.Shown("Win_BombTip"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1, Game.Main.GameBombNumber);
            Assert.Equal(1, Game.Save._badFishBiteHookNum);
            // Time is stopped at scale 0, so the hook's depth must not change over a second's
            // wait.
            float y = Game.Main.FishhookPosition.y;
            g.Wait(1f);
            Assert.Equal(y, Game.Main.FishhookPosition.y);
            // Pressing the tip's bomb restores normal time. A second later the bad fish is gone
            // and the free bomb is spent.
            Assert.True(g.Click("Win_BombTip/btn_bomb"));
            Assert.Equal(1f, Time.timeScale);
            g.Wait(1f);
            Assert.False(g.Shown("Win_BombTip"));
            Assert.False(bad.gameObject.activeSelf);
            Assert.Equal(0, Game.Main.GameBombNumber);
        }
    }

    [Fact]
    public void BadFishEatsGoldenBeforeGoodFish()
    {
        using (Game g = new Game().Begin())
        {
            // A bad bite is already on record, and with room for five fish the hook stays down
            // while the bad fish eats.
            Game.Save._badFishBiteHookNum = 1;
            Game.Save._fishhookMaxValue = 5;
            g.Cast();
            GL_Fish good = Saves.SwimToHook(EFishType.Normal);
            Game.Main.GoldenFishSucceed();
            GL_Fish golden = Saves.SwimToHook(EFishType.Golden);
            Saves.SwimToHook(EFishType.Bad);
            // Bites at 0.5 s and 1.0 s take two fifths of the golden fish, leaving 0.6, while the
            // good fish is untouched.
            g.Wait(1.1f);
            // One bite each 0.5 s, a fifth of the fish each.
            Assert.Equal(0.6f, golden._integrity, 3);
            Assert.Equal(1f, good._integrity);
            Assert.Contains(Floats(g), t => t.StartsWith("-$"));
            // By 3.6 s the golden fish's five bites are done and it is gone, and the bad fish has
            // moved on to the good fish.
            g.Wait(2.5f);
            Assert.False(golden.gameObject.activeSelf);
            Assert.True(good._integrity < 1f);
        }
    }

    [Fact]
    public void BombButtonBlowsUpTheBadFishAndSpendsABomb()
    {
        using (Game g = new Game().Begin())
        {
            // Two stored bombs give two for this cast.
            Game.Save._badFishBiteHookNum = 1;
            Game.Save._bombNumber = 2;
            Device.Tap(540, 960);
            Assert.Equal(2, Game.Main.GameBombNumber);
            g.WaitFor(EFishingState.Fishing);
            GL_Fish bad = Saves.SwimToHook(EFishType.Bad);
            Assert.True(g.Click("Win_Game/btn_tor"));
            // While the bomb is in use, its button can't be pressed again.
            Assert.False(g.Pressable("Win_Game/btn_tor"));
            g.Wait(1f);
            Assert.False(bad.gameObject.activeSelf);
            // One bomb comes off both the stored count and the cast's count.
            Assert.Equal(1, Game.Save._bombNumber);
            Assert.Equal(1, Game.Main.GameBombNumber);
        }
    }

    [Fact]
    public void BombButtonDoesNothingWithNoneLeft()
    {
        using (Game g = new Game().Begin())
        {
            // With none left while the line is down the button does nothing.
            Game.Save._bombNumber = 0;
            g.Cast();
            // The button takes the click, yet no bomb is set off.
            Assert.True(g.Click("Win_Game/btn_tor"));
            Assert.False(Game.Main._fisherman._fishingGear._bomb.isUsingBomb);
        }
    }
}
