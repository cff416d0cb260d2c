using UnityEngine;

// Prefs and moves for a round in the Game scene.
public static class Round
{
    public static void NoTutorials()
    {
        PlayerPrefs.SetInt("activeC", 0);
        PlayerPrefs.SetInt("activeS", 0);
        PlayerPrefs.SetInt("activeT", 0);
    }

    public static GameProcess Process => GameObject.Find("GameProcess")?.GetComponent<GameProcess>();

    public static GameObject Figure => GameObject.FindGameObjectWithTag("figure");

    public static string Shape(GameObject figure) => figure.name.Replace("(Clone)", "");

    public static bool Offered => GameObject.Find("Canvas/AdsPanel") != null;

    // What the player does for a gesture: a knock on the back, a finger in the middle, or nothing.
    public static string[] Gesture(string gesture) => gesture switch
    {
        "knock" => new[] { "accel 0 0.4 -1", "wait 0.1", "accel 0 0 -1" },
        "finger" => new[] { "tap 360 640" },
        _ => new[] { "wait 0.2" },
    };

    public static string Right(string shape) => shape == "square" ? "knock" : shape == "circle" ? "finger" : "nothing";

    // Answers each new figure right until the score is reached, or until a figure of the given
    // shape falls, which is left unanswered. Each new figure is first handed to seen. A figure
    // gone after one frame (a level switch removes it) is not one a player could answer.
    public static void Play(Player player, int score = int.MaxValue, string until = null, float seconds = 300, System.Action<GameObject> seen = null)
    {
        GameObject answered = null;
        for (float t = 0; t < seconds && Process != null && Process.score < score && !Offered; t += 0.1f)
        {
            GameObject figure = Figure;
            if (figure != null && figure != answered)
            {
                player.Run("wait 0.017");
                if (Figure != figure) continue;
                seen?.Invoke(figure);
                if (Shape(figure) == until) return;
                answered = figure;
                player.Run(Gesture(Right(Shape(figure))));
            }
            else player.Run("wait 0.1");
        }
    }
}
