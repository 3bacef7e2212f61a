// The engine's part and no more: loads the game's scene (built in code, as scenes are not written here)
// and runs it at 60 frames a second from a file of timed hand positions and key presses.
// Usage: Example <input file> [record]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using HoloPlaySDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a rhythm game's scene in code and drives it from a text file of timed events, one fixed
/// frame of 1/60 s at a time. Main calls Load, then Run. Load clears the static frame counter, palm
/// and key list so each scene starts at frame zero. Run steps frames until each line's time, then
/// applies that line: a hand position moves the palm object and is reported to the
/// RealsenseCalibrator under index 0, and pressed keys wait in the list until the next Step hands
/// them to PlayMode.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 60f;
    // The placeholder song's length: the shipped chart's last target (10.28 s) and about four beats more.
    const float SongLength = 12f;
    /// <summary>
    /// Frames stepped since Load; frame n ends at n/60 s.
    /// </summary>
    static int frame;
    /// <summary>
    /// Null while no hand is in view; Run creates it on the first hand line after that.
    /// </summary>
    static GameObject palm;
    /// <summary>
    /// Keys pressed since the last Step, all delivered together on the next frame.
    /// </summary>
    static readonly List<KeyCode> keys = new List<KeyCode>();

    public static void Main(string[] args)
    {
        // The optional second argument must be exactly "record" to add the ChoreoWriter.
        Load(args.Length > 1 && args[1] == "record");
        Run(File.ReadAllLines(args[0]));
    }

    // Builds the scene under an inactive root, so every field is set before Awake, then activates it.
    public static GameObject Load(bool record)
    {
        // Clears state left by any earlier Load, so Load can be called again for a new run.
        PlayMode.Reset();
        frame = 0;
        palm = null;
        keys.Clear();
        var root = new GameObject("scene");
        root.SetActive(false);

        // Prefabs are kept under an inactive holder, out of the running scene.
        var prefabs = Add("prefabs", root);
        prefabs.SetActive(false);
        var marker = Add("marker", prefabs);
        var dash = Add("dash", prefabs);
        dash.AddComponent<Renderer>();
        var target = Add("target", prefabs);
        target.AddComponent<SphereCollider>().radius = 1f;
        var manager = target.AddComponent<TargetManager>();
        var leadIn = Add("leadIn", target).AddComponent<LeadInIndicator>();
        leadIn.tManager = manager;
        leadIn.indicatorTemplate = marker;
        leadIn.fakeShadow = Add("fakeShadow", leadIn.gameObject);
        Burst("success", target, dash, false);
        var failure = Add("failure", target).AddComponent<FailureIndicator>();
        failure.indicator = Add("indicator", failure.gameObject);
        failure.indicator.SetActive(false);
        failure.gameObject.AddComponent<AudioSource>();

        // Targets and the run share the song.
        var song = Add("song", root);
        // 12 s at 44100 Hz is 529200 samples, which AudioClip.Create turns back into a 12 s
        // length.
        song.AddComponent<AudioSource>().clip = AudioClip.Create("song", (int)(SongLength * 44100), 1, 44100, false);
        song.AddComponent<ChoreoReader>().targetPrefab = target;
        song.AddComponent<GameStateManager>();

        var starter = Add("startTrigger", root);
        starter.transform.position = new Vector3(0f, 3f, 0f);
        starter.AddComponent<SphereCollider>().radius = 1f;
        starter.AddComponent<GameStarter>().startTrigger = Add("visual", starter);
        Burst("startBurst", starter, dash, true);

        var bar = Add("bar", root);
        bar.SetActive(false);
        var keeper = Add("fill", root).AddComponent<ScoreKeeper>();
        keeper.bar = bar;
        keeper.comboOutput = Add("comboOutput", root).AddComponent<Text>();
        keeper.comboOutput.gameObject.AddComponent<ComboBumper>();
        keeper.comboOutput.gameObject.SetActive(false);

        var screens = Add("screens", root);
        var score = screens.AddComponent<ScoreScreen>();
        score.passScreen = Add("passScreen", screens);
        score.passScreen.AddComponent<AudioSource>();
        score.passVals = Add("passVals", score.passScreen).AddComponent<Text>();
        score.passGrade = Add("passGrade", score.passScreen).AddComponent<Text>();
        score.passScreen.SetActive(false);
        score.failScreen = Add("failScreen", screens);
        score.failScreen.AddComponent<AudioSource>();
        score.failVals = Add("failVals", score.failScreen).AddComponent<Text>();
        score.failVals.gameObject.AddComponent<AudioSource>();
        score.failLabels = Add("failLabels", score.failScreen).AddComponent<Text>();
        score.failScreen.SetActive(false);
        var title = Add("title", screens);
        title.AddComponent<TitleTweener>();
        Add("mutedLoop", title).AddComponent<AudioSource>();

        var handEffects = Add("handEffects", root);
        handEffects.AddComponent<FakeHandShadowDropper>().fakeShadow = Add("shadow", root);
        handEffects.AddComponent<LightSourceMover>().lightSource = Add("light", root);
        Add("bounce", root).AddComponent<BounceToMusic>();

        if (record)
        {
            // The writer exists only in record runs and is given the screens object.
            song.AddComponent<ChoreoWriter>().screens = screens;
        }
        root.SetActive(true);
        return root;
    }

    static GameObject Add(string name, GameObject parent)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Adds a SuccessIndicator child with a hidden, rendered indicator and the shared dash
    /// template. keepAfterComplete is true for the start trigger's burst and false for a target's.
    /// </summary>
    static void Burst(string name, GameObject parent, GameObject dash, bool keepAfterComplete)
    {
        var burst = Add(name, parent).AddComponent<SuccessIndicator>();
        burst.keepAfterComplete = keepAfterComplete;
        burst.dashTemplate = dash;
        burst.indicator = Add("indicator", burst.gameObject);
        burst.indicator.AddComponent<Renderer>();
        burst.indicator.SetActive(false);
        burst.gameObject.AddComponent<AudioSource>();
    }

    // Each line acts at the first frame at or past its time; the run ends at the last line's time.
    public static void Run(IEnumerable<string> lines)
    {
        foreach (var line in lines)
        {
            // Fields are split on spaces with empties dropped, so blank or one-word lines are
            // skipped. The time is read in the invariant culture, so "1.5" parses in any locale.
            var f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < 2) continue;
            double at = double.Parse(f[0], CultureInfo.InvariantCulture);
            while ((frame + 1) / 60.0 < at - 1e-6) Step();
            if (f[1] == "hand")
            {
                var p = new Vector3(Number(f[2]), Number(f[3]), Number(f[4]));
                // Repeated hand lines move the same object rather than creating new ones.
                palm ??= Hand();
                palm.transform.position = p;
                RealsenseCalibrator.Instance.Report(0, p);
            }
            else if (f[1] == "nohand")
            {
                UnityEngine.Object.Destroy(palm);
                // Cleared so the next hand line builds a fresh palm.
                palm = null;
            }
            else if (f[1] == "key")
            {
                // The name must match a KeyCode member exactly; an unknown name throws.
                keys.Add(Enum.Parse<KeyCode>(f[2]));
            }
        }
        // One more frame, so events on the last line, such as a final key, reach PlayMode.
        Step();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Step()
    {
        // The array is taken before the list is cleared, so PlayMode gets this frame's keys.
        PlayMode.Step(FrameTime, keys.ToArray());
        keys.Clear();
        frame++;
    }

    // Leap's hand as it appears in the scene.
    static GameObject Hand()
    {
        var hand = new GameObject("palm") { tag = "Hand" };
        hand.AddComponent<SphereCollider>().radius = 0.5f;
        hand.AddComponent<Rigidbody>();
        hand.AddComponent<LeapHandRegistrar>();
        return hand;
    }
}
