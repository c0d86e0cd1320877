// Settings, exit, language, developer console, data table, UI manager;
// and the UI manager's stacking rules.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    [Fact]
    public void SettingsMuteShareOnceAndOpenTheirPages()
    {
        using (Game g = new Game().Begin())
        {
            // Muting deactivates the audio player's object and unmuting activates it again, while
            // the button swaps its on and off icons.
            GameObject player = GL_AudioPlayback._instance.gameObject;
            Assert.True(g.Click("Win_Main/btn_option"));
            Assert.True(g.Shown("Win_Settings/btn_sound/sound_on"));
            g.Click("Win_Settings/btn_sound");
            Assert.False(player.activeSelf);
            Assert.True(g.Shown("Win_Settings/btn_sound/sound_off"));
            Assert.False(g.Shown("Win_Settings/btn_sound/sound_on"));
            g.Click("Win_Settings/btn_sound");
            Assert.True(player.activeSelf);

            g.Click("Win_Settings/btn_facebook");
            g.Click("Win_Settings/btn_twitter");
            // Between them, the two share buttons add $120 to the starting $150, and each logs one
            // share call.
            Assert.Equal(150 + 120, Game.Save._totalMoney);
            Assert.Equal(new[] { "[phone] shareToFacebook", "[phone] shareToTwitter" }, g.Log.Where(l => l.StartsWith("[phone] share")));

            // The more-games and review buttons each open one page through Application.OpenURL,
            // the review one at GL_ConstData.GetGameURL().
            g.Click("Win_Settings/btn_moreGames");
            g.Click("Win_Settings/btn_review");
            Assert.Equal(new[] { "Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.moregames", "Application.OpenURL: " + GL_ConstData.GetGameURL() },
                g.Log.Where(l => l.StartsWith("Application.OpenURL: ")));
            g.Click("Win_Settings/btn_policy");
            Assert.True(g.Shown("Win_UserPolicy"));
            g.Click("Win_UserPolicy/btn_close");
            g.Click("Win_Settings/btn_close");
            Assert.False(g.Shown("Win_Settings"));
            Assert.True(g.Shown("Win_Main"));
        }
    }

    [Fact]
    public void EscOpensExitWindowInEnglishBuildEscOrCancelClosesItExitQuits()
    {
        using (Game g = new Game().Begin())
        {
            // Escape does nothing in the default build. Only once _gameVersions is Foreign does it
            // open the exit window and switch to the Exit state.
            Device.Key(KeyCode.Escape);
            Assert.False(g.Shown("Win_ExitGame"));
            Game.Main._gameVersions = EGameVersions.Foreign;
            Device.Key(KeyCode.Escape);
            Assert.True(g.Shown("Win_ExitGame"));
            Assert.Equal(EGameState.Exit, Game.Main.GameState);
            // While the exit window is up, a tap on the screen does not cast.
            Device.Tap(540, 960);
            Assert.Equal(EGameState.Exit, Game.Main.GameState);
            // A second Escape closes the window and returns to WaterUp, as the close button also
            // does.
            Device.Key(KeyCode.Escape);
            Assert.False(g.Shown("Win_ExitGame"));
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Device.Key(KeyCode.Escape);
            g.Click("Win_ExitGame/btn_close");
            Assert.False(g.Shown("Win_ExitGame"));
            Assert.Equal(EGameState.WaterUp, Game.Main.GameState);
            Device.Key(KeyCode.Escape);
            // Only the window's open button quits, logged as Application.Quit.
            Assert.False(g.Logged("Application.Quit"));
            g.Click("Win_ExitGame/btn_open");
            Assert.True(g.Logged("Application.Quit"));
        }
    }

    [Fact]
    public void LanguageSwapsLocalizedTextsAndWindowWords()
    {
        using (Game g = new Game().Begin())
        {
            // The Chinese build shows its own words for the per-minute income and the fish count.
            Assert.Equal("+$3/分钟", g.Text("Win_Main/btn_OE/text_OE_cur"));
            Assert.Equal("3条鱼", g.Text("Win_Main/btn_strength/text_str_cur"));
            // A shipped label: Chinese text and font in the Chinese build, its own English text after the swap.
            Text label = g.UI("Win_Main/btn_length/label").GetComponent<Text>();
            Assert.Equal("长度", label.text);
            Assert.Equal("SourceHanSansCN-Heavy", label.font.name);
            Game.Data.Language = ELanguage.EN;
            Assert.Equal("LENGTH", label.text);

            // Windows opened after the swap use English words too, as the end window and the main
            // window's buttons show.
            g.FishRound();
            Assert.StartsWith("BEST: ", g.Text("Win_GameEndEarnings/earnings_root/t_bestNum"));
            g.Click("Win_GameEndEarnings/btn_collect1");
            Assert.EndsWith("/min", g.Text("Win_Main/btn_OE/text_OE_cur"));
            Assert.EndsWith("FISH", g.Text("Win_Main/btn_strength/text_str_cur"));

            Game.Data.Language = ELanguage.CN;
            Assert.Equal("长度", label.text);
        }
    }

    // The tap point Device.Describe gives for the nth console control whose line starts with start.
    static void TapConsole(string start, int nth = 0)
    {
        // Lines are matched after their indentation is trimmed, and nth counts the matching lines
        // from 0.
        string line = Device.Describe().Split('\n').Where(l => l.TrimStart().StartsWith(start)).ElementAt(nth);
        // The x and y follow the last " tap " in the line, which is five characters long, and are
        // separated by a space. They are parsed with the invariant culture so a decimal point
        // reads the same in every locale.
        string[] at = line.Substring(line.LastIndexOf(" tap ") + 5).Split(' ');
        Device.Tap(float.Parse(at[0], CultureInfo.InvariantCulture), float.Parse(at[1], CultureInfo.InvariantCulture));
    }

    static void TypeInto(int field, string text)
    {
        // Picks the console's unnamed text field at index field, in the order Device.Describe
        // lists them, and then types into it.
        TapConsole("textfield (unnamed)", field);
        Device.TypeText(text);
    }

    [Fact]
    public void ConsoleTogglesScalesTimeRunsCommandsAndSavesTypedData()
    {
        using (Game g = new Game())
        {
            Assert.DoesNotContain("[console]", Device.Describe());
            Device.Key(KeyCode.F12);
            Assert.Contains("textfield InputBox", Device.Describe());
            // Equals and Minus step the time scale by 0.5: 1 becomes 1.5, two Minus presses give
            // 0.5, and Equals brings it back to 1.
            Device.Key(KeyCode.Equals);
            Assert.Equal(1.5f, Time.timeScale);
            Device.Key(KeyCode.Minus);
            Device.Key(KeyCode.Minus);
            Assert.Equal(0.5f, Time.timeScale);
            Device.Key(KeyCode.Equals);
            Assert.Equal(1f, Time.timeScale);

            foreach (string order in new[] { "add self", "nonsense" })
            {
                TapConsole("textfield InputBox");
                Device.TypeText(order);
                Device.Key(KeyCode.Return);
            }
            // The console's log echoes each command followed by True when it ran and False for the
            // unknown one.
            Assert.Contains("label 'add self 发送True\\nnonsense 发送False\\n'", Device.Describe());

            // Fields 0, 1, 3 and 4 hold money, rod length, offline earnings and bombs. Field 2,
            // the hook, is left empty and saves as 0.
            TypeInto(0, "5000");
            TypeInto(1, "7");
            TypeInto(3, "2");
            TypeInto(4, "9");
            TapConsole("button '保存'");
            Assert.Equal(new[] { 5000, 7, 0, 2, 9 }, new[] { Game.Save._totalMoney, Game.Save._fishingRodLength,
                Game.Save._fishhookMaxValue, Game.Save._offlineEarnings, Game.Save._bombNumber });

            // This console button clears the ad upgrade offer and opens the main window even
            // before Begin. The money label shows the saved $5000 half a second later.
            Game.Data._adUpgradeIndex = 2;
            Assert.False(g.Shown("Win_Main"));
            TapConsole("button '爆炸'");
            Assert.Equal(0, Game.Data._adUpgradeIndex);
            Assert.True(g.Shown("Win_Main"));
            g.Wait(0.5f);
            Assert.Equal("$5000", g.Text("Win_Main/text_money"));

            Device.Key(KeyCode.F12);
            Assert.DoesNotContain("[console]", Device.Describe());
        }
    }

    [Fact]
    public void DataTableGivesListedRowsAndNullForUnknownIds()
    {
        // Row 2 carries every column, row 3 has an empty RemoveTime list, and id 4 is not listed
        // and gives null.
        DataModule.TableTestData row = GameDataTable.GetTableTestData(2);
        Assert.Equal("gold", row.Buff);
        Assert.Equal(2, row.Type);
        Assert.Equal(0.5f, row.BuffParam2);
        Assert.Equal(30f, row.Duration);
        Assert.Equal(new[] { 1, 2 }, row.RemoveTime);
        Assert.Empty(GameDataTable.GetTableTestData(3).RemoveTime);
        Assert.Null(GameDataTable.GetTableTestData(4));
    }

    [Fact]
    public void ManagerShowsHidesClosesAndCreatesWindows()
    {
        using (Game g = new Game().Begin())
        {
            UGUIManager ui = UGUIManager.Instance;
            // Showing a window that already exists, whether hidden or not, gives back the same
            // instance and puts it on top.
            Window_Base_UGUI settings = ui.ShowUI(UI_Path.Win_Settings);
            Assert.Same(settings, ui.GetUI("Win_Settings"));
            ui.HideUI("Win_Settings");
            Assert.False(g.Shown("Win_Settings"));
            ui.ShowUI(UI_Path.Win_Tutorial_Upgrade);
            Assert.Same(settings, ui.ShowUI(UI_Path.Win_Settings));
            Assert.True(g.Shown("Win_Settings"));
            Assert.Same(settings, ui.Dic_GetTop());
            // With the third argument true, the window is still returned but left inactive.
            Assert.False(ui.ShowUI(UI_Path.Win_ShareTip, null, true).gameObject.activeSelf);

            // CloseUI destroys the window. The short wait lets Unity finish the destroy, after
            // which the reference compares equal to null and the manager no longer finds it.
            ui.CloseUI(settings);
            g.Wait(0.02f);
            Assert.True(settings == null);
            Assert.Null(ui.GetUI("Win_Settings"));

            GameObject holder = g.UI("Win_Main/btn_box");
            // CreateUI parents the new window under holder at zero local position and names it
            // without a clone suffix. It leaves the window inactive when passed false and does not
            // register it with the manager.
            GameObject made = ui.CreateUI(UI_Path.Win_ExitGame, holder, false);
            Assert.Same(holder.transform, made.transform.parent);
            Assert.Equal("Win_ExitGame", made.name);
            Assert.Equal(Vector3.zero, made.transform.localPosition);
            Assert.False(made.activeSelf);
            Assert.Null(ui.GetUI("Win_ExitGame"));

            try
            {
                // eternityUI is static, so it is cleared in finally to keep it from carrying into
                // other tests.
                UGUIManager.eternityUI = ui.ShowUI(UI_Path.Win_Eternity);
                Vector3 world = Camera.main.transform.position + new Vector3(2.8125f, 5f, 10f);
                UI.UGUI_Base part = ui.CreateEternityUI(UI_Path.Win_ExitGame, world);
                Assert.Same(g.UI("Win_Eternity/EternityUI").transform, part.transform.parent);
                // A world point offset from the camera by (2.8125, 5, 10) lands at (810, 1440) on
                // the eternity layer.
                Assert.Equal(810f, part.transform.position.x, 2);
                Assert.Equal(1440f, part.transform.position.y, 2);
            }
            finally
            {
                UGUIManager.eternityUI = null;
            }

            ui.HideAllUI();
            Assert.False(g.Shown("Win_Main"));
            Assert.NotNull(ui.GetUI("Win_Main"));
            ui.ShowUI(UI_Path.Win_GameMain);
            // CloseAllUIBut keeps the named windows, lets a name with no window pass, and destroys
            // the rest.
            ui.CloseAllUIBut("Win_Main", "Win_Nothing");
            g.Wait(0.02f);
            Assert.Null(ui.GetUI("Win_Tutorial_Upgrade"));
            Assert.True(g.Shown("Win_Main"));
            // CloseAllUI destroys every window, the main one included, so neither the manager nor
            // a search finds it.
            ui.CloseAllUI();
            g.Wait(0.02f);
            Assert.Null(ui.GetUI("Win_Main"));
            Assert.Null(g.UI("Win_Main"));
        }
    }

    [Fact]
    public void StackingOrdersShownAboveAndHiddenBelowAndTopSkipsEternityAndFirst()
    {
        using (Game g = new Game())
        {
            UGUIManager ui = UGUIManager.Instance;
            Window_Base_UGUI first = ui.GetUI("Win_Tutorial");
            // The tutorial shown at start sits at sorting order 1 but is not reported as top.
            Assert.Equal(1, first.GetComponent<Canvas>().sortingOrder);
            Assert.Null(ui.Dic_GetTop());
            Window_Base_UGUI settings = ui.ShowUI(UI_Path.Win_Settings);
            Assert.Equal(2, settings.GetComponent<Canvas>().sortingOrder);
            try
            {
                // The eternity window takes the next order but is skipped as top, so settings
                // stays on top.
                UGUIManager.eternityUI = ui.ShowUI(UI_Path.Win_Eternity);
                Assert.Same(settings, ui.Dic_GetTop());
                // Showing the tutorial again lifts it to order 4, above the eternity window, and
                // it becomes top.
                ui.ShowUI(UI_Path.Win_Tutorial);
                Assert.Equal(4, first.GetComponent<Canvas>().sortingOrder);
                Assert.Same(first, ui.Dic_GetTop());
                ui.HideAllUI();
                // Hiding all moves every window below zero: the tutorial to -1, settings to -2 and
                // the eternity window to -3, and none is top.
                Assert.Equal(new[] { -1, -2, -3 }, new[] { first, settings, UGUIManager.eternityUI }.Select(w => w.GetComponent<Canvas>().sortingOrder));
                Assert.Null(ui.Dic_GetTop());
            }
            finally
            {
                UGUIManager.eternityUI = null;
            }
        }
    }
}
