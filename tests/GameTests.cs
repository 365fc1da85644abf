/*
 * Plays the game from its menu through xUnit facts: each one loads the scene with Scene.Load,
 * feeds typed lines such as "click", "press", "drag", "tilt", "slide", "back" and "wait" to
 * Scene.Do, then checks the objects it finds through GameObject.Find and Engine.Active. The
 * constructor resets the two singletons, empties PlayerPrefs and captures console output before
 * the load, so every fact starts from a fresh load with an empty capture. StartRun and Crash chain
 * the common steps of picking a scene and riding until shibaijiemian shows. The facts share static
 * state and the redirected console, which is why the assembly runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scene that the start program loads, with its typed lines.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each fact, so this writer only holds what that one fact's
    /// load and steps print.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Each closed generic type keeps its own statics, so both Singleton types must be listed;
        // the field has to be a non-public static named exactly "instance", or GetField returns
        // null and the SetValue call on it throws.
        foreach (Type singleton in new[] { typeof(Singleton<UiOperation>), typeof(Singleton<data>) })
            singleton.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Stored keys such as "lishi" would otherwise carry over between facts; the "0" expected
        // in CrashStopsTheRunAndOpensTheFailureScreen depends on starting empty.
        PlayerPrefs.DeleteAll();
        // Redirecting before Scene.Load lets the capture include what the load itself prints, such
        // as the "currentActivity.bbtt()" that AdAndShareCallsReachTheAndroidActivity expects
        // before any step.
        Console.SetOut(output);
        Scene.Load();
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines) Scene.Do(line);
    }

    /// <summary>
    /// Find looks only through Engine.Active() and matches a path by its tail: "zhucaidan/kaishi"
    /// finds a kaishi whose parent is named zhucaidan at any depth, so false means hidden or
    /// absent, and "mainui/zhucaidan" also pins the parent's name.
    /// </summary>
    static bool Shows(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Throws NullReferenceException when nothing matches the path, and gives null when the object
    /// holds no T.
    /// </summary>
    static T Get<T>(string path) where T : class => GameObject.Find(path).GetComponent<T>();
    static float Score => Singleton<data>.Instance.chengji;
    /// <summary>
    /// Counts objects, not components: an object holding two T counts once.
    /// </summary>
    static int Count<T>() where T : class => Engine.Active().Count(g => g.GetComponent<T>() != null);

    /// <summary>
    /// The default clicks "scenexz/list/scene0"; StartRun(1) clicks scene1.
    /// </summary>
    static void StartRun(int scene = 0) => Do("click zhucaidan/kaishi", "click scenexz/list/scene" + scene);

    // Rides on until the run crashes, then lets the failure screen settle.
    static void Crash()
    {
        // The 3000-frame bound makes a run that never crashes fail at the assertion below instead
        // of looping forever.
        for (int i = 0; i < 3000 && !Shows("shibaijiemian"); i++) Engine.Frame();
        Assert.True(Shows("shibaijiemian"));
        Do("wait 30");
    }

    [Fact]
    public void MenuShowsWithItsMusicAndASpinningStartButton()
    {
        Assert.True(Shows("mainui/zhucaidan"));
        Assert.False(Shows("scenexz"));
        Assert.False(Shows("sceneui"));
        AudioSource music = Get<AudioSource>("mainui");
        Assert.True(music.isPlaying);
        Assert.Equal("menu", music.clip.name);
        Quaternion before = Get<Transform>("zhucaidan/kaishi").rotation;
        Do("wait 10");
        Assert.NotEqual(before, Get<Transform>("zhucaidan/kaishi").rotation);
    }

    [Fact]
    public void StartButtonOpensSceneChoiceAndBackReturns()
    {
        Do("click zhucaidan/kaishi");
        Assert.True(Shows("mainui/scenexz"));
        Assert.False(Shows("zhucaidan"));
        Do("back");
        Assert.True(Shows("mainui/zhucaidan"));
        Assert.False(Shows("scenexz"));
    }

    [Fact]
    public void SwipeEasesTheStripToTheNextPanel()
    {
        Do("click zhucaidan/kaishi", "press", "drag -100", "release", "wait 120");
        // A 100-unit drag left moves the strip a whole panel, to -800; the range leaves one unit
        // either side for the eased value.
        Assert.InRange(Get<Transform>("scenexz/list").localPosition.x, -801f, -799f);
    }

    [Fact]
    public void StripNeverPassesItsFirstOrLastPanelAndShortDragsSpringBack()
    {
        Do("click zhucaidan/kaishi");
        Transform strip = Get<Transform>("scenexz/list");
        // The strip is not reset between steps, so each drag starts where the last one settled:
        // right from 0 stays at 0, 50 left springs back to 0, 100 left reaches -800, another 100
        // left stays at -800, and 100 right returns to 0.
        foreach ((string drag, float at) in new[] { ("drag 100", 0f), ("drag -50", 0f), ("drag -100", -800f), ("drag -100", -800f), ("drag 100", 0f) })
        {
            Do("press", drag, "release", "wait 120");
            Assert.InRange(strip.localPosition.x, at - 1, at + 1);
        }
    }

    [Fact]
    public void PickingASceneDressesItAndBuildsAClearTrack()
    {
        StartRun(1);
        pointguangyuan light = Get<pointguangyuan>("light");
        Assert.Equal(1, Singleton<data>.Instance.tietuID);
        Assert.Same(light.tietu[1], light.materitl.GetTexture("_MainTex"));
        Assert.Same(light.tietu[1], light.material2.GetTexture("_MainTex"));
        Assert.Equal("sky1", RenderSettings.skybox.name);
        Assert.True(Shows("sceneui/zhumiamban"));
        Assert.False(Shows("mainui"));
        // Three segments and no BoxCollider object right after the pick;
        // TapClearsAnObstacleWithAnExplosion counts these same BoxCollider objects as its
        // obstacles.
        Assert.Equal(3, Count<Besselcurve>());
        Assert.Equal(0, Count<BoxCollider>());
        Vector3 camera = Get<Transform>("Camera").position;
        Assert.True(camera.x == 0 && camera.y == 1 && camera.z < 0.1f);
        AudioSource music = Get<AudioSource>("Camera");
        Assert.True(music.isPlaying);
        Assert.Equal("run", music.clip.name);
    }

    [Fact]
    public void RideFollowsTheTrackScoresAndSteersByTilt()
    {
        StartRun();
        Do("wait 119");
        // The "100" rests on exactly 119 frames after the scene click; a different wait or scoring
        // rate changes the expected text.
        Assert.Equal("100", Get<Text>("zhumiamban/score").text);
        Transform camera = Get<Transform>("Camera");
        Assert.True(camera.position.z > 1 && Math.Abs(camera.position.x) < 1e-3);
        pointguangyuan light = Get<pointguangyuan>("light");
        Assert.Equal(5, light.materitl.GetVector("WorldSpaceLightPos").y);
        Assert.Equal(5, light.material2.GetVector("WorldSpaceLightPos").y);
        Assert.Equal(1, Engine.Active().Select(g => g.GetComponent<UVdir>()).First(u => u != null).GetComponent<MeshRenderer>().material.GetFloat("_Y"));
        xiangjikongzhi rider = Get<xiangjikongzhi>("Camera");
        // Each tilt is held 90 frames, then the camera's offset from rider.ppoos is projected onto
        // the x and z parts of its right axis, leaving y out, to three decimals; the second tilt
        // starts from +0.7, so the offset must swing all the way to -0.7 within its 90 frames.
        foreach ((string tilt, float side) in new[] { ("tilt 1", 0.7f), ("tilt -1", -0.7f) })
        {
            Do(tilt, "wait 90");
            Vector3 offset = camera.position - rider.ppoos;
            Assert.Equal(side, offset.x * camera.TransformDirection(Vector3.right).x + offset.z * camera.TransformDirection(Vector3.right).z, 3);
        }
        buildscene track = Get<buildscene>("track");
        Do("tilt 0", "wait 700");
        Assert.True(track.speed > 0.2f);
        Assert.Equal(3, Count<Besselcurve>());
        Assert.True(Engine.Active().Where(g => g.GetComponent<Besselcurve>() != null).All(g => g.transform.position.z > 0));
    }

    [Fact]
    public void TurnAngleCarriesOnToTheNextSegmentsHeading()
    {
        StartRun();
        Do("wait 900");
        Besselcurve[] segments = Engine.Active().Select(g => g.GetComponent<Besselcurve>()).Where(b => b != null).ToArray();
        Besselcurve turn = segments.First(s => s.shx.ang != 0);
        // The segment after the turn is the one placed, within 1e-3, at the turn's world position
        // plus its rotation applied to shx.two; Single throws if none or several sit there, which
        // fails the fact as well.
        Transform next = segments.Select(s => s.transform).Single(s => (s.position - (turn.transform.position + turn.transform.rotation * turn.shx.two)).magnitude < 1e-3);
        // The expected heading turns the segment's own rotation further by shx.ang about y; for a
        // turn whose rotation is identity it reduces to Quaternion.Euler(0, ang, 0) * forward.
        Vector3 heading = next.rotation * Vector3.forward, expected = turn.transform.rotation * Quaternion.Euler(new Vector3(0, turn.shx.ang, 0)) * Vector3.forward;
        Assert.True((heading - expected).magnitude < 1e-3);
    }

    [Fact]
    public void TapClearsAnObstacleWithAnExplosion()
    {
        StartRun();
        Do("wait 990");
        int obstacles = Count<BoxCollider>();
        GameObject explosion = null;
        // Up to 60 single presses, stopping at the first active object whose name starts with
        // "FxExplo"; if none appears, explosion stays null and the GetComponent call below throws.
        for (int i = 0; i < 60 && explosion == null; i++)
        {
            Do("press");
            explosion = Engine.Active().FirstOrDefault(g => g.name.StartsWith("FxExplo"));
        }
        Assert.Equal(obstacles - 1, Count<BoxCollider>());
        Do("wait 1");
        AudioSource sound = explosion.GetComponent<AudioSource>();
        Assert.Equal("explode", sound.clip.name);
        Assert.True(sound.isPlaying);
        // The path is built from the explosion's own name, which keeps any "(Clone)" suffix that
        // Instantiate adds, so Find matches it exactly.
        Assert.True(Get<Light>(explosion.name + "/ExploLight").range < 8);
        Do("wait 60");
        // Assert.Null would check the reference, which still exists; the overloaded == counts a
        // destroyed object as null, so this passes once the explosion is destroyed.
        Assert.True(explosion == null);
        Assert.Null(sound.clip);
        Assert.False(Shows("shibaijiemian"));
    }

    [Fact]
    public void CrashStopsTheRunAndOpensTheFailureScreen()
    {
        StartRun();
        Crash();
        float score = Score;
        Assert.False(Get<AudioSource>("Camera").isPlaying);
        Assert.False(Get<buildscene>("track").start);
        // Only the integer part is shown: a score of 123.9 reads "123".
        Assert.Equal(((int)score).ToString(), Get<Text>("shibaijiemian/dangqian").text);
        Assert.Equal("0", Get<Text>("shibaijiemian/ls").text);
        AudioSource sound = Get<AudioSource>("shibaijiemian");
        Assert.True(sound.isPlaying);
        Assert.Equal("fail", sound.clip.name);
        Assert.Contains("currentActivity.btAd()", output.ToString());
        // Score is read right after Crash and again 30 frames later, so scoring must stay stopped
        // while shibaijiemian shows.
        Do("wait 30");
        Assert.Equal(score, Score);
    }

    [Fact]
    public void BestScoreIsKeptAndUpdatedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("lishi", 100000);
        StartRun();
        Crash();
        Assert.Equal("100000", Get<Text>("shibaijiemian/ls").text);
        Assert.Equal(100000, PlayerPrefs.GetInt("lishi"));
        // The first crash has to leave the stored 100000 untouched; 5 then sits below the retried
        // run's score, which replaces it, while ls is still expected to read the 5 held before
        // that run.
        PlayerPrefs.SetInt("lishi", 5);
        Do("click shibaijiemian/jixu");
        Crash();
        Assert.Equal("5", Get<Text>("shibaijiemian/ls").text);
        Assert.Equal((int)Score, PlayerPrefs.GetInt("lishi"));
    }

    [Fact]
    public void AfterACrashRetryStartsOverAndExitLeavesToTheMenu()
    {
        StartRun();
        Crash();
        Do("click shibaijiemian/jixu");
        // jixu starts the run over directly from shibaijiemian: the score is back under 1 right
        // after the click.
        Assert.True(Score < 1);
        Assert.True(Shows("sceneui/zhumiamban"));
        Assert.False(Shows("shibaijiemian"));
        Assert.True(Get<AudioSource>("Camera").isPlaying);
        Crash();
        Do("click shibaijiemian/tuichu");
        Assert.True(Shows("mainui/zhucaidan"));
        Assert.False(Shows("sceneui"));
        // A panel destroyed, as by a scene change, does not keep the failure screen from opening.
        StartRun();
        UnityEngine.Object.Destroy(GameObject.Find("zhumiamban"));
        Crash();
    }

    [Fact]
    public void BackKeyPausesTheRunUntilContinueOrExit()
    {
        StartRun();
        Do("wait 60", "back", "wait 60");
        float score = Score;
        Assert.True(Shows("sceneui/zanting"));
        Assert.False(Shows("zhumiamban"));
        Assert.False(Get<AudioSource>("Camera").isPlaying);
        // Another 60 paused frames must leave the score exactly where it was; continuing then
        // needs only 10 frames to raise it.
        Do("wait 60");
        Assert.Equal(score, Score);
        Do("click zanting/jixu", "wait 10");
        Assert.True(Score > score);
        Assert.True(Shows("sceneui/zhumiamban"));
        Assert.True(Get<AudioSource>("Camera").isPlaying);
        Do("back", "click zanting/tuichu");
        Assert.True(Shows("mainui/zhucaidan"));
        Assert.False(Shows("sceneui"));
    }

    [Fact]
    public void VolumeSliderSetsEverySoundAndLaterOnes()
    {
        Do("click zhucaidan/volue", "slide 0.3");
        Assert.Equal(0.3f, Get<AudioSource>("mainui").volume);
        // Camera is found and set while still on the menu, before any run starts.
        Assert.Equal(0.3f, Get<AudioSource>("Camera").volume);
        // An AddMC registered after the slide still gets 0.3, so the volume also reaches sources
        // added later, not only those present at the slide.
        AddMC later = new AddMC { obj = new GameObject("later") };
        Singleton<UiOperation>.Instance.runfunction("AddMusic", later);
        Assert.Equal(0.3f, later.obj.GetComponent<AudioSource>().volume);
        Do("click zhucaidan/volue");
        Assert.False(Shows("zhucaidan/slider"));
    }

    [Fact]
    public void SoundHubFunctionsAnswerByName()
    {
        UiOperation hub = Singleton<UiOperation>.Instance;
        AddMC first = new AddMC { obj = new GameObject("first") }, second = new AddMC { obj = new GameObject("second") };
        Assert.True(hub.runfunction("AddMusic", first) && hub.runfunction("AddMusic", second));
        AudioSource source = first.obj.GetComponent<AudioSource>();
        Assert.True(hub.runfunction("LoadMusic", false));
        Assert.True(hub.runfunction("PlayMusic", new keyid { key = first.id, id = 0 }));
        Assert.Equal("scene", source.clip.name);
        hub.runfunction("Pause", first.id);
        Assert.False(source.isPlaying);
        hub.runfunction("Play", first.id);
        Assert.True(source.isPlaying);
        Assert.True(hub.runfunction("ResetMusic", false));
        Assert.True(hub.runfunction("SetMNull", first.id));
        Assert.Null(source.clip);
        // After ResetMusic and SetMNull, Pause answers false for both ids, including second, whose
        // clip this test never set.
        Assert.False(hub.runfunction("Pause", first.id));
        Assert.False(hub.runfunction("Pause", second.id));
    }

    [Fact]
    public void HubDropsAThrowingHandlerAndRefusesUnknownAndRepeatedNames()
    {
        UiOperation hub = Singleton<UiOperation>.Instance;
        int thrown = 0, runs = 0;
        hub.AddDelegate(data.State.Signout, () => { thrown++; throw new InvalidOperationException(); });
        hub.AddDelegate(data.State.Signout, () => runs++);
        // The first call runs both handlers; the throwing one is dropped and its exception neither
        // escapes this call nor stops the second handler, so the next call runs only the counter:
        // thrown 1, runs 2.
        hub.EntrustExecution(data.State.Signout);
        hub.EntrustExecution(data.State.Signout);
        Assert.Equal((1, 2), (thrown, runs));
        Assert.False(hub.runfunction("missing", null));
        Assert.True(hub.Addfunction("twice", o => { }));
        Assert.False(hub.Addfunction("twice", o => { }));
    }

    [Fact]
    public void AdAndShareCallsReachTheAndroidActivity()
    {
        Assert.Contains("currentActivity.bbtt()", output.ToString());
        Do("click zhucaidan/gengduo");
        Assert.Contains("currentActivity.qianggg()", output.ToString());
        // The two OpenUi calls open sceneui under Canvas and then shibaijiemian under sceneui, so
        // fenxiang is reachable without a run or a crash.
        Singleton<UiOperation>.Instance.OpenUi(data.Node.Canvas, "sceneui");
        Singleton<UiOperation>.Instance.OpenUi(data.Node.sceneui, "shibaijiemian");
        Do("click shibaijiemian/fenxiang");
        Assert.Contains($"currentActivity.Share({Application.persistentDataPath}/Screenshot.png)", output.ToString());
    }

    [Fact]
    public void MenuEffectsGlideSlideAndHide()
    {
        Transform title = Get<Transform>("zhucaidan/title"), item = Get<Transform>("zhucaidan/item");
        float start = title.localPosition.x;
        Do("wait 150");
        float middle = title.localPosition.x;
        Assert.True(middle < start);
        // The title first moves left over 150 frames, then over 300 more ends right of that
        // midpoint, while item settles at y -100 playing the menu clip.
        Do("wait 300");
        Assert.True(title.localPosition.x > middle);
        Assert.Equal(-100, item.localPosition.y);
        AudioSource sound = item.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip.name == "menu");
        Assert.False(Shows("zhucaidan/hint"));
    }

    [Fact]
    public void QuitButtonEndsTheGame()
    {
        Do("click zhucaidan/tuichu");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BezierPointIsTheQuadraticBlendOfItsControlPoints()
    {
        Formula formula = Singleton<Formula>.Instance;
        Vector3 a = new Vector3(0, 0, 0), b = new Vector3(2, 2, 0), c = new Vector3(4, 0, 0);
        // The expected point is (1-t)²a + 2t(1-t)b + t²c; at t = 0.5 that is 0.25·(0,0,0) +
        // 0.5·(2,2,0) + 0.25·(4,0,0) = (2,1,0), and at t = 1 only c remains.
        Assert.Equal(new Vector3(2, 1, 0), formula.Bezier(a, b, c, 0.5f));
        Assert.Equal(c, formula.Bezier(a, b, c, 1));
    }
}
