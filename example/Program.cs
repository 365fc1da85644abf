// The start program: it does the engine's part on the stand-in (stubs/). It builds the game's scene in code from the
// project's own components, plays frames, and turns typed lines into a player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        // Reading stops at end of input, or once Application.Quit has set Engine.quit, which is
        // checked before each read.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Scene.Do(line.Trim());
    }
}

public static class Scene
{
    /// <summary>
    /// The scene choice's slide handle, given to the List component as SlideTrig; drag moves it
    /// along x and release puts it back at zero.
    /// </summary>
    static Transform handle;
    /// <summary>
    /// Set by press and cleared by release, so drag is refused outside a press; Load clears it
    /// because Engine.Reset does not.
    /// </summary>
    static bool held;

    // A child of parent, or a root kept out of the scene until it is loaded.
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        // Engine.Asset takes a new root out of the scene's roots, so its behaviours get no
        // messages until Engine.Load puts it back; a child goes in and out with its root.
        if (parent == null) Engine.Asset(g); else g.transform.parent = parent.transform;
        return g;
    }

    static Button Button(string name, GameObject parent) => Make(name, parent).AddComponent<Button>();

    static Text Text(string name, GameObject parent, string text)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Segment(string name, Material track, Vector3 control, Vector3 end, float turn)
    {
        // Track pieces stay assets: the curve's three points run from the origin through control
        // to end, and shx gets the end again with the turn, 0 for the straight piece and 90 for
        // the bend.
        GameObject g = Make(name, null, typeof(MeshRenderer));
        g.GetComponent<MeshRenderer>().sharedMaterial = track;
        Besselcurve curve = g.AddComponent<Besselcurve>();
        curve.pos = new _Point { pos = new List<Vector3> { Vector3.zero, control, end } };
        curve.shx = new shuxin { two = end, ang = turn };
        return g;
    }

    // A block on the track, to one side of its middle.
    static GameObject Obstacle(string name, float side, Material material)
    {
        GameObject g = Make(name, null);
        GameObject block = Make("block", g, typeof(BoxCollider), typeof(MeshRenderer));
        block.transform.localPosition = new Vector3(side, 1, 2);
        // With side 0.2 and an unrotated parent, the box spans x -0.3 to 0.7, y 0.5 to 1.5 and z
        // 1.85 to 2.15 in the parent's space, so a ray along z from the parent's origin at height
        // 1 meets it at distance 1.85.
        block.GetComponent<BoxCollider>().size = new Vector3(1, 1, 0.3f);
        block.GetComponent<MeshRenderer>().sharedMaterial = material;
        return g;
    }

    public static void Load()
    {
        // Engine.Reset clears roots, coroutines and pending destroys and restarts time, input and
        // the random seed, so a second Load replays the same run.
        Engine.Reset();
        held = false;

        Soundmanagement sound = Make("Sound", null).AddComponent<Soundmanagement>();
        sound.mainM = new[] { "run", "fail", "explode", "menu" };
        sound.sceneM = new[] { "scene" };
        AdCalls ads = Make("AdCalls", null).AddComponent<AdCalls>();
        guanli manager = Make("guanli", null).AddComponent<guanli>();

        // lizi is not among the roots loaded at the end, so its behaviours get no messages while
        // it stays an asset; the camera script only holds it.
        GameObject lizi = Make("lizi", null);
        lizi.AddComponent<Explosion>();
        lizi.AddComponent<Explosion3>();
        Make("ExploLight", lizi).AddComponent<Light>().range = 8;
        xiangjikongzhi rider = Make("Camera", null, typeof(Camera)).AddComponent<xiangjikongzhi>();
        // Camera.main is the first active Camera, and its rays start here, one unit up, along the
        // camera's forward direction.
        rider.transform.localPosition = new Vector3(0, 1, 0);
        rider.lizi = lizi;

        // Segments, obstacles and the light script share these two instances, so a property set on
        // them shows on every renderer that has not copied its material through
        // MeshRenderer.material.
        Material track = new Material { name = "track" }, blocks = new Material { name = "blocks" };
        GameObject straight = Segment("straight", track, new Vector3(0, 0, 5), new Vector3(0, 0, 10), 0);
        straight.AddComponent<UVdir>();
        buildscene builder = Make("track", null).AddComponent<buildscene>();
        builder.xj = rider;
        builder.ob = new[] { straight, Segment("turn", track, new Vector3(0, 0, 8), new Vector3(8, 0, 8), 90) };
        builder.zhaiwu = new[] { Obstacle("block0", 0.2f, blocks), Obstacle("block1", -0.2f, blocks), Obstacle("block2", 0.2f, blocks), Obstacle("block3", -0.2f, blocks) };

        pointguangyuan light = Make("light", null).AddComponent<pointguangyuan>();
        light.transform.localPosition = new Vector3(0, 5, 0);
        light.materitl = track;
        light.material2 = blocks;
        light.tietu = new[] { new Texture2D(1, 1) { name = "tex0" }, new Texture2D(1, 1) { name = "tex1" } };
        light.skyboxname = new[] { "sky0", "sky1" };

        GameObject main = Make("mainui", null, typeof(RectTransform));
        main.AddComponent<mainui>();
        GameObject menu = Make("zhucaidan", main, typeof(RectTransform));
        zhucaidan buttons = menu.AddComponent<zhucaidan>();
        buttons.kaishi = Button("kaishi", menu);
        buttons.tuichu = Button("tuichu", menu);
        buttons.volue = Button("volue", menu);
        buttons.slider = Make("slider", menu).AddComponent<Slider>();
        buttons.slider.value = 1;
        Button("gengduo", menu).onClick.AddListener(ads.gengduo);
        GameObject title = Make("title", menu, typeof(RectTransform));
        title.transform.localPosition = new Vector3(400, 200, 0);
        title.AddComponent<uidonghua>();
        GameObject itemStart = Make("itemstart", menu, typeof(RectTransform));
        itemStart.transform.localPosition = new Vector3(0, -200, 0);
        GameObject item = Make("item", menu, typeof(RectTransform), typeof(AudioSource));
        item.transform.localPosition = new Vector3(0, -100, 0);
        yidong slide = item.AddComponent<yidong>();
        slide.kaishidian = (RectTransform)itemStart.transform;
        slide.shang = true;
        slide.speed = 100;
        slide.ismusic = true;
        // A placeholder named menu comes back only if such a file is in the Resources folder
        // beside the program; otherwise the clip is null and AudioSource.Play leaves isPlaying
        // false.
        slide.music = (AudioClip)Resources.Load("menu", typeof(AudioClip));
        Text("hint", menu, "tilt to steer, tap to clear").gameObject.AddComponent<Hidetime>().TT = 3;

        GameObject choice = Make("scenexz", main, typeof(RectTransform));
        ((RectTransform)choice.transform).rect = new Rect(0, 0, 800, 480);
        GameObject row = Make("list", choice, typeof(RectTransform));
        for (int i = 0; i < 2; i++) Button("scene" + i, row).transform.localPosition = new Vector3(800 * i, 0, 0);
        handle = Make("handle", choice, typeof(RectTransform)).transform;
        choice.AddComponent<scenexz>().obj = row;
        List strip = choice.AddComponent<List>();
        strip.list = row.transform;
        strip.SlideTrig = handle;
        strip.Panelnumber = 2;

        GameObject game = Make("sceneui", null, typeof(RectTransform));
        game.AddComponent<sceneui>();
        GameObject hud = Make("zhumiamban", game);
        hud.AddComponent<zhumiamban>().text = Text("score", hud, "0");
        GameObject pause = Make("zanting", game);
        zanting paused = pause.AddComponent<zanting>();
        paused.jixu = Button("jixu", pause);
        paused.tuichu = Button("tuichu", pause);
        GameObject fail = Make("shibaijiemian", game);
        shibaijiemian failed = fail.AddComponent<shibaijiemian>();
        failed.dangqian = Text("dangqian", fail, "");
        failed.ls = Text("ls", fail, "");
        failed.jixu = Button("jixu", fail);
        failed.tuichu = Button("tuichu", fail);
        Button("fenxiang", fail).onClick.AddListener(ads.Share);

        // Roots go in one at a time in this order, each getting Awake and OnEnable before the next
        // is added; the segments, obstacles and lizi stay assets.
        foreach (GameObject root in new[] { sound.gameObject, ads.gameObject, manager.gameObject, rider.gameObject, builder.gameObject, light.gameObject, main, game })
            Engine.Load(root);
        // This first frame sends Start to every loaded behaviour before any Update.
        Engine.Frame();
    }

    // One typed line; every line but "screen" is followed by one frame.
    public static void Do(string line)
    {
        // At most two parts, the command and the rest: "click zhucaidan/kaishi" gives click and
        // zhucaidan/kaishi; an empty line gives none and falls to the unknown case.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "screen":
                Screen();
                return;
            case "wait":
                // Plays n-1 frames here plus the one at the end, so wait 3 plays 3; wait 0 or 1
                // plays one, and text that is not a whole number throws from int.Parse.
                for (int i = 1; i < int.Parse(arg); i++) Engine.Frame();
                break;
            case "click":
                // A missing object and an object without a Button both give null and the same
                // message.
                Button button = GameObject.Find(arg)?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button shows at " + arg); else button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = GameObject.Find("zhucaidan/slider")?.GetComponent<Slider>();
                if (slider == null) Console.WriteLine("no slider shows"); else slider.value = Number(arg);
                break;
            case "back":
                // Keys and buttons last one frame: Engine.Frame ends with Input.Reset(false),
                // which clears them but keeps the tilt.
                Input.PressKey(KeyCode.Escape);
                break;
            case "press":
                held = true;
                Input.PressButton("Fire1");
                break;
            case "drag":
                if (held) handle.localPosition = new Vector3(Number(arg), 0, 0); else Console.WriteLine("press first");
                break;
            case "release":
                held = false;
                Input.ReleaseButton("Fire1");
                // This frame sees the release with the handle still where drag left it; the return
                // keeps release to this one frame.
                Engine.Frame();
                handle.localPosition = Vector3.zero;
                return;
            case "tilt":
                // The tilt outlasts the frame, since only Engine.Reset zeroes it.
                Input.acceleration = new Vector3(Number(arg), 0, 0);
                break;
            default:
                Console.WriteLine("unknown line: " + line);
                break;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses alike on every locale; bad text throws FormatException.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Names from the root down, joined by slashes: score under zhumiamban under sceneui gives
    /// sceneui/zhumiamban/score.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

    // What the screen would show: each active object, and the skybox.
    static void Screen()
    {
        // Only loaded roots and their active children, parents first, so assets and inactive
        // objects never print.
        foreach (GameObject g in Engine.Active())
        {
            string line = Path(g.transform) + " " + g.transform.position;
            Text text = g.GetComponent<Text>();
            if (text != null) line += $" text \"{text.text}\"";
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) line += $" value {slider.value}";
            AudioSource audio = g.GetComponent<AudioSource>();
            if (audio != null) line += $" sound {(audio.clip == null ? "none" : audio.clip.name)} {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume}";
            Light light = g.GetComponent<Light>();
            if (light != null) line += $" range {light.range:0.00}";
            MeshRenderer renderer = g.GetComponent<MeshRenderer>();
            // The texture is read under _MainTex from the renderer's current material; a material
            // without one adds nothing.
            Texture2D texture = renderer == null ? null : renderer.sharedMaterial.GetTexture("_MainTex");
            if (texture != null) line += " texture " + texture.name;
            Console.WriteLine(line);
        }
        Console.WriteLine("skybox " + (RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name));
    }
}
