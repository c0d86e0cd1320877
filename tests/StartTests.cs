// A new player, a returning player and the save file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerSeesTutorialThenMainWindow()
    {
        using (Game g = new Game())
        {
            Assert.DoesNotContain("texture 'loading_", Device.Describe());   // the loading canvas is hidden
            Assert.True(g.Shown("Win_Tutorial"));
            Assert.Equal(EGameState.None, Game.Main.GameState);
            // A new save starts with $150 and one bomb.
            Assert.Equal(150, Game.Save._totalMoney);
            Assert.Equal(1, Game.Save._bombNumber);
            // Begin closes the tutorial, raises the line and then opens the fishing tutorial.
            g.Begin();
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.False(g.Shown("Win_Tutorial"));
            Assert.Equal("$150", g.Text("Win_Main/text_money"));
            // Each button shows the next level's price; the rod goes from level 3 to 4, which
            // costs $120.
            Assert.Equal("$120", g.Text("Win_Main/btn_length/text_length_next"));
            Assert.Equal("$120", g.Text("Win_Main/btn_strength/text_str_next"));
            Assert.Equal("$120", g.Text("Win_Main/btn_OE/text_OE_next"));
            Assert.True(g.Shown("Win_Tutorial_Fishing"));
            // Fish are already in the pool once the line is up.
            Assert.NotEmpty(GameObject.Find("FishPool").GetComponentsInChildren<GL_Fish>());
        }
    }

    [Fact]
    public void ProgressIsSavedAndReadBackOnTheNextStart()
    {
        string dir;
        using (Game g = new Game().Begin())
        {
            Assert.True(g.Click("Win_Main/btn_length"));
            // One rod upgrade costs $120 of the starting $150, leaving $30.
            Assert.Equal(30, Game.Save._totalMoney);
            dir = g.SaveDir;
        }
        // The save file FishData is in the save folder by the time the first game is disposed.
        Assert.True(File.Exists(Path.Combine(dir, "FishData")));
        // A second game reading that folder skips the tutorial and restores the money and the rod
        // level.
        using (Game g = new Game(dir))
        {
            Assert.False(g.Shown("Win_Tutorial"));
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.Equal(30, Game.Save._totalMoney);
            Assert.Equal(4, Game.Save._fishingRodLength);
            Assert.Equal("40M", g.Text("Win_Main/btn_length/text_length_cur"));
        }
    }

    [Fact]
    public void PlayerAwayTenMinutesCollectsOfflineEarnings()
    {
        using (Game g = new Game(Saves.AwayFor(10.5)))
        {
            Assert.True(g.Shown("Win_OfflineEarnings"));
            Assert.Equal(EGameState.OfflineEarnings, Game.Main.GameState);
            // Ten and a half minutes away count as ten whole minutes at $3 a minute, giving $30.
            // Collecting then raises $150 to $180.
            Assert.Equal("+$30", g.Text("Win_OfflineEarnings/t_earning"));
            Assert.True(g.Click("Win_OfflineEarnings/btn_collect1"));
            Assert.Equal(180, Game.Save._totalMoney);
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Assert.False(g.Shown("Win_OfflineEarnings"));
        }
    }
}
