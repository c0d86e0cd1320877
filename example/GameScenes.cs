// The two scenes the Unity project holds, built in code: "Loading" (the loading screen that loads the
// game scene) and "Game" (camera, background, game object, fisherman with his gear, fish prefabs,
// event system and the SDK object). Art is blank; every object has a clear name, since the device's
// screen lists sprites by object name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scene builders kept by name. Each builder makes its objects in code and sets the components'
/// fields right after AddComponent, so every link between objects is made here.
/// </summary>
public static class GameScenes
{
    public static void Register()
    {
        // Register has to run before the first scene loads, and Program.Main calls it before
        // Player.LoadFirstScene. These strings are the keys for later loads, so Loading's
        // sceneName has to stay "Game".
        Player.RegisterScene("Loading", BuildLoading);
        Player.RegisterScene("Game", BuildGame);
    }

    // ---------------------------------------------------------------- Loading

    static void BuildLoading()
    {
        GameObject canvas = new GameObject("LoadingCanvas");
        GL_SceneLoading loading = canvas.AddComponent<GL_SceneLoading>();
        // This must equal the name BuildGame is registered under, or the loading screen points at
        // a scene with no builder.
        loading.sceneName = "Game";
        // Hiding the canvas ends the loading screen (and its OnGUI drawing).
        loading._canvas = canvas;
        // The three frames are blank 4x4 textures named loading_0, loading_1 and loading_2 from
        // the loop index.
        loading.animations = new Texture2D[3];
        for (int i = 0; i < loading.animations.Length; i++)
        {
            Texture2D frame = new Texture2D(4, 4);
            frame.name = "loading_" + i;
            loading.animations[i] = frame;
        }
    }

    // ---------------------------------------------------------------- Game

    static void BuildGame()
    {
        BuildBackground();

        // The fisherman comes before the game object, so his gear and bomb start before GL_Game.Start
        // hides the gear.
        GL_Fisherman fisherman = BuildFisherman();
        // The camera follows this hook object, and the hook exists only after BuildFisherman, so
        // the camera is built afterwards.
        GameObject hook = fisherman._fishingGear._fishhook.gameObject;

        BuildCamera(hook);

        // GL_Game gets the fisherman by direct assignment. The core data, fish system and input
        // components all sit on this same object, and the sound objects are parented under it.
        GameObject game = new GameObject("Game");
        GL_Game gl = game.AddComponent<GL_Game>();
        gl._fisherman = fisherman;
        BuildCoreData(game);
        BuildFishSystem(game);
        game.AddComponent<GL_Input>();

        new GameObject("AudioPlayback").AddComponent<GL_AudioPlayback>();

        new GameObject("EventSystem").AddComponent<EventSystem>();

        // The name GSdk matters: the Android stub's SendToUnity finds its receiver with
        // GameObject.Find("GSdk"), so under another name the ad callbacks reach nothing.
        GameObject sdk = new GameObject("GSdk");
        sdk.AddComponent<GL_SDK>();
        sdk.AddComponent<IAPManager>();
    }

    static void BuildCamera(GameObject hook)
    {
        GameObject go = new GameObject("Main Camera");
        // Camera.main finds the camera by this tag. UIUtils.WorldPosToUIAnchoredPosition depends
        // on Camera.main.
        go.tag = "MainCamera";
        // At z -10 the camera sits in front of the sprites at z 0 and looks along +z.
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        // Half the view height in world units, so at the start the view spans y -10 to 10. Through
        // the stub's mapping, the horizon at y -9.5 lands at screen y (-9.5/10)*h/2 + h/2 =
        // 0.025h, near the bottom edge.
        camera.orthographicSize = 10f;
        GL_Camera follow = go.AddComponent<GL_Camera>();
        follow._targetObject = hook;
    }

    static void BuildBackground()
    {
        GameObject background = new GameObject("Background");
        GameObject sea = SpriteObject("Sea", background.transform, new Vector3(0f, -35f, 0f));
        GameObject horizon = SpriteObject("Horizon", background.transform, new Vector3(0f, -9.5f, 0f));
        GL_BackgroundAdaptation adapt = background.AddComponent<GL_BackgroundAdaptation>();
        adapt._obj1 = sea;
        adapt._size1 = 1125f;
        adapt._obj2 = horizon;
        adapt._size2 = 1125f;

        GameObject decorations = new GameObject("Decorations");
        decorations.transform.SetParent(background.transform);
        SetObjs scatter = background.AddComponent<SetObjs>();
        // picY_start -60 and picY_end -12 both lie below the horizon at y -9.5.
        scatter.picWidth = 2f;
        scatter.picY_start = -60f;
        scatter.picY_end = -12f;
        scatter.layers = 4f;
        scatter.objOfLayers = 1f;
        scatter.offset = 0.5f;
        scatter.root = decorations.transform;
        scatter.listRes = new List<Sprite>();
        // Three blank sprites named weed_0 to weed_2, each with its own texture.
        for (int i = 0; i < 3; i++)
        {
            Sprite s = BlankSprite();
            s.name = "weed_" + i;
            scatter.listRes.Add(s);
        }
    }

    static GL_Fisherman BuildFisherman()
    {
        // A null parent leaves the fisherman at the root, at world y -9.
        GameObject man = SpriteObject("Fisherman", null, new Vector3(0f, -9f, 0f));
        GL_FishermanAction action = man.AddComponent<GL_FishermanAction>();
        action._animator = man.AddComponent<Animator>();
        // SpriteObject sets the world position after parenting, so the ripple sits at world y -10,
        // one unit below the fisherman.
        action._ripple = SpriteObject("Ripple", man.transform, new Vector3(0f, -10f, 0f));

        // The gear sits at the world origin; the hook's world position is the rope's end.
        GameObject gearObj = new GameObject("FishingGear");
        gearObj.transform.SetParent(man.transform);
        // With the fisherman at y -9, the gear's local position becomes (0, 9, 0).
        gearObj.transform.position = Vector3.zero;
        GL_FishingGear gear = gearObj.AddComponent<GL_FishingGear>();

        GameObject rope = new GameObject("Rope");
        rope.transform.SetParent(gearObj.transform);
        rope.transform.position = Vector3.zero;
        rope.AddComponent<LineRenderer>();
        gear._fishrope = rope;

        // The hook, rope and bomb all start at the world origin together with the gear.
        GameObject hookObj = SpriteObject("Hook", gearObj.transform, Vector3.zero);
        BoxCollider2D hookCollider = hookObj.AddComponent<BoxCollider2D>();
        hookCollider.size = new Vector2(1f, 1f);
        GL_Fishhook hook = hookObj.AddComponent<GL_Fishhook>();
        // The hook's collider is handed over explicitly rather than looked up.
        hook._collider = hookCollider;
        GameObject hang = new GameObject("HangPoint");
        hang.transform.SetParent(hookObj.transform);
        hang.transform.position = Vector3.zero;
        // The hang point is a child placed on the hook itself.
        hook._hangFish = hang;
        gear._fishhook = hook;

        GameObject bombObj = SpriteObject("Bomb", gearObj.transform, Vector3.zero);
        GL_Bomb bomb = bombObj.AddComponent<GL_Bomb>();
        bomb._fishhook = hook;
        // Each object is built before the field that refers to it is set. For example, the bomb is
        // given the hook after GL_Fishhook exists.
        bomb._flyTime = 0.5f;
        GameObject bang = new GameObject("BombBang");
        bang.transform.SetParent(bombObj.transform);
        bang.transform.position = Vector3.zero;
        // The bang Animator sits on a child, so it is separate from the bomb's own sprite object.
        bomb._bombBang = bang.AddComponent<Animator>();
        gear._bomb = bomb;

        // GL_Fisherman is added last, once the gear and action it points to are complete.
        GL_Fisherman fisherman = man.AddComponent<GL_Fisherman>();
        fisherman._fishingGear = gear;
        fisherman._fishingAction = action;
        return fisherman;
    }

    static void BuildCoreData(GameObject game)
    {
        GL_CoreData data = game.AddComponent<GL_CoreData>();
        data._castTime = 0.2f;
        // Both curves go from value 0 at time 0 up to 1. Falling reaches 1 at time 2 and rising at
        // time 1.5.
        data._fallingTime = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(2f, 1f));
        data._fishingSpeed = 3f;
        data._risingTime = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1.5f, 1f));

        // Only the BGM loops. The other lengths are the clip lengths in seconds.
        data._audio_BGM = Sound(game, "BGM", 60f, true);
        data._audio_Click = Sound(game, "Click", 0.2f, false);
        data._audio_Bomb = Sound(game, "Bomb", 1.2f, false);
        data._audio_Bite = Sound(game, "Bite", 0.5f, false);
        data._audio_Victory = Sound(game, "Victory", 2f, false);
        data._audio_Failure = Sound(game, "Failure", 2f, false);
        data._audio_CatchFish = Sound(game, "CatchFish", 0.6f, false);
    }

    static GL_Audio Sound(GameObject game, string name, float seconds, bool loop)
    {
        GameObject go = new GameObject("Sound_" + name);
        go.transform.SetParent(game.transform);
        GL_Audio audio = go.AddComponent<GL_Audio>();
        // The length in samples is mono at 44100 Hz, and the cast truncates. For example, 0.2 s
        // gives 8820 samples, so AudioClip.length reads back 8820/44100 = 0.2 s.
        audio._clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        audio._isLoop = loop;
        audio._volume = 1f;
        return audio;
    }

    static void BuildFishSystem(GameObject game)
    {
        // The prefabs: inactive templates under one holder. Instantiate gives inactive clones, which
        // GL_Fish.RebirthFish activates.
        GameObject holder = new GameObject("FishPrefabs");

        // The golden variants are built first because the normal yellow and blue fish keep a
        // reference to them.
        GL_Fish yellowGolden = Fish(holder, "Fish_Yellow_Golden", "金黄鱼", EFishType.Golden, 100, 1f, 2f, false);
        GL_Fish blueGolden = Fish(holder, "Fish_Blue_Golden", "金蓝鱼", EFishType.Golden, 200, 1.5f, 2.5f, false);
        GL_Fish yellow = Fish(holder, "Fish_Yellow", "黄鱼", EFishType.Normal, 20, 1f, 2f, false);
        yellow._goldenFishPrefab = yellowGolden;
        GL_Fish blue = Fish(holder, "Fish_Blue", "蓝鱼", EFishType.Normal, 40, 1.5f, 2.5f, false);
        blue._goldenFishPrefab = blueGolden;
        GL_Fish bad = Fish(holder, "Fish_Bad", "食人鱼", EFishType.Bad, 5, 1f, 1.5f, false);
        // Only the bad fish gets an Animator and the _badFreq/_badRatio values.
        bad._fishAnimator = bad.gameObject.AddComponent<Animator>();
        bad._badFreq = 0.5f;
        bad._badRatio = 0.2f;
        // The chest has price 0 and runWild true. It appears in no band and is reached only
        // through _boxPrefab.
        GL_Fish chest = Fish(holder, "Chest", "宝箱", EFishType.Box, 0, 0.5f, 1f, true);

        GL_FishSystem system = game.AddComponent<GL_FishSystem>();
        system._boxPrefab = chest;
        // Shallow covers 12 to 20 and Deep covers 16 to 30, so the two overlap from 16 to 20. Each
        // holds 6 fish. Deep adds the bad fish, and Shallow weights yellow 3 to blue 1.
        system._fishRefreshList = new List<SFishRefreshData>
        {
            Band("Shallow", 12, 20, 6, Entry(yellow, 3f), Entry(blue, 1f)),
            Band("Deep", 16, 30, 6, Entry(yellow, 2f), Entry(blue, 2f), Entry(bad, 1f)),
        };
    }

    static GL_Fish Fish(GameObject holder, string objName, string fishName, EFishType type, int price,
                        float minSpeed, float maxSpeed, bool runWild)
    {
        GameObject go = new GameObject(objName);
        // The object is made inactive before any component is added, so the whole template stays
        // inactive.
        go.SetActive(false);
        go.transform.SetParent(holder.transform);
        go.AddComponent<SpriteRenderer>().sprite = BlankSprite();

        // The hook looks the fish up on its collider's parent.
        GameObject body = new GameObject(objName + "_Body");
        body.transform.SetParent(go.transform);
        // The collider is 1.6 by 0.9 and sits on the child _Body object, not on the fish root.
        body.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.9f);

        GL_Fish fish = go.AddComponent<GL_Fish>();
        fish._name = fishName;
        fish._fishType = type;
        fish._price = price;
        fish._minSpeed = minSpeed;
        fish._maxSpeed = maxSpeed;
        fish._isRunWild = runWild;
        // Every fish gets the same curves. The swing goes 0, 15, -15, 0 over 1.5 time units, and
        // the vertical move rises to 0.3 at 2 and falls back to 0 at 4.
        fish._swingInfo = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 15f), new Keyframe(1f, -15f), new Keyframe(1.5f, 0f));
        fish._verticalMove = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(2f, 0.3f), new Keyframe(4f, 0f));
        return fish;
    }

    static SFishRefreshData Band(string name, int start, int end, int number, params SFishData[] fishes)
    {
        SFishRefreshData band = new SFishRefreshData();
        band._name = name;
        band._start = start;
        band._end = end;
        band._number = number;
        // The params array is copied into a new list.
        band._fishList = new List<SFishData>(fishes);
        return band;
    }

    static SFishData Entry(GL_Fish fish, float prob)
    {
        SFishData data = new SFishData();
        data._fish = fish;
        data._prob = prob;
        return data;
    }

    // ---------------------------------------------------------------- helpers

    static Sprite BlankSprite()
    {
        // Each call makes a new 4x4 texture and a sprite covering all of it with a centred pivot;
        // nothing is shared between calls.
        return Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
    }

    static GameObject SpriteObject(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        // This is set after SetParent, so the position is in world coordinates whatever the parent
        // is.
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>().sprite = BlankSprite();
        return go;
    }
}
