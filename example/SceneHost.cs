/*
 * Builds one cake scene's objects by hand, then turns text events into stub input and engine
 * frames. Build resets the stub scene through SceneManager.LoadScene, sets Screen and Config, and
 * makes the objects each scene shares: the button and music sources, a LevelManager with two
 * albums a mode, and a camera. It then makes the named scene's own objects and keeps its main
 * script in Script, which the click event calls into. Do sets Input, runs one or more frames
 * through Engine.RunFrame and clears the input again, so each event is a press followed by a
 * release. Build empties Log at its end, so Log holds only what follows the build.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JigsawPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does Unity's part for the cake scenes: builds a scene as its scene file would, then feeds it the host's events
// and runs its frames. What the engine writes to the log (sounds, animations, scene loads, analytics) lands in Log.
public static class SceneHost
{
    /// <summary>
    /// Each frame moves Time on by 0.02 s, so a wait of 0.4 s is 20 frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    public static readonly List<string> Log = new List<string>();
    public static MonoBehaviour Script;
    /// <summary>
    /// The one music source: the instrument gets its GameObject, AudioSources hands it out, and
    /// mute sets its flag.
    /// </summary>
    static AudioSource music;

    static SceneHost()
    {
        // The static constructor runs before SceneHost is first used, so every Debug.Log from then
        // on lands in Log; it is added once for the process.
        Application.logMessageReceived += (text, stackTrace, type) => Log.Add(text);
    }

    // Xylophone (8 keys), Drum (4 keys), ThemeSelect or Victory, with Config as the menu left it; false for another name.
    public static bool Build(string scene, GameMode mode = GameMode.ColorBlock, int theme = 1, int level = 1, int width = 1920, int height = 1080)
    {
        // This comes first so the previous build's objects are destroyed and dropped from the stub
        // scene before new ones are made.
        SceneManager.LoadScene(scene);
        Screen.width = width;
        Screen.height = height;
        Config.sharedConfig.GameMode = mode;
        Config.sharedConfig.CurrentTheme = theme;
        Config.sharedConfig.CurrentLevel = level;
        // The mode's number, e.g. Classic gives 1.
        menu.selectMode = (int)mode;

        // The stub runs Awake inside AddComponent, so AudioClips.instance is set here, before its
        // source is assigned.
        Make("AudioClips").AddComponent<AudioClips>().buttonAudioSource = Make("ButtonSFX").AddComponent<AudioSource>();
        music = Make("Music").AddComponent<AudioSource>();
        music.Play();
        Make("AudioSources").AddComponent<AudioSources>().musicAudioSource = music;
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        // Two albums of 3 and 4 levels; album is the zero-based index, so sprites are named
        // "ColorBlock 1-1" to "1-3" and "2-1" to "2-4", and likewise for Classic.
        levels.ColorBlockAlbums = new[] { 3, 4 }.Select((count, album) => new CBAlbum { Levels = Enumerable.Range(1, count)
            .Select(level => new CBLevel { Pic = Art("ColorBlock " + (album + 1) + "-" + level) }).ToArray() }).ToArray();
        levels.ClassicAlbums = new[] { 3, 4 }.Select((count, album) => new ClassicAlbum { Levels = Enumerable.Range(1, count)
            .Select(level => new ClassicLevel { Pic = Art("Classic " + (album + 1) + "-" + level) }).ToArray() }).ToArray();
        Make("Main Camera").AddComponent<Camera>();

        if (scene == "Xylophone" || scene == "Drum")
        {
            Make("Image");
            SimpleInstrument instrument = Make("SimpleInstrument").AddComponent<SimpleInstrument>();
            instrument.AudioSourceGameObject = music.gameObject;
            // A drum has 4 keys, a xylophone 8.
            int keys = scene == "Drum" ? 4 : 8;
            instrument.keys = Enumerable.Range(0, keys).Select(i => Key(i, keys)).ToArray();
            Script = instrument;
        }
        else if (scene == "ThemeSelect")
        {
            Script = Make("ThemeSelect").AddComponent<ThemeSelect>();
        }
        else if (scene == "Victory")
        {
            Make("bg").AddComponent<RectTransform>();
            // The background starts with its picture turned off.
            Make("background").AddComponent<Image>().enabled = false;
            Make("shine");
            SuccessEfect effect = Make("SuccessEfect").AddComponent<SuccessEfect>();
            effect.Canvas = Make("Canvas");
            effect.ballonPrefb = Make("redBalloon");
            effect.blueBallonPrefb = Make("blueBalloon");
            effect.purpleBallonPrefb = Make("purpleBalloon");
            effect.redBubblePrefb = Make("redBubble");
            effect.blueBubblePrefb = Make("blueBubble");
            effect.purpleBubblePrefb = Make("purpleBubble");
            effect.redRocketPrefb = Make("redRocket");
            effect.blueRocketPrefb = Make("blueRocket");
            effect.purpleRocketPrefb = Make("purpleRocket");
            Vectory vectory = Make("Vectory").AddComponent<Vectory>();
            vectory.image = Make("picture").AddComponent<Image>();
            // The button starts 700 below the centre.
            vectory.nextLevel = Make("nextLevel", 0, -700);
            vectory.cakeBg1 = Art("cakeBg1");
            vectory.cakeBg2 = Art("cakeBg2");
            Script = vectory;
        }
        else
        {
            // By now the old scene is gone and the shared objects are made, and Log is not
            // cleared.
            return false;
        }
        // Drops the "scene" line, the music's "sound Music" and anything logged by Awake.
        Log.Clear();
        return true;
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // Keys side by side around the centre, each with a box collider, an Animator and an AudioSource.
    static GameObject Key(int i, int keys)
    {
        // The keys share 960 units: with 8 keys the spacing is 120, key i sits at (i - 3.5) * 120,
        // so key0 is at -420 and key7 at 420, and each collider is 100 wide, leaving 20 between
        // keys. With 4 keys the spacing is 240 and key0 sits at -360.
        float spacing = 960f / keys;
        GameObject key = Make("key" + i, (i - (keys - 1) / 2f) * spacing, 0);
        key.AddComponent<BoxCollider2D>().size = new Vector2(spacing - 20, 300);
        key.AddComponent<Animator>();
        key.AddComponent<AudioSource>();
        return key;
    }

    // One event a line: tap X Y, slide X1 Y1 X2 Y2, mouse X Y, escape, mute, click METHOD [ARG], wait SECONDS.
    // False for an empty line or an unknown event.
    public static bool Do(string line)
    {
        // An empty or all-space line gives no words, so FirstOrDefault is null and the default
        // case returns false.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so "0.4" reads the same on any machine; an argument is parsed only
        // when its case asks for it.
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "tap":
                Touch(new Vector2(number(1), number(2)));
                break;
            case "slide":
                Touch(new Vector2(number(1), number(2)), new Vector2(number(3), number(4)));
                break;
            case "mouse":
                // One frame with the button pressed, then one with it released.
                Input.mousePosition = new Vector3(number(1), number(2), 0);
                Input.mouseButtonDown = true;
                Frame();
                Input.mouseButtonDown = false;
                Frame();
                break;
            case "escape":
                // Escape is held for one frame, then released for another.
                Input.keysHeld.Add(KeyCode.Escape);
                Frame();
                Input.keysHeld.Remove(KeyCode.Escape);
                Frame();
                break;
            case "mute":
                // No frame runs, so the scripts see the mute on the next event.
                music.mute = true;
                break;
            case "click":
                // Calls the public method of that name on Script, each further word passed as an
                // int, e.g. "click GoLevelSelect 2" calls GoLevelSelect(2); one frame follows.
                Script.GetType().GetMethod(words[1]).Invoke(Script, words.Skip(2).Select(a => (object)int.Parse(a)).ToArray());
                Frame();
                break;
            case "wait":
                Wait(number(1));
                break;
            default:
                return false;
        }
        return true;
    }

    // A touch held one frame at each point in turn, then lifted.
    static void Touch(params Vector2[] points)
    {
        foreach (Vector2 point in points)
        {
            // Each point is held for one frame, so a slide touches its first point, then its
            // second on the next frame, and the lift is a third frame.
            Input.touch = point;
            Frame();
        }
        Input.touch = null;
        Frame();
    }

    public static void Wait(float seconds)
    {
        // Frames = seconds / 0.02 rounded to the nearest whole number: 0.2 gives 10 and 9.9 gives
        // 495.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Frame();
        }
    }

    public static void Frame()
    {
        Engine.RunFrame(FrameTime);
    }
}
