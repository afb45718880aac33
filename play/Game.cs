// The start: does the host's part that Unity would do (scenes, Resources, boot, load "main"), then plays
// the game from typed commands, one a line on standard input, and prints what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        // Boot ends with one frame, so every Start has run before the first screen is printed.
        Boot();
        Console.WriteLine(Show());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    public static void Boot()
    {
        // Reset comes first, so Boot can run again in one process. Register must come before
        // Host.Boot, which looks up "main" by name.
        Host.Reset();
        Scenes.Register();
        Host.Boot(Scenes.Boot, "main");
        Host.Frames(1);
    }

    // one command; what the screen shows after it, or one line when the command or a name is unknown
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Holds one number per word after the command, with NaN where a word is not a number, so
        // the guards below can reject bad arguments; "drag 0 0 10 5" gives {0, 0, 10, 5}.
        float[] n = w.Skip(1).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // Looked up by name among active objects only, so an inactive or missing object gives null
        // and the guarded cases fail.
        GameObject a = w.Length > 1 ? GameObject.Find(w[1]) : null, b = w.Length > 2 ? GameObject.Find(w[2]) : null;
        // Guarded cases are tried in order, so a click or hit whose names are not found falls
        // through to the plain click and hit cases below; an empty line matches null and shows the
        // screen without running a frame.
        switch (w.FirstOrDefault())
        {
            case null:
                return Show();
            case "click" when a?.GetComponent<Button>() != null:
                // A press and then a release at the current mouse position, one frame each, before
                // the listener runs.
                Host.Mouse(Input.mousePosition, true);
                Host.Mouse(Input.mousePosition, false);
                a.GetComponent<Button>().onClick.Invoke();
                break;
            case "key" when w.Length > 1 && Enum.TryParse(w[1], out KeyCode key):
                Host.Key(key);
                break;
            case "drag" when n.Length == 4 && !n.Any(float.IsNaN):
                // press, move over half a second, hold there for half a second, release
                for (int i = 0; i <= 50; i++)
                {
                    // t reaches 1 at i = 25, so frames 0 to 25 move from start to end and the last
                    // 25 hold still; at i = 10, t is 0.4.
                    float t = Math.Min(i / 25f, 1f);
                    Host.Mouse(new Vector3(n[0] + (n[2] - n[0]) * t, n[1] + (n[3] - n[1]) * t), true);
                }
                Host.Mouse(Input.mousePosition, false);
                break;
            case "hit" when a != null && b != null:
                if (!Host.Contact(a, b)) return "no contact between " + w[1] + " and " + w[2];
                break;
            case "wait" when n.Length == 1 && n[0] >= 0:
                // Seconds become frames of Host.Step: with 0.02, "wait 1" runs 50 frames and "wait
                // 0.005" rounds to 0 and runs none.
                Host.Frames((int)Math.Round(n[0] / Host.Step));
                break;
            case "sound" when w.Length > 1:
                GameObject.Find("soundResources").GetComponent<soundResources>().play(w[1]);
                break;
            case "click":
            case "hit":
                return "no such " + (w[0] == "click" ? "button: " : "object: ") + string.Join(" ", w.Skip(1));
            default:
                return "unknown command or arguments: " + line.Trim();
        }
        // Two frames, so that a scene loaded at the end of the first is started in the second.
        Host.Frames(2);
        return Show();
    }

    public static string Show()
    {
        var s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        var live = Host.Live();
        foreach (var go in live)
        {
            if (go.GetComponent<Text>() is Text text) s.AppendLine("text " + go.name + ": " + text.text);
            if (go.GetComponent<Image>() is Image image) s.AppendLine("image " + go.name + ": " + image.sprite?.name);
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) s.AppendLine("sprite " + go.name + ": " + sprite.sprite?.name);
        }
        s.AppendLine("panels: " + string.Join(", ", live.Where(g => g.GetComponent<MonoBehaviour>()?.GetType().Name.EndsWith("Panel") == true).Select(g => g.name)));
        s.AppendLine("buttons: " + string.Join(", ", live.Where(g => g.GetComponent<Button>() != null).Select(g => g.name)));
        foreach (var draw in Host.Draws) s.AppendLine("gui: " + draw);
        if (Time.timeScale != 1) s.AppendLine("time scale: " + Time.timeScale);
        if (Host.Sounds.Count > 0) s.AppendLine("sounds: " + string.Join(", ", Host.Sounds));
        foreach (var log in Host.Log) s.AppendLine("log: " + log);
        // Sounds and log lines are reported once: clearing them here means the next Show lists
        // only what came after.
        Host.Sounds.Clear();
        Host.Log.Clear();
        foreach (var go in live)
        {
            string hp = go.GetComponent<playerControl>() is playerControl p ? " HP " + p.HP : go.GetComponent<enemy>() is enemy e ? " HP " + e.HP : "";
            if (hp != "" || go.GetComponent<MainPlayer>() != null || go.GetComponent<wq>() != null || go.GetComponent<bullet>() != null || go.GetComponent<existTime>() != null)
                s.AppendLine("object " + go.name + " " + go.transform.position + hp);
        }
        return s.ToString().TrimEnd();
    }
}
