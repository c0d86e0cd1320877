// The UI parts, camera and background, audio; and the navigation and stencil rules.
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

// A window as the game writes them: registers names from its UILink, uses the helpers in Refresh, hears its controls.
public class PartsProbe : Window_Base_UGUI
{
    /// <summary>
    /// Refresh returns at once while this is false; it is set right after the component is added,
    /// so the helpers run on the first refresh the game gives the window.
    /// </summary>
    public bool Fill;
    /// <summary>
    /// Each control callback appends one string in the order it fires, so the whole list can be
    /// compared at once, including changes raised by Refresh itself.
    /// </summary>
    public List<string> Heard = new List<string>();

    /// <summary>
    /// Each registered name must match the name of a UILink entry on the same object; the helpers
    /// in Refresh and the control callbacks then find parts by these names.
    /// </summary>
    protected override void InitUI()
    {
        rigistTexts("label");
        rigistImages("icon");
        rigistButtons("btn");
        rigistSliders("slider");
        rigistToggles("t1", "t2");
        rigistDropdowns("drop");
        rigistGameObjects("panel");
    }

    public override void Refresh()
    {
        if (!Fill) return;
        // The C# literal holds a backslash and an n, not a line break; the label is expected to
        // end up with a real newline, so setText turns that pair into one.
        setText("label", "a\\nb");
        setTextAlpha("label", 0.5f);
        // A null sprite is expected to leave the Image disabled rather than showing an empty
        // graphic.
        setImage("icon", null);
        // The icon's sprite is 64 by 32, and after this call its sizeDelta is expected to be 65 by
        // 33.
        setImageNativeSize("icon");
        setImageFillPercent("icon", 0.3f);
        // Only the normal color is expected to change to red; highlighted and selected stay at the
        // default ColorBlock values.
        SetButtonTrans("btn", Color.red, Color.black, Color.black, Color.black);
        setActive("panel", false);
        // Setting the value fires onSliderChange, which is why "slider 0.25" is the first entry in
        // Heard, ahead of any click.
        SetSliderValue("slider", 0.25f);
    }

    public override void update() { }
    /// <summary>
    /// Button names come from the clicked object, so "click btn" follows the hierarchy name set by
    /// With.
    /// </summary>
    public override void OnClickButton(GameObject go) { Heard.Add("click " + go.name); }
    /// <summary>
    /// Toggles report their group's object name first; with t1 on, clicking t2 yields "group t1
    /// False" and then "group t2 True".
    /// </summary>
    public override void onToggleChange(GameObject group, GameObject go, bool on) { Heard.Add(group.name + " " + go.name + " " + on); }
    public override void onSliderChange(GameObject go, float value) { Heard.Add(go.name + " " + value); }
    public override void onDropdownChange(GameObject go, int value) { Heard.Add(go.name + " " + value); }
    public override void onDropdownClick(GameObject go) { Heard.Add("open " + go.name); }

    /// <summary>
    /// Types s into the label over the given seconds and calls done when the whole string is shown;
    /// the return is expected to equal seconds.
    /// </summary>
    public float Print(string s, float seconds, System.Action done) { return setPrinterText("label", s, seconds, done); }
    /// <summary>
    /// Looks up an arrLinks entry by name and returns its objects in link order.
    /// </summary>
    public GameObject[] Group(string name) { return getGameObjectList(name); }
    public void Inventory(GameObject go, List<GameObject> list) { addNavationForInventoryList(go, list); }
    public void Ring(List<Button> list, bool vertical) { addNavationForList(list, vertical); }
    public void Grid(List<Button> list, int width) { addNavationForList_Grid(list, width); }
    public void Columns(List<Button>[] columns) { addNavationFor2DList(columns); }
}

/// <summary>
/// Counts pointer down and up on the object beneath the pass-through, so a tap that reached it
/// twice or not at all would show in the list.
/// </summary>
public class PointerRecorder : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public List<string> Heard = new List<string>();
    public void OnPointerDown(PointerEventData d) { Heard.Add("down"); }
    public void OnPointerUp(PointerEventData d) { Heard.Add("up"); }
}

public class PartsTests
{
    // The stand-in makes UI objects (with a RectTransform) only from prefabs, so a bare one is cloned.
    static GameObject Ui(string name, Transform parent, float x = 0f, float y = 0f)
    {
        // Each call loads the Win_Eternity prefab and clones its EternityUI child under parent, so
        // the result has a RectTransform and whatever components that child carries.
        GameObject bare = Resources.Load<GameObject>(UI_Path.Win_Eternity).transform.Find("EternityUI").gameObject;
        GameObject go = Object.Instantiate(bare, parent);
        go.name = name;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject With<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Ui(name, parent);
        // T is added after cloning, so the clone must not already carry a component of that type.
        go.AddComponent<T>();
        return go;
    }

    static UILink.Data Link(string name, GameObject go) { return new UILink.Data { name = name, linkObj = go }; }

    [Fact]
    public void WindowPartsRegisterHelpPassClicksSlideFitAndRebuild()
    {
        using (Game g = new Game())
        {
            // Parts sits under UGUIRoot, so the Device.Click paths start at "Parts/", and Game.UI
            // finds them the same way.
            Transform parts = Ui("Parts", GameObject.Find("UGUIRoot").transform, -340f, 540f).transform;
            parts.gameObject.AddComponent<Canvas>().sortingOrder = 100;

            GameObject root = Ui("Probe", parts);
            GameObject label = With<Text>("label", root.transform), icon = With<Image>("icon", root.transform);
            // A 64 by 32 texture gives a known native size to check setImageNativeSize against.
            icon.GetComponent<Image>().sprite = Sprite.Create(new Texture2D(64, 32), new Rect(0, 0, 64, 32), Vector2.zero);
            GameObject btn = With<Button>("btn", root.transform), slider = With<Slider>("slider", root.transform);
            GameObject drop = With<GameDropDown>("drop", root.transform), panel = Ui("panel", root.transform);
            ToggleGroup group = With<ToggleGroup>("group", root.transform).GetComponent<ToggleGroup>();
            GameObject t1 = With<Toggle>("t1", group.transform), t2 = With<Toggle>("t2", group.transform);
            t1.GetComponent<Toggle>().group = group;
            t2.GetComponent<Toggle>().group = group;
            // t1 starts on so that turning t2 on switches t1 off, giving the two toggle entries in
            // Heard.
            t1.GetComponent<Toggle>().isOn = true;
            UILink link = root.AddComponent<UILink>();
            // "Label" links the icon as well, while setText targets "label"; the label text
            // assertions show the lowercase entry is the one used.
            link.Links = new[] { Link("Label", icon), Link("label", label), Link("icon", icon), Link("btn", btn), Link("slider", slider), Link("drop", drop),
                Link("panel", panel), Link("t1", t1), Link("t2", t2) };
            // The array entry "pair" is what Group returns, expected as t1 then t2.
            link.arrLinks = new[] { new UILink.ArrayData { name = "pair", linkObjs = new[] { t1, t2 } } };
            PartsProbe probe = root.AddComponent<PartsProbe>();
            probe.Fill = true;
            // One short wait lets the window run InitUI and Refresh before anything is checked.
            g.Wait(0.02f);

            Assert.Equal("a\nb", label.GetComponent<Text>().text);
            Assert.Equal(0.5f, label.GetComponent<Text>().color.a);
            Assert.False(icon.GetComponent<Image>().enabled);
            Assert.Equal(new Vector2(65, 33), ((RectTransform)icon.transform).sizeDelta);
            Assert.Equal(0.3f, icon.GetComponent<Image>().fillAmount);
            ColorBlock colors = btn.GetComponent<Button>().colors;
            Assert.Equal(Color.red, colors.normalColor);
            Assert.Equal(ColorBlock.defaultColorBlock.highlightedColor, colors.highlightedColor);
            Assert.Equal(ColorBlock.defaultColorBlock.selectedColor, colors.selectedColor);
            Assert.False(panel.activeSelf);
            Assert.Equal(new[] { t1, t2 }, probe.Group("pair"));
            Assert.True(g.Click("Parts/Probe/btn"));
            Assert.True(g.Click("Parts/Probe/group/t2"));
            Assert.True(g.Click("Parts/Probe/drop"));
            // Setting the value in code still raises onDropdownChange, adding "drop 2" after the
            // "open drop" from the click.
            drop.GetComponent<GameDropDown>().value = 2;
            Assert.Equal(new[] { "slider 0.25", "click btn", "group t1 False", "group t2 True", "open drop", "drop 2" }, probe.Heard);
            bool printed = false;
            Assert.Equal(1f, probe.Print("hello", 1f, () => printed = true));
            g.Wait(0.5f);
            // Half of the one second shows part of the five letters, somewhere from one to four of
            // them.
            Assert.InRange(label.GetComponent<Text>().text.Length, 1, 4);
            // At 1.1 s the time is past, so done has run and the full text stays.
            g.Wait(0.6f);
            Assert.True(printed);
            Assert.Equal("hello", label.GetComponent<Text>().text);

            GameObject under = With<Image>("under", parts);
            Button underButton = under.AddComponent<Button>();
            PointerRecorder recorder = under.AddComponent<PointerRecorder>();
            int clicks = 0;
            underButton.onClick.AddListener(() => clicks++);
            GameObject over = With<Image>("over", parts);
            // The pass-through sits above the button; the tap below must still reach the button's
            // pointer handlers and click.
            over.AddComponent<UIClickPassThrough>();
            // The tap lands on a graphic of the pass-through's own; the button beneath clicks once.
            With<Text>("overLabel", over.transform);
            // Both share one position so a single tap covers the pass-through and the button under
            // it.
            under.transform.localPosition = over.transform.localPosition = new Vector3(0, -300, 0);
            Device.Tap(200, 1200);
            Assert.Equal(new[] { "down", "up" }, recorder.Heard);
            Assert.Equal(1, clicks);

            GameObject slide = Ui("slide", parts, 300f, 0f);
            GameObject mover = With<Button>("mover", parts);
            // The mover button toggles slide between startTarget and endTarget at moveSpeed units
            // per second.
            UI_PartMove move = mover.AddComponent<UI_PartMove>();
            move.root = slide;
            move.startTarget = new Vector2(300, 0);
            move.endTarget = new Vector2(300, 200);
            move.moveSpeed = 400;
            // A frame before the click lets UI_PartMove set itself up first.
            g.Wait(0.02f);
            g.Click("Parts/mover");
            g.Wait(0.25f);
            // At 400 units per second, 0.25 s covers about 100 of the 200 units, so y lies between
            // 50 and 150.
            Assert.InRange(slide.transform.localPosition.y, 50f, 150f);
            g.Wait(0.4f);
            // After 0.65 s in all, 260 units of travel exceed the 200 needed, so slide rests
            // exactly on endTarget.
            Assert.Equal(new Vector3(300, 200, 0), slide.transform.localPosition);
            g.Click("Parts/mover");
            g.Wait(0.6f);
            // The second click sends it back; 200 units at 400 per second take 0.5 s, within the
            // 0.6 s waited.
            Assert.Equal(new Vector3(300, 0, 0), slide.transform.localPosition);

            GameObject box = Ui("box", parts);
            GameObject tall = Ui("tall", box.transform);
            Text tallText = tall.AddComponent<Text>();
            tallText.text = "a\nb";
            tallText.fontSize = 20;
            tall.AddComponent<UGUI_AutoTextHeight>();
            // Two lines at font size 20 are expected to make the text 48 high, with its width kept
            // at 100.
            Assert.Equal(new Vector2(100, 48), ((RectTransform)tall.transform).sizeDelta);
            // The parent box is expected to grow to 58, ten more than the text it holds.
            Assert.Equal(new Vector2(100, 58), ((RectTransform)box.transform).sizeDelta);
            tallText.text = "a";
            g.Wait(0.02f);
            // With one line the height drops to 24 on the next frame, so the component also reacts
            // to later text changes.
            Assert.Equal(24f, ((RectTransform)tall.transform).sizeDelta.y);
            Text wideText = With<Text>("wide", parts).GetComponent<Text>();
            wideText.text = "hello";
            wideText.fontSize = 20;
            wideText.gameObject.AddComponent<UGUI_AutoTextWidth>();
            // Width follows the text, 50 for "hello" at size 20, while the height stays at 100.
            Assert.Equal(new Vector2(50, 100), wideText.rectTransform.sizeDelta);

            RefreshLayout layout = Ui("layout", parts).AddComponent<RefreshLayout>();
            int before = LayoutRebuilder.RebuildCount;
            g.Wait(0.05f);
            // Four rebuilds are expected during 0.05 s, each of the layout's own transform.
            Assert.Equal(before + 4, LayoutRebuilder.RebuildCount);
            Assert.Same(layout.transform, LayoutRebuilder.LastRebuilt);
        }
    }

    [Fact]
    public void CameraFollowsHookPastHalfWidthAndBackgroundFitsTheScreen()
    {
        using (Game g = new Game().Begin())
        {
            // The game is expected to start with this screen width in world units; the camera
            // offsets below are measured from it.
            Assert.Equal(5.625f, Game.Data._ScreenWidth, 3);
            Transform cam = Camera.main.transform;
            Transform hook = Game.Main._fisherman._fishingGear._fishhook.transform;
            Device.Tap(540, 960);
            g.WaitFor(EFishingState.Fishing);
            // While the hook stays near the middle the camera keeps x at 0 but follows the hook's
            // depth.
            Assert.Equal(0f, cam.position.x);
            Assert.Equal(hook.position.y, cam.position.y);
            Game.Data._ScreenWidth = 30f;
            Device.Drag(960);
            Assert.Equal(8f, hook.position.x, 3);
            // With the hook dragged to x 8 the camera trails it by 5.625; dragging 1920 the other
            // way mirrors this to x -8.
            Assert.Equal(8f - 5.625f, cam.position.x, 3);
            Device.Drag(-1920);
            Assert.Equal(-8f + 5.625f, cam.position.x, 3);

            GL_BackgroundAdaptation adapt = Object.FindObjectOfType<GL_BackgroundAdaptation>();
            adapt._size2 = 450f;
            // With _size2 set to 450, a refresh is expected to leave obj1 at scale 1 and stretch
            // obj2 to 2.5.
            adapt.RefreshResolution();
            Assert.Equal(1f, adapt._obj1.transform.localScale.x, 3);
            Assert.Equal(2.5f, adapt._obj2.transform.localScale.x, 3);

            SetObjs scatter = Object.FindObjectOfType<SetObjs>();
            SpriteRenderer[] weeds = scatter.root.GetComponentsInChildren<SpriteRenderer>();
            // The weeds are expected 12 apart in depth, within six units of center, drawn at order
            // 16 with weed_ sprites.
            Assert.Equal(new[] { -48f, -36f, -24f }, weeds.Select(w => w.transform.position.y));
            Assert.All(weeds, w => Assert.InRange(w.transform.position.x, -6f, 6f));
            Assert.All(weeds, w => Assert.Equal(16, w.sortingOrder));
            Assert.All(weeds, w => Assert.StartsWith("weed_", w.sprite.name));
        }
    }

    [Fact]
    public void SoundsRemoveThemselvesAfterTheirClipUnlessLoopingAndMuteWithThePlayer()
    {
        using (Game g = new Game())
        {
            GL_AudioPlayback player = GL_AudioPlayback._instance;
            // 44100 samples at 44100 Hz make a clip of one second, which sets the timings below.
            AudioClip clip = AudioClip.Create("Beep", 44100, 1, 44100, false);
            GL_Audio audio = new GameObject("beep").AddComponent<GL_Audio>();
            audio._clip = clip;
            audio._volume = 0.5f;
            GameObject emitter = new GameObject("emitter");
            emitter.transform.position = new Vector3(3, 4, 0);

            AudioSource flat = player.Play2D(audio);
            AudioSource atEmitter = player.Play(clip, emitter.transform, 0.8f);
            AudioSource atPoint = player.Play(clip, new Vector3(1, 2, 0));
            AudioSource looping = player.Play(clip, Vector3.zero, 1f, 1f, true);
            Assert.Equal(0.5f, flat.volume);
            Assert.True(flat.isPlaying);
            Assert.Same(clip, flat.clip);
            // A sound without an emitter hangs under the playback object, while one with an
            // emitter follows that transform.
            Assert.Same(player.transform, flat.transform.parent);
            Assert.Same(emitter.transform, atEmitter.transform.parent);
            Assert.Equal(new Vector3(3, 4, 0), atEmitter.transform.position);
            Assert.Same(player.transform, atPoint.transform.parent);
            Assert.Equal(new Vector3(1, 2, 0), atPoint.transform.position);
            Assert.True(looping.loop);

            g.Wait(0.9f);
            Assert.True(flat != null && atEmitter != null && atPoint != null);
            g.Wait(0.2f);
            // After 1.1 s the one-second clips are over and their sources destroyed; Unity objects
            // compare equal to null once destroyed.
            Assert.True(flat == null && atEmitter == null && atPoint == null);
            Assert.True(looping != null);
            Game.Data.StopAudio(looping);
            g.Wait(0.02f);
            // A looping source stays until StopAudio, and is gone one frame later.
            Assert.True(looping == null);

            player.AudioOnOff(false);
            // With audio off, 2D sounds come back inactive while sounds on an emitter still play.
            Assert.False(player.Play2D(audio).gameObject.activeInHierarchy);
            Assert.True(player.Play(clip, emitter.transform).gameObject.activeInHierarchy);
            player.AudioOnOff(true);
        }
    }

    static List<Button> Buttons(int n)
    {
        // Fresh buttons named b0 up to b(n-1), each on its own GameObject with no parent.
        return Enumerable.Range(0, n).Select(i => new GameObject("b" + i).AddComponent<Button>()).ToList();
    }

    static PartsProbe Probe()
    {
        // Resets the player so navigation can be built on a bare GameObject without starting the
        // game.
        Player.Reset();
        return new GameObject("nav").AddComponent<PartsProbe>();
    }

    [Fact]
    public void InventorySplitsIntoTwoColumnsUnderItsHeader()
    {
        PartsProbe probe = Probe();
        Button head = Buttons(1)[0];
        List<Button> b = Buttons(5);
        probe.Inventory(head.gameObject, b.Select(x => x.gameObject).ToList());
        Assert.Same(b[0], head.navigation.selectOnDown);
        // Five items split into a column of three (b0 to b2) and one of two (b3, b4); the top of
        // each column goes up to the header.
        Assert.Equal(new Selectable[] { head, b[0], b[1], head, b[3] }, b.Select(x => x.navigation.selectOnUp));
        Assert.Equal(new Selectable[] { b[1], b[2], null, b[4], null }, b.Select(x => x.navigation.selectOnDown));
        // Rows pair across columns, b0 with b3 and b1 with b4; b2 has no partner and keeps right
        // empty.
        Assert.Equal(new Selectable[] { b[3], b[4], null, null, null }, b.Select(x => x.navigation.selectOnRight));
        Assert.Equal(new Selectable[] { null, null, null, b[0], b[1] }, b.Select(x => x.navigation.selectOnLeft));
    }

    [Fact]
    public void ListsWrapAroundAndGridsStopAtRowEnds()
    {
        PartsProbe probe = Probe();
        List<Button> v = Buttons(3), h = Buttons(3), grid = Buttons(5);
        probe.Ring(v, true);
        probe.Ring(h, false);
        probe.Grid(grid, 3);
        // Vertical lists wrap, so up from the first goes to the last and down from the last to the
        // first, with left and right left empty.
        Assert.Equal(new Selectable[] { v[2], v[0], v[1] }, v.Select(x => x.navigation.selectOnUp));
        Assert.Equal(new Selectable[] { v[1], v[2], v[0] }, v.Select(x => x.navigation.selectOnDown));
        Assert.Null(v[0].navigation.selectOnLeft);
        Assert.Equal(new Selectable[] { h[2], h[0], h[1] }, h.Select(x => x.navigation.selectOnLeft));
        Assert.Equal(new Selectable[] { h[1], h[2], h[0] }, h.Select(x => x.navigation.selectOnRight));
        // Width 3 on five buttons gives rows 0 to 2 and 3 to 4; right stops at each row's end
        // instead of wrapping.
        Assert.Equal(new Selectable[] { grid[1], grid[2], null, grid[4], null }, grid.Select(x => x.navigation.selectOnRight));
        Assert.Equal(new Selectable[] { null, grid[0], grid[1], null, grid[3] }, grid.Select(x => x.navigation.selectOnLeft));
        // Down keeps the column, so 2 has nothing beneath it in the short second row.
        Assert.Equal(new Selectable[] { grid[3], grid[4], null, null, null }, grid.Select(x => x.navigation.selectOnDown));
        Assert.Equal(new Selectable[] { null, null, null, grid[0], grid[1] }, grid.Select(x => x.navigation.selectOnUp));
        Assert.Equal(Navigation.Mode.Explicit, grid[4].navigation.mode);
    }

    [Fact]
    public void ColumnsLinkSidewaysSkippingColumnsTooShort()
    {
        PartsProbe probe = Probe();
        List<Button> a = Buttons(3), b = Buttons(1), c = Buttons(2);
        probe.Columns(new[] { a, b, c });
        // a1 has no partner in b, which has one button, so it links across to c1; a2 finds none in
        // either and stays empty.
        Assert.Equal(new Selectable[] { b[0], c[1], null }, a.Select(x => x.navigation.selectOnRight));
        Assert.Equal(new Selectable[] { b[0], a[1] }, c.Select(x => x.navigation.selectOnLeft));
        // The single b0 links to the first row on both sides.
        Assert.Same(a[0], b[0].navigation.selectOnLeft);
        Assert.Same(c[0], b[0].navigation.selectOnRight);
        Assert.Equal(new Selectable[] { null, a[0], a[1] }, a.Select(x => x.navigation.selectOnUp));
        Assert.Null(a[2].navigation.selectOnDown);
    }

    static GameObject Layer(string name, Transform parent, params System.Type[] parts)
    {
        // A plain GameObject with an Image and the given parts, so a stencil stack can be built
        // without the UI prefab.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.AddComponent<Image>();
        foreach (System.Type t in parts) go.AddComponent(t);
        return go;
    }

    [Fact]
    public void StencilDepthCountsHolesOrMasksUpToTheRootCanvas()
    {
        Player.Reset();
        GameObject outer = Layer("outer", null, typeof(Hole));
        GameObject canvas = Layer("canvas", outer.transform, typeof(Hole));
        // Override sorting makes this canvas the stop point, so the Hole on outer above it is not
        // counted.
        canvas.AddComponent<Canvas>().overrideSorting = true;
        GameObject a = Layer("a", canvas.transform, typeof(Hole));
        GameObject off = Layer("off", a.transform, typeof(Hole));
        // The disabled Hole is expected not to add to the depth.
        off.GetComponent<Hole>().enabled = false;
        GameObject b = Layer("b", off.transform, typeof(Mask));
        Material baseMat = new Material { name = "base" };

        GameObject holeGo = new GameObject("hole");
        holeGo.transform.SetParent(b.transform);
        HoleImage hole = holeGo.AddComponent<HoleImage>();
        StencilMaterial.Entry e = StencilMaterial.GetEntry(hole.GetModifiedMaterial(baseMat));
        // Under the enabled layers the graphic is expected to test the stencil with id 3 and read
        // mask 3, writing nothing and keeping the buffer.
        Assert.Equal(new[] { 3, 3, 0 }, new[] { e.stencilId, e.readMask, e.writeMask });
        Assert.Equal((StencilOp.Keep, CompareFunction.Equal, ColorWriteMask.All), (e.operation, e.compareFunction, e.colorWriteMask));
        Assert.Same(baseMat, e.baseMat);

        GameObject maskGo = new GameObject("reverse");
        maskGo.transform.SetParent(b.transform);
        ReverseMask reverse = maskGo.AddComponent<ReverseMask>();
        // ReverseMask under the same stack is expected to use id 7.
        Assert.Equal(7, StencilMaterial.GetEntry(reverse.GetModifiedMaterial(baseMat)).stencilId);

        holeGo.AddComponent<Hole>();
        maskGo.AddComponent<Mask>();
        // Once its own object holds an enabled Hole or Mask, each graphic returns the base
        // material unchanged.
        Assert.Same(baseMat, hole.GetModifiedMaterial(baseMat));
        Assert.Same(baseMat, reverse.GetModifiedMaterial(baseMat));
        holeGo.GetComponent<Hole>().enabled = false;
        // Disabling that Hole brings back the stencil entry with id 3.
        Assert.Equal(3, StencilMaterial.GetEntry(hole.GetModifiedMaterial(baseMat)).stencilId);
    }
}
