/*
 * Runs a two-step tutorial the first time the select screen opens, and a saved pref keeps it from
 * showing again. Each tap moves it forward: the first tap replaces the first panel with the
 * second, and the second tap hides it and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectTutorial : MonoBehaviour {
	public bool tutorialActive;
	[SerializeField]
	private GameObject switcher;
	[SerializeField]
	private GameObject tutorialElementBackground1;
	[SerializeField]
	private GameObject tutorialElementBackground2;
	[SerializeField]
	private GameObject tutorialElementText1;
	[SerializeField]
	private GameObject tutorialElementText2;
	[SerializeField]
	private GameObject tutorialElementImage;
	[SerializeField]
	private GameObject tutorialElementZodiac13;
	[SerializeField]
	private GameObject tutorialElementZodiac1;
	private int tapCounter;

	// Use this for initialization
	void Start () {
		// Pref value 0, which is also the value when the pref was never set, means the tutorial
		// has not been finished.
		if (PlayerPrefs.GetInt("SelectTutorial", 0) == 0) {
			tutorialActive = true;
		} else {
			tutorialActive = false;
		}
		if (tutorialActive) {
			switcher.SetActive(true);
			tutorialElementBackground1.GetComponent<Image>().enabled = true;
			tutorialElementImage.GetComponent<Image>().enabled = true;
			tutorialElementText1.GetComponent<Text>().enabled = true;
			tutorialElementZodiac13.GetComponent<Animator>().Play("tutZodiacAnim");
			tutorialElementText1.GetComponent<Animator>().Play("tutText");
		}
	}

	/// <summary>
	/// tapCounter picks the step. Tap 0 switches panels and saves the pref. Tap 1 closes the
	/// tutorial, sets tutorialActive to false so Play works again, and loads Game. Later taps do
	/// nothing.
	/// </summary>
	public void tutorialTap () {
		if (tapCounter == 0) {
			tutorialElementZodiac13.GetComponent<Animator>().Play("New State");
			tutorialElementBackground1.GetComponent<Image>().enabled = false;
			tutorialElementImage.GetComponent<Image>().enabled = false;
			tutorialElementText1.GetComponent<Text>().enabled = false;
			tutorialElementZodiac1.GetComponent<Image>().enabled = true;
			tutorialElementBackground2.GetComponent<Image>().enabled = true;
			tutorialElementText2.GetComponent<Text>().enabled = true;
			// The pref is saved on the first tap, so leaving the scene after that does not show
			// the tutorial again.
			PlayerPrefs.SetInt("SelectTutorial", 1);
			tutorialElementZodiac1.GetComponent<Animator>().Play("tutZodiacAnim");
			tutorialElementText2.GetComponent<Animator>().Play("tutText2");
		}
		if (tapCounter == 1) {
			tutorialElementZodiac13.GetComponent<Animator>().StopPlayback();
			tutorialElementZodiac1.GetComponent<Image>().enabled = false;
			tutorialElementBackground2.GetComponent<Image>().enabled = false;
			tutorialElementText2.GetComponent<Text>().enabled = false;
			tutorialActive = false;
			switcher.SetActive(false);
			SceneManager.LoadScene("Game");
		}
		tapCounter += 1;
	}
}
