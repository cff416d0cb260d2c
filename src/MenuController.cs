/*
 * Runs the start menu. It restores the click-sound and music mute states from PlayerPrefs, picks
 * the sound-button sprites for the active scene, and keeps a daily-reward streak in PlayerPrefs
 * under "LaunchDate" and "Day", showing it through RewardWindow. Button handlers come in pairs:
 * each Down handler raises countADS on the persistent ads object and plays a click, and the
 * matching Up handler acts, so PlayUp may show an interstitial before it loads "Select". Update
 * looks up the analytics and ads objects by search, so handlers that use googleAds need at least
 * one frame to have run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GoogleAnalyticsV4 analytics;

    public float notificationBufferTime;
    public float notificationTime = 3600f;
    [SerializeField]
    GameObject UI;
    [SerializeField]
    GameObject play;
    [SerializeField]
    GameObject more;
    [SerializeField]
    GameObject rate;
    [SerializeField]
    GameObject leaderBoard;
    [SerializeField]
    GameObject rewardWindow;
    GameObject googleAds;

    public GameObject music;
    /// <summary>
    /// Click sound source on this object; its mute state is the persisted "sound" setting.
    /// </summary>
    AudioSource aud2;

    /// <summary>
    /// Set once Play is released; from then on Update stops rewriting the canvas scale.
    /// </summary>
    bool transit;

    AudioSource music1;
    AudioSource music2;
    private Sprite soundOnSprite;
    private Sprite soundOffSprite;
    GameObject soundBtn;
    public string savedDate;
    GameObject clicks;
    public DateTime launchDate;

    public void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        clicks = GameObject.Find("Clicks");
        aud2 = GetComponent<AudioSource>();
        
        // A missing "sound" key counts as on (default 1); the value passed to Clicks.SetSound is
        // true exactly when the click source is muted.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            aud2.GetComponent<AudioSource>().mute = true;
            clicks.GetComponent<Clicks>().SetSound(true);
        }
        else
        {
            aud2.GetComponent<AudioSource>().mute = false;
            clicks.GetComponent<Clicks>().SetSound(false);
        }

        
        music = GameObject.Find("Music");
        // The Music object must carry at least two AudioSource components; indexes 0 and 1 share
        // the single "music" setting.
        music1 = music.GetComponents<AudioSource>()[0];
        music2 = music.GetComponents<AudioSource>()[1];

        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            music1.mute = true;
            music2.mute = true;
        }
        else
        {
            music1.mute = false;
            music2.mute = false;
        }
        soundBtn = GameObject.Find("Canvas/Sound");
    }

    void Start()
    {
        analytics.StartSession();
        analytics.LogScreen("Меню");
        UnityEngine.SceneManagement.Scene currentScene = SceneManager.GetActiveScene();
        
        SaveDateTime();
        string sceneName = currentScene.name;

        // Each menu scene has its own sprite set; any other scene name leaves both sprite fields
        // unset.
        if (sceneName.Equals("Startscreen"))
        {
            soundOnSprite = Resources.Load<Sprite>("Sprites/btn_sound_on");
            soundOffSprite = Resources.Load<Sprite>("Sprites/btn_sound_off");
        }

        if (sceneName.Equals("Startscreen 2"))
        {
            soundOnSprite = Resources.Load<Sprite>("Sprites/Blue/btn_sound_on");
            soundOffSprite = Resources.Load<Sprite>("Sprites/Blue/btn_sound_off");
        }

        // The sound button shows the music state, read from the first music source.
        if (music1.mute)
        {
            soundBtn.GetComponent<Image>().sprite = soundOffSprite;
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = soundOnSprite;
        }
        // The leaderboard button appears once "13unlocked" is 1; the "leaderAnim" flag lets its
        // "Leader" animation play on the first such launch only, and LeaderBoard() returns the
        // animator to "New State".
        if (PlayerPrefs.GetInt("13unlocked") == 1)
        {
            leaderBoard.SetActive(true);

            if (PlayerPrefs.GetInt("leaderAnim") == 0)
            {
                PlayerPrefs.SetInt("leaderAnim", 1);
                leaderBoard.GetComponent<Animator>().Play("Leader");
            }
        }
    }

    public void MoreGamesUp()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Normevo");
    }

    public void RateUp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void PlayUp()
    {
        // Setting transit before loading freezes the canvas scale for this scene's remaining
        // frames; the ad check uses countADS as the Down handlers left it, e.g. a press on More
        // and then Play leaves it at 2, so an interstitial may be shown.
        transit = true;
        googleAds.GetComponent<adsController>().ShowGoogleAds();
        SceneManager.LoadScene("Select");
    }

    public void MoreGamesDown()
    {
        // Down handlers count presses toward the threshold of 2 in adsController and play the
        // click; googleAds is found in Update, so it is null before the first frame.
        googleAds.GetComponent<adsController>().countADS++;
        aud2.GetComponent<AudioSource>().Play();
    }

    public void RateDown()
    {
        googleAds.GetComponent<adsController>().countADS++;
        aud2.GetComponent<AudioSource>().Play();
    }

    public void PlayDown()
    {
        googleAds.GetComponent<adsController>().countADS++;
        aud2.GetComponent<AudioSource>().Play();
    }

    public void soundOnOff()
    {
        googleAds.GetComponent<adsController>().countADS++;
        if (aud2.GetComponent<AudioSource>().mute)
        {
            aud2.GetComponent<AudioSource>().mute = false;
            clicks.GetComponent<Clicks>().SetSound(false);
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            aud2.GetComponent<AudioSource>().mute = true;
            clicks.GetComponent<Clicks>().SetSound(true);
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    public void musicOnOff()
    {
        // The two sources are flipped independently and the "music" key ends with the second one's
        // new state; the button sprite then follows the first.
        if (music1.mute)
        {
            music1.mute = false;
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            music1.mute = true;
            PlayerPrefs.SetInt("music", 0);
        }

        if (music2.mute)
        {
            music2.mute = false;
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            music2.mute = true;
            PlayerPrefs.SetInt("music", 0);
        }

        if (music1.mute)
        {
            soundBtn.GetComponent<Image>().sprite = soundOffSprite;
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = soundOnSprite;
        }
    }

    public void VK()
    {
        googleAds.GetComponent<adsController>().countADS++;
        Application.OpenURL("https://vk.com/norvarixgp");
    }

    public void Cat()
    {
        googleAds.GetComponent<adsController>().countADS++;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.norrelia.catthieflightrunner");
    }

    public void LeaderBoard()
    {
        leaderBoard.GetComponent<Animator>().Play("New State");
        googleAds.GetComponent<adsController>().countADS++;
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    private void LateUpdate()
    {
        // Escape is the Android back key; before quitting it stores 1 under "playingLevel".
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlayerPrefs.SetInt("playingLevel", 1);
            Application.Quit();
        }
    }

    void Update()
    {
        if (transit == false)
        {
            // Scales the canvas by screen height against a 1280-pixel reference, e.g. a
            // 1920-pixel-high screen gives 1.5 and a 720-pixel one 0.5625.
            UI.GetComponent<CanvasScaler>().scaleFactor = 1f * (Screen.height / 1280f);
        }

        if (analytics == null)
        {
            analytics = FindObjectOfType<GoogleAnalyticsV4>();
        }

        if (googleAds == null)
        {
            googleAds = GameObject.Find("googleAds");
        }

        // While the field is set, the Music object and both sources are looked up again every
        // frame, so the references follow whichever object is named Music at the time.
        if (music != null)
        {
            music = GameObject.Find("Music");
            music1 = music.GetComponents<AudioSource>()[0];
            music2 = music.GetComponents<AudioSource>()[1];
        }

    }

    /// <summary>
    /// Waits three seconds, then loads "Game" asynchronously, yielding one frame at a time until
    /// the load reports done.
    /// </summary>
    IEnumerator LoadNewScene()
    {
        yield return new WaitForSeconds(3);

        AsyncOperation async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = true;

        while (!async.isDone)
        {
            yield return null;
        }
    }

    private void SaveDateTime()
    {
        // An empty string marks no launch date: the first launch, or the first after
        // DateTimeChecker resets the streak.
        savedDate = PlayerPrefs.GetString("LaunchDate", string.Empty);
        if (savedDate.Equals(string.Empty))
        {
            savedDate = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("LaunchDate", savedDate);

            // The window is shown at once only while the stored day is still 1.
            if (PlayerPrefs.GetInt("Day", 1) == 1)
            {
                rewardWindow.SetActive(true);
            }
        }


        // The date round-trips through ToString and TryParse in the current culture; if parsing
        // fails, launchDate becomes DateTime.MinValue and the huge day count takes the reset
        // branch.
        DateTime.TryParse(savedDate, out launchDate);
        Debug.Log("1: " + launchDate);
        Debug.Log("2: " + DateTime.Now);
        // TimeSpan.Days counts whole elapsed days and truncates: stored at 10:00 and read at 09:00
        // two calendar days later is 47 hours, so days is 1.
        long days = (DateTime.Now - launchDate).Days;
        print("Days since first launch:" + days);
        DateTimeChecker(days);
    }

    /// <summary>
    /// Exactly one whole day since the stored date advances the streak and restarts the clock; more
    /// than one resets Day to 1 and clears the date so the next launch stores a fresh one; zero
    /// changes nothing.
    /// </summary>
    private void DateTimeChecker(long days)
    {
        if (days == 1)
        {
            savedDate = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("LaunchDate", savedDate);
            int day = PlayerPrefs.GetInt("Day", 1);
            // Days 1 to 5 step up and add one to "attemptsInCompany"; day 6 steps to 7 and adds
            // one to "attemptsInEndless"; anything above 6 wraps to 1. For example Day 3 becomes 4
            // and attemptsInCompany goes from its default 1 to 2.
            if (day > 6)
            {
                day = 1;
                PlayerPrefs.SetInt("Day", day);
            }
            else
            {
                if (day < 6)
                {
                    day++;
                    PlayerPrefs.SetInt("Day", day);
                    int currentAttemptsForCompany = PlayerPrefs.GetInt("attemptsInCompany", 1);
                    currentAttemptsForCompany++;
                    PlayerPrefs.SetInt("attemptsInCompany", currentAttemptsForCompany);
                }
                // An else: a day of 5 becomes 6 above and is stored and shown; only a day that was
                // already 6 steps to 7 here.
                else if (day == 6)
                {
                    day++;
                    PlayerPrefs.SetInt("Day", day);
                    int currentAttemptsForEndless = PlayerPrefs.GetInt("attemptsInEndless", 1);
                    currentAttemptsForEndless++;
                    PlayerPrefs.SetInt("attemptsInEndless", currentAttemptsForEndless);
                }

                
            }
            // Start is called directly so the window reads the new Day before it is shown; Unity
            // runs Start only once per object, so reactivation alone would not refresh it.
            rewardWindow.GetComponent<RewardWindow>().Start();
            rewardWindow.SetActive(true);
        }
        if (days > 1)
        {
            PlayerPrefs.SetString("LaunchDate", string.Empty);
            PlayerPrefs.SetInt("Day", 1);
            rewardWindow.GetComponent<RewardWindow>().Start();
            rewardWindow.SetActive(true);
        }
    }

    /// <summary>
    /// Ends the analytics session and clears Unity's asset-bundle cache on quit.
    /// </summary>
    void OnApplicationQuit()
    {
        analytics.StopSession();
        UnityEngine.Caching.CleanCache();
    }
}
