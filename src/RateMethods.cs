/*
 * Shows or hides a rate-the-app prompt. Choosing No stores "rateDisable" so later Starts hide the
 * prompt, while Yes and Later only hide it for now.
 */
using UnityEngine;

public class RateMethods : MonoBehaviour {

    private void Start()
    {
        if (PlayerPrefs.GetInt("rateDisable", 0) != 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void Yes()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        gameObject.SetActive(false);
    }

    public void Late()
    {
        gameObject.SetActive(false);
    }

    public void No()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("rateDisable", 1);
    }

    /// <summary>
    /// Shows the prompt even when rateDisable is set.
    /// </summary>
    public void Call()
    {
        gameObject.SetActive(true);
    }
}
