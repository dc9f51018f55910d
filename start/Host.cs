// The host's part: the typed commands that drive the scene, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Scene.Load();
        FrameLoop.Frame();
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Command(words, output);
            }
            catch (Exception e)
            {
                output.WriteLine("{0}: {1}", line, e.Message);
            }
        }
        // The end of input closes the app, which is paused before it ends.
        FrameLoop.Pause(true);
    }

    static void Command(string[] words, TextWriter output)
    {
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                Tap(arg, words.Length > 3 ? new Vector3(Number(words[2]), Number(words[3])) : (Vector3?)null);
                break;
            case "call":
                Call(arg, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "wait":
                Wait(Number(arg));
                return;
            case "pause":
            case "resume":
                FrameLoop.Pause(words[0] == "pause");
                break;
            case "gui":
                FrameLoop.ClickButton(string.Join(" ", words.Skip(1)));
                break;
            case "show":
                output.Write(Show());
                return;
            default:
                output.WriteLine("Commands: tap NAME [X Y], call NAME METHOD [ARG], wait SECONDS, pause, resume, gui LABEL, show");
                return;
        }
        FrameLoop.Frame();
    }

    /// <summary>
    /// Frames at the pace of the clock, since the field grows on the real date and time.
    /// </summary>
    static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int frame = 1; frame <= Mathf.RoundToInt(seconds / FrameLoop.FrameTime); frame++)
        {
            FrameLoop.Frame();
            System.Threading.Thread.Sleep(Math.Max(0, (int)(frame * FrameLoop.FrameTime * 1000 - clock.ElapsedMilliseconds)));
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active object of that name; of several, the one nearest the point where given.
    /// </summary>
    public static GameObject Find(string name, Vector3? near = null)
    {
        var found = FrameLoop.AllObjects().Where(g => g.activeInHierarchy && g.name == name);
        var point = near ?? Vector3.zero;
        var go = near.HasValue ? found.OrderBy(g => (g.transform.position - point).sqrMagnitude).FirstOrDefault() : found.FirstOrDefault();
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    /// <summary>
    /// Press, release and click, as NGUI sends them to the object whose enabled collider, on the named object or an
    /// active child of it, is under the tap; where a lock or the point keeps it off all of them, it says why.
    /// </summary>
    public static void Tap(string name, Vector3? point = null)
    {
        var go = Find(name, point);
        var collider = go.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled);
        if (collider == null)
        {
            var states = go.GetComponent<StateManager>();
            throw new ArgumentException(name + (states ? " is " + states.currentStateName : " takes no taps"));
        }
        if (point.HasValue && !collider.bounds.Contains(point.Value))
        {
            throw new ArgumentException(string.Format("{0} {1} is outside {2}", point.Value.x, point.Value.y, name));
        }
        UICamera.lastWorldPosition = point ?? collider.transform.position;
        FrameLoop.SendMessage(collider.gameObject, "OnPress", true);
        FrameLoop.SendMessage(collider.gameObject, "OnPress", false);
        FrameLoop.SendMessage(collider.gameObject, "OnClick");
    }

    public static void Call(string name, string method, string arg = null)
    {
        if (FrameLoop.SendMessage(Find(name), method, arg) == 0)
        {
            throw new ArgumentException(name + " has no " + method);
        }
    }

    /// <summary>
    /// The plain text view: the screen, the open dialog, the language, the music, the active labels' text and the active
    /// sprites' names.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder();
        text.AppendFormat("screen: {0}\n", ScreenManager.finder.cached.stateManager.currentStateName);
        var dialog = DialogManager.finder.cached.current;
        text.AppendFormat("dialog: {0}\n", dialog ? dialog.name : "none");
        text.AppendFormat("language: {0}\n", Localization.language);
        var bgm = BGMManager.finder.cached.GetComponentsInChildren<AudioSource>().FirstOrDefault(a => a.isPlaying);
        text.AppendFormat("bgm: {0}\n", bgm ? bgm.name : "none");
        foreach (var go in FrameLoop.AllObjects().Where(g => g.activeInHierarchy))
        {
            var label = go.GetComponent<UILabel>();
            if (label && label.enabled && label.text != "")
            {
                text.AppendFormat("  {0}: \"{1}\"\n", go.name, label.text);
            }
            var sprite = go.GetComponent<UISprite>();
            if (sprite && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
            {
                text.AppendFormat("  {0} [{1}]\n", go.name, sprite.spriteName);
            }
        }
        return text.ToString();
    }
}
