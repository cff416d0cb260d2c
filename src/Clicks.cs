/*
 * Plays one of three click sounds at random on this object's AudioSource, muted per the saved
 * "sound" preference. Update looks up scene objects by name until found, and playClick flags the
 * select controller's swipe recognizer before each sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Clicks : MonoBehaviour {
    public AudioClip audio1;
    public AudioClip audio2;
    public AudioClip audio3;

    private GameObject googleAds = null;
    private GameObject select = null;

    /// <summary>
    /// Passing true mutes; false unmutes.
    /// </summary>
    public void SetSound(bool s) {
        gameObject.GetComponent<AudioSource>().mute = s;
    }

    void Start() {
        // A missing "sound" key defaults to 1, so only a stored 0 mutes.
        if (PlayerPrefs.GetInt("sound", 1) == 0) {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        else {
            gameObject.GetComponent<AudioSource>().mute = false;
        }

        // These loads replace any clips assigned in the Inspector.
        audio1 = Resources.Load<AudioClip>("Audio/s1");
        audio2 = Resources.Load<AudioClip>("Audio/s2");
        audio3 = Resources.Load<AudioClip>("Audio/s3");

    }

    // Update is called once per frame
    void Update() {
        // GameObject.Find runs each frame only while a reference is still null.
        if (googleAds == null) {
            googleAds = GameObject.Find("googleAds");
        }
        if (select == null) {
            select = GameObject.Find("SelectController");
        }
    }

    public void playClick() {
        if (select != null) select.GetComponent<SwipeReecognizer>().notstart = true;

        Debug.Log("Click Played");
        // The integer overload excludes the upper bound, so x is 1, 2 or 3 and one clip is always
        // chosen.
        int x = Random.Range(1, 4);
        Debug.Log(x);
        if (x == 1)
            gameObject.GetComponent<AudioSource>().clip = audio1;
        if (x == 2)
            gameObject.GetComponent<AudioSource>().clip = audio2;
        if (x == 3)
            gameObject.GetComponent<AudioSource>().clip = audio3;
        GetComponent<AudioSource>().Play();
    }
}
