/*
 * Popup about the thirteenth level. It hides itself at start once that level is unlocked, and its
 * buttons close or open it.
 */
using UnityEngine;

public class Zodiac13Window : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt("13unlocked", 0) == 1) {
			gameObject.SetActive(false);
		}
	}
	public void Ok () {
		gameObject.SetActive(false);
	}
	public void Call () {
		gameObject.SetActive(true);
	}
}
