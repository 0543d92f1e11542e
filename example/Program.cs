// The start: does Unity's part for one scene of the cake part, reading host events from standard input and
// printing what a player would see and hear; or builds a song and prints it. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JigsawPro;
using UnityEngine;
using UnityEngine.UI;

// With a comma NOTES is a list of note numbers; otherwise it is read as notation.
if (args.Length >= 3 && args[0] == "Song")
{
    Song song = new Song();
    // Invariant culture, so DT is written with a dot whatever the machine's locale.
    float dt = float.Parse(args[2], CultureInfo.InvariantCulture);
    int repeat = args.Length > 3 ? int.Parse(args[3]) : 1;
    if (args[1].Contains(','))
    {
        song.BuildSong(args[1].Split(',').Select(int.Parse).ToArray(), dt, repeat);
    }
    else
    {
        song.BuildSong(args[1], dt, repeat);
    }
    Console.WriteLine("Notes: " + string.Join(" ", song.Notes));
    Console.WriteLine("Time4Note: " + string.Join(" ", song.Time4Note.Select(t => t.ToString(CultureInfo.InvariantCulture))));
    return 0;
}

// Any argument holding a lowercase x is the screen size; the rest are positional, scene first.
string[] size = (args.FirstOrDefault(a => a.Contains('x')) ?? "1920x1080").Split('x');
string[] rest = args.Where(a => !a.Contains('x')).ToArray();
// An unknown scene gives the usage line; an unparsable mode or number throws instead.
if (rest.Length == 0 || !SceneHost.Build(rest[0], rest.Length > 1 ? Enum.Parse<GameMode>(rest[1]) : GameMode.ColorBlock,
    rest.Length > 2 ? int.Parse(rest[2]) : 1, rest.Length > 3 ? int.Parse(rest[3]) : 1, int.Parse(size[0]), int.Parse(size[1])))
{
    Console.WriteLine("usage: Xylophone|Drum [WxH] | ThemeSelect [MODE] [WxH] | Victory MODE THEME LEVEL [WxH] | Song NOTES DT [REPEAT]");
    return 1;
}
Console.WriteLine(rest[0] + " on a " + Screen.width + "x" + Screen.height + " screen");

// What is on screen (each object's place and scale, its picture, or hidden) and what Config holds,
// printed when it changes or appears.
Dictionary<object, string> shown = new Dictionary<object, string>();
void Show(bool print)
{
    // The log is drained first so the sounds and loads an event caused print before the changes
    // they made.
    SceneHost.Log.ForEach(entry => Console.WriteLine("  " + entry));
    SceneHost.Log.Clear();
    Config config = Config.sharedConfig;
    var looks = UnityEngine.Object.FindObjectsOfType<GameObject>(true).Select(o => ((object)o, o.name, Look(o)))
        .Append((config, "Config", config.GameMode + " theme " + config.CurrentTheme + " level " + config.CurrentLevel));
    foreach (var (key, name, now) in looks)
    {
        if (print && (!shown.TryGetValue(key, out string before) || before != now))
        {
            Console.WriteLine("  " + name + ": " + now);
        }
        shown[key] = now;
    }
}

string Look(GameObject o)
{
    Image image = o.GetComponent<Image>();
    Vector3 p = o.transform.position;
    string picture = image == null ? "" : !image.enabled ? ", no picture" : ", shows " + (image.sprite == null ? "nothing" : image.sprite.name);
    return o.activeSelf ? $"at ({(int)Math.Round(p.x)}, {(int)Math.Round(p.y)}), scale {o.transform.localScale.x:0.##}{picture}" : "hidden";
}
// The first call only records the built scene; what Start changes prints after the first frame.
Show(false);
SceneHost.Frame();
Show(true);

string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    if (!SceneHost.Do(line))
    {
        Console.WriteLine("  skipped: " + (line.Trim() == "" ? "an empty line" : "no event '" + line.Trim() + "'"));
    }
    Show(true);
}
return 0;
