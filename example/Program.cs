// The player: plays the device's part. It reads input lines, drives the frames and prints what
// the screen shows; Debug.Log lines are printed as they come.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    const float frame = 1f / 60f;

    public Player(SystemLanguage language = SystemLanguage.English, bool online = true, string prefs = null)
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
        Application.systemLanguage = language;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public void Start() => Scenes.Start();

    public static int Main(string[] args)
    {
        string language = "English", prefs = "playerprefs.txt";
        bool online = true;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--lang") language = args[++i];
            else if (args[i] == "--offline") online = false;
            else if (args[i] == "--prefs") prefs = args[++i];
            else { Console.Error.WriteLine("usage: [--lang Russian|English] [--offline] [--prefs FILE] < input"); return 2; }
        }
        var player = new Player(Enum.Parse<SystemLanguage>(language), online, prefs);
        player.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) player.Run(line);
        if (!Engine.quit) Application.Quit();
        return 0;
    }

    public void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || Engine.quit) continue;
            float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
            string rest = string.Join(" ", w.Skip(1));
            switch (w[0])
            {
                case "wait": Frames((int)Math.Round(n[0] / frame)); break;
                case "tap": Tap(n[0], n[1]); break;
                case "swipe": Swipe(n[0], n[1], n[2], n[3]); break;
                case "accel": Input.acceleration = new Vector3(n[0], n[1], n[2]); break;
                case "press": Press(rest); break;
                case "back": Input.PressKey(KeyCode.Escape); Frames(1); break;
                case "load": Engine.LoadScene(rest); break;
                case "show": Show(); break;
                default: Engine.Print("unknown input: " + line); break;
            }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(frame);
    }

    static void Touching(TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
        Frames(1);
    }

    // A finger down, held for 0.2 s, then lifted.
    static void Tap(float x, float y)
    {
        Touching(TouchPhase.Began, x, y);
        for (int i = 1; i < 12; i++) Touching(TouchPhase.Stationary, x, y);
        Touching(TouchPhase.Ended, x, y);
        Input.touches = new Touch[0];
    }

    static void Swipe(float x1, float y1, float x2, float y2)
    {
        const int steps = 6;
        Touching(TouchPhase.Began, x1, y1);
        for (int i = 1; i <= steps; i++)
            Touching(TouchPhase.Moved, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, (x2 - x1) / steps, (y2 - y1) / steps);
        Touching(TouchPhase.Ended, x2, y2);
        Input.touches = new Touch[0];
    }

    static void Press(string path)
    {
        Button button = GameObject.Find(path)?.GetComponent<Button>();
        if (button == null) { Engine.Print("no button " + path); return; }
        GameObject.Find("EventSystem").GetComponent<EventSystem>().Click(button);
        Frames(1);
    }

    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    static void Show()
    {
        Engine.Print("Scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var parts = new System.Collections.Generic.List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") parts.Add("text \"" + text.text + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null)
                parts.Add("sprite " + image.sprite.name + (image.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " fill {0:F2}", image.fillAmount) : ""));
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.sprite != null) parts.Add("sprite " + renderer.sprite.name);
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.state != null) parts.Add("anim " + animator.state);
            Camera camera = go.GetComponent<Camera>();
            if (camera != null) parts.Add(string.Format(CultureInfo.InvariantCulture, "camera {0} at x {1:F2}", camera.backgroundColor, go.transform.position.x));
            if (parts.Count > 0) Engine.Print("  " + PathOf(go) + ": " + string.Join(", ", parts));
        }
    }
}
