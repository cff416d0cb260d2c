/*
 * Sets the sibling Image's sprite from Localizator for its key, once in Start and again on each
 * setKey call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : MonoBehaviour {

    public string key;

    void Start()
    {
        if (!key.Equals(string.Empty))
        {
            GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
        }
    }

    public void setKey(string key) {
        GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
    }
}
