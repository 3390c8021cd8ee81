// The start: does the host's part for the app on the engine stand-in. It builds each level as the
// scripts load it, runs frames and takes typed input, a line each (see README.md).
// Usage: DATA_DIR [SCREEN_WIDTH]
using System;
using UnityEngine;

// Arguments: the data folder that persistentDataPath names, then an optional screen width (1280 if
// absent); a width that is not an integer makes int.Parse throw before any level loads.
Application.persistentDataPath = args[0];
Screen.width = args.Length > 1 ? int.Parse(args[1]) : 1280;
Application.platform = RuntimePlatform.Android;
// Every level, PreMenu and each one a script loads later, is built through this hook.
Host.BuildLevel = Levels.Build;
Host.Load("PreMenu");
Show();
string line;
// Reading stops at end of input or once a script has quit.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    switch (word[0])
    {
        // The name is everything after the six characters of "click ", so a name with a space
        // works: "click Sprite 1" finds the object Sprite 1.
        case "click": GameObject.Find(line.Substring(6).Trim())?.SendMessage("OnClick"); break;
        // A fourth word is passed as an int argument; without one the message gets null.
        case "send": GameObject.Find(word[1])?.SendMessage(word[2], word.Length > 3 ? int.Parse(word[3]) : null); break;
        case "touch":
            Host.touch = new Touch
            {
                phase = Enum.Parse<TouchPhase>(word[1], true),
                deltaPosition = word.Length > 3 ? new Vector2(float.Parse(word[2]), float.Parse(word[3])) : Vector2.zero
            };
            break;
        // Touch, mouse and key input lasts for the next frame only, because Host.Frame clears it
        // afterwards.
        case "mouse": Host.mouse = true; break;
        case "key": Host.keys.Add(KeyCode.Escape); break;
        case "scroll": GameObject.Find("ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(float.Parse(word[1]), 0); break;
        case "slider": GameObject.Find("SeekSlider").GetComponent<UISlider>().value = float.Parse(word[1]); break;
        case "head": Cardboard.SDK.HeadRotation = Quaternion.Euler(new Vector3(0, 0, float.Parse(word[1]))); break;
        default:
            // A number runs that many frames, ending early on quit; any other word runs none, and
            // the state is still printed.
            for (int i = int.TryParse(word[0], out int n) ? n : 0; i > 0 && !Host.quit; i--) Host.Frame();
            break;
    }
    Show();
}

// Prints the level and what each active object shows.
static void Show()
{
    Console.WriteLine("level " + Application.loadedLevelName + (Host.quit ? " (quit)" : ""));
    foreach (var o in Host.Objects)
    {
        string shown = "  " + o.name;
        var sprite = o.GetComponent<UISprite>();
        if (sprite != null) shown += " sprite " + sprite.spriteName + (sprite.color.r > 0 ? " color " + sprite.color.r : "");
        var label = o.GetComponent<UILabel>();
        if (label != null) shown += " text \"" + label.text + "\"";
        var widget = o.GetComponent<UIWidget>();
        if (widget != null) shown += " alpha " + widget.alpha;
        var bar = o.GetComponent<UIProgressBar>();
        if (bar != null) shown += " progress " + bar.value;
        var t = o.transform;
        // Zero vectors are left out by comparing text, which depends on Vector3 printing zero as
        // "(0, 0, 0)".
        if (t.localPosition.ToString() != "(0, 0, 0)") shown += " position " + t.localPosition;
        if (t.rotation.eulerAngles.ToString() != "(0, 0, 0)") shown += " rotation " + t.rotation.eulerAngles;
        Console.WriteLine(shown);
    }
}
