/*
 * Saves a difficulty level of 1, 2 or 3 under the PlayerPrefs key "diff", then shows a loading
 * object, waits two seconds and loads the "Game" scene asynchronously. Close and Call hide or show
 * this component's own GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficulMethods : MonoBehaviour
{
    public GameObject loading;

    public void Easy()
    {
        PlayerPrefs.SetInt("diff", 1);
        StartCoroutine(LoadNewScene("Game"));
    }

    public void Normal()
    {
        PlayerPrefs.SetInt("diff", 2);
        StartCoroutine(LoadNewScene("Game"));
    }

    public void Hard()
    {
        PlayerPrefs.SetInt("diff", 3);
        StartCoroutine(LoadNewScene("Game"));
    }

    public void Close()
    {
        // Deactivating this object also stops any coroutine started here, including a pending
        // scene load.
        this.gameObject.SetActive(false);
    }

    public void Call()
    {
        this.gameObject.SetActive(true);
    }

    IEnumerator LoadNewScene(string s)
    {
        loading.SetActive(true);
        // The load begins only after this two-second delay.
        yield return new WaitForSeconds(2f);
        AsyncOperation async = SceneManager.LoadSceneAsync(s);
        async.allowSceneActivation = true;
        // Yields once per frame until the scene has finished loading.
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
