/*
 * Debug buttons write the three action strings straight into GameProcess.currentAction, and a
 * persistent component signs in to Google Play Games and reports scores.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

internal class previousLevel
{
}

public class testButtons : MonoBehaviour
{
    [SerializeField]
    private GameObject process;

    public void buttonTriangle()
    {
        process.GetComponent<GameProcess>().currentAction = "Бездействие";
    }

    public void buttonSquare()
    {
        process.GetComponent<GameProcess>().currentAction = "Тап спереди";
    }

    public void buttonCircle()
    {
        process.GetComponent<GameProcess>().currentAction = "Движение";
    }
}

public class GoogleAuthorize : MonoBehaviour
{
    public static GoogleAuthorize instance;

    // Use this for initialization
    void Awake()
    {
        // The first instance survives scene loads. Any later copy removes only this component, not
        // its GameObject, so it never reaches Start.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Object.DestroyImmediate(this);
        }
    }

    void Start()
    {
        // Builds a default configuration, activates Play Games as the Social platform, then
        // authenticates and only logs the outcome.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Logged in");
            }
            else
            {
                Debug.Log("Not Logged in");
            }
        });
    }

    public void SetResultInTable(int score)
    {
        // The callback is empty, so the report's success or failure is ignored.
        Social.ReportScore(score, "LEADERBOARD_ID", (bool success) =>
        {
        });
    }
}
