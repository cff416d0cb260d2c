/*
 * Sets the sibling Text from Localizator, in Start when key is non-empty and on each setKey call.
 * The setKey argument shadows the field, so key is not updated.
 */
using UnityEngine;
using UnityEngine.UI;



    public class LocalizedText : MonoBehaviour
    {
        public string key;
        void Start()
        {
            if (!key.Equals(string.Empty))
            {
                GetComponent<Text>().text = Localizator.GetTextValue(key);
            }
        }

    public void setKey(string key)
    {
        GetComponent<Text>().text = Localizator.GetTextValue(key);
    }
    }
