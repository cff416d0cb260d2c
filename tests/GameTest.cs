using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game afresh through the example's player, with empty PlayerPrefs.
public abstract class GameTest
{
    protected Player player;

    protected void Launch(SystemLanguage language = SystemLanguage.English, bool online = true, Action prefs = null, string file = null)
    {
        player = new Player(language, online, file);
        if (file == null) PlayerPrefs.DeleteAll();
        prefs?.Invoke();
        player.Start();
    }

    // A round of the Game scene, tutorials seen.
    protected void StartRound(int level = 1, int diff = 1, bool online = true, Action prefs = null)
    {
        Launch(online: online, prefs: () =>
        {
            Round.NoTutorials();
            PlayerPrefs.SetInt("playingLevel", level);
            PlayerPrefs.SetInt("diff", diff);
            prefs?.Invoke();
        });
        Run("load Game");
    }

    // A visit to Select, its tutorial seen.
    protected void OpenSelect(Action prefs = null)
    {
        Launch(prefs: () =>
        {
            PlayerPrefs.SetInt("SelectTutorial", 1);
            prefs?.Invoke();
        });
        Run("load Select", "wait 0.1");
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static string Log => string.Join("\n", Engine.Printed);

    protected void Run(params string[] lines) => player.Run(lines);

    // The lines printed while the given input runs.
    protected string Printed(params string[] lines)
    {
        Engine.Printed.Clear();
        Run(lines);
        return string.Join("\n", Engine.Printed);
    }

    protected string Show() => Printed("show");

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();
}
