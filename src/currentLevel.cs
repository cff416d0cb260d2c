/*
 * Keeps one object across scene loads that stores the chosen level and turns on a notification
 * about once an hour.
 */
using UnityEngine;

public class currentLevel : MonoBehaviour {

	public static currentLevel instance = null;
	private int currentLevelValue;
	private float notificationBufferTime;
    private float notificationTime = 3600;

	private void Update () {
		// notificationBufferTime starts at 0, so the first Update turns the notification on right
		// away. After that it happens every 3600 s.
		notificationBufferTime -= Time.deltaTime;
		if (notificationBufferTime < 0) {
			notificationBufferTime = notificationTime;
			gameObject.GetComponent<NotifyController>().turnOnNotif(12);
		}
	}

    void Awake()
    {
        // The first instance is kept across scene loads. For any later one, only this component is
        // destroyed, and its GameObject stays.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }
    }


    public void SetLevel(int v)
    {
        // Only values 1 to 13 are stored. Any other value is ignored, and the previous level is
        // kept.
        if (v > 0 && v < 14)
        {
            currentLevelValue = v;
        }
    }

    public int GetLevel()
    {
        return currentLevelValue;
    }
}
