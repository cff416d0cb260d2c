/*
 * Drives the results screen. Start fills a scroll list with copies of a text template, the first
 * showing the stored endless record, and scrolls the list to the top. Update keeps the canvas
 * scaled to the screen height. Button handlers restart the game, go back to level select or home,
 * or share the record through an Android send intent. Escape on the Result scene also returns to
 * Select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Application = UnityEngine.Application;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ResultController : MonoBehaviour
{
    [SerializeField]
    GameObject UI;

    [SerializeField]
    GameObject text;

    [SerializeField]
    GameObject scroll;

    GameObject field;

    string subject;

    string body;

    int finalScore;

    public GoogleAnalyticsV4 analytics;

    public int countRecords = 15;

    void Start()
    {
        // Reads the endless-mode best saved by DataKeeper.SaveEndlessRecord; Share sends the same
        // value.
        finalScore = PlayerPrefs.GetInt("record13Level", 0);
        field = GameObject.Find("Canvas/Panel/Scroll View/Viewport/Content");
        // The height leaves room for one extra 80-unit row: with countRecords at 15, the content
        // is 80 × 16 = 1280 units tall.
        field.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 80 * (countRecords + 1));
        for (int i = 0; i < countRecords; i++)
        {
            // Each copy sits 80 units below the one before. SetParent with false keeps these
            // coordinates as local offsets inside the content. Rows other than the first keep the
            // template's own text.
            GameObject readyText = Instantiate(text, new Vector3(text.transform.position.x, text.transform.position.y - 80 * i, text.transform.position.z), Quaternion.identity);
            if (i == 0)
            {
                readyText.GetComponent<Text>().text = "Пользователь: " + finalScore;
            }
            readyText.transform.SetParent(field.transform, false);
        }
        // For a vertical scrollbar, 1 is the top end, so the list opens at its first row.
        scroll.GetComponent<Scrollbar>().value = 1;
    }

    void Update()
    {
        if (analytics == null)
        {
            // Searches the scene each frame until an instance is found, then stops searching.
            analytics = FindObjectOfType<GoogleAnalyticsV4>();
        }
        // Scales the UI against a reference height of 1280 pixels: a screen 1920 pixels tall gives
        // a factor of 1.5.
        UI.GetComponent<CanvasScaler>().scaleFactor = 1f * (Screen.height / 1280f);
    }

    private void OnDestroy()
    {
        // Leaving this screen after level 13 resets the current level to 1; any other level stays
        // selected.
        if (PlayerPrefs.GetInt("playingLevel", 1) == 13)
        {
            PlayerPrefs.SetInt("playingLevel", 1);
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene("Game");
    }

    public void Home()
    {
        PlayerPrefs.SetInt("playingLevel", 1);
        // Waits one second, then loads the start screen asynchronously.
        StartCoroutine(LoadNewScene("Startscreen"));
    }

    public void Back()
    {
        SceneManager.LoadScene("Select");
    }

    /// <summary>
    /// Builds a plain-text ACTION_SEND intent with the subject and the localized share text
    /// followed by the record. It then starts the intent from the current Unity activity through
    /// the Android Java bridge.
    /// </summary>
    public void Share()
    {
        subject = "#Apprank";

        body = Localizator.GetTextValue("share") + finalScore;
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    IEnumerator LoadNewScene(string s)
    {
        yield return new WaitForSeconds(1f);
        AsyncOperation async = SceneManager.LoadSceneAsync(s);
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name.Equals("Result"))
            {
                // Time.timeScale persists across scene loads, so normal speed is restored before
                // leaving.
                Time.timeScale = 1;
                SceneManager.LoadScene("Select");
            }
        }
    }
}
