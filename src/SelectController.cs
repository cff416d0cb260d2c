/*
 * Runs the level-select screen: it loads saved level, star and record data, shows each of the 12
 * zodiac levels, and slides a camera between them at 3.5 units per level. Left and Right set a
 * target x and a transition flag, and Update moves the camera each frame until the target is
 * reached. At that point the star row, the texts and the difficulty buttons are refreshed for the
 * new level. Play, Back, Escape and EndlessLevel leave the scene. While any popup panel is open,
 * swiping is switched off, and it comes back 0.7 s after the last panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectController : MonoBehaviour {

	[SerializeField]
	private GameObject cam;
	[SerializeField]
	private GameObject UI;
	[SerializeField]
	private GameObject Difficult;
	[SerializeField]
	private GameObject Rater;
	[SerializeField]
	private GameObject Lock;
	[SerializeField]
	private GameObject LeftBtn;
	[SerializeField]
	private GameObject RightBtn;
	[SerializeField]
	private GameObject loading;
	/// <summary>
	/// Not assigned in Start. Update looks it up by name each frame until it is found, so calls to
	/// Left, Right, Play or Back before that would have nothing to use.
	/// </summary>
	private GameObject googleAds;
	private GameObject textNumber;
	private GameObject textName;
	public GameObject[] imageZodiacs;
	public GameObject[] stars;
	public GameObject zod13;
	public GameObject imageZodiac1Psevdo;
	public GameObject imageZodiac12Psevdo;
	private GameObject prog;
	private GameObject progressBar;
	private GameObject progressBarBack;
	private GameObject dataKeeper;
	[SerializeField]
	private GameObject Congrat;
	[SerializeField]
	private GameObject Normal;
	[SerializeField]
	private GameObject Hard;
	/// <summary>
	/// These three arrays come from DataKeeper in Start and are indexed by level minus one, so
	/// level 1 is at index 0.
	/// </summary>
	public int[] loadLevels = new int[12];
	public int[] loadStars = new int[12];
	public int[] loadRecord = new int[12];
	public int currentLevel = 1;
	public float speed = 6f;
	public bool transitionLeft = false;
	public bool transitionRight = false;
	/// <summary>
	/// Camera x that the current transition moves toward. It is 3.5 * (currentLevel - 1), so level
	/// 5 gives 14.
	/// </summary>
	public float x;
	/// <summary>
	/// Set from outside. On the next Update it moves right once, but only if the "wasOpened" pref
	/// is 1, and then it is cleared.
	/// </summary>
	public bool shiftAfterOpen = false;
	/// <summary>
	/// Number of opened levels that have at least one star. All 12 of them unlock the thirteenth,
	/// endless level.
	/// </summary>
	private int progress;
	public bool timeUp;
	/// <summary>
	/// Countdown that blocks swiping. It is held at 0.7 while a popup is open and counts down once
	/// all popups are closed.
	/// </summary>
	public float timeForReswipe;
	private int RateCounter;
	private int sum;
	/// <summary>
	/// Fill level shown while the progress bar animates up from zero toward progress / 12.
	/// </summary>
	public float amountUpdate;
	public GoogleAnalyticsV4 analytics;

	void Start () {
		Time.timeScale = 1;
		imageZodiacs = new GameObject[12];
		stars = new GameObject[3];
		textNumber = GameObject.Find("Canvas/LevelNumber");
		textName = GameObject.Find("Canvas/LevelName");
		prog = GameObject.Find("Canvas/ProgresBar");
		progressBar = GameObject.Find("Canvas/ProgresBar/FirstRound");
		progressBarBack = GameObject.Find("Canvas/ProgresBar/BackCircle");
		if (PlayerPrefs.GetInt("13unlocked", 0) == 1) {
			progressBar.SetActive(false);
			progressBarBack.SetActive(false);
		}
		PlayerPrefs.SetInt("diff",1);
		zod13 = GameObject.Find("Canvas/Zodiac13");
		// Level 1 is saved as open before the data is loaded, so level 1 is always selectable.
		gameObject.GetComponent<DataKeeper>().SaveOpenLevel(1);
		loadLevels = gameObject.GetComponent<DataKeeper>().LoadOpenLevels();
		loadStars = gameObject.GetComponent<DataKeeper>().LoadStarsCount();
		loadRecord = gameObject.GetComponent<DataKeeper>().LoadLevelRecord();
		RateCounter = PlayerPrefs.GetInt("RateCounter", 0);
		RateCounter += 1;
		PlayerPrefs.SetInt("RateCounter", RateCounter);
		// The counter goes up on every visit to this screen. On every second visit it is reset,
		// and the rating panel opens if level 3 is unlocked.
		if (RateCounter == 2) {
			if (loadLevels[2] == 1) {
				Rater.SetActive(true);
			}
			RateCounter = 0;
			PlayerPrefs.SetInt("RateCounter", 0);
		}
		for (int i = 1; i < 13; i++) {
			imageZodiacs[i-1] = GameObject.Find("Zodiac" + i);
		}
		for (int i = 0; i < 3; i++) {
			stars[i] = GameObject.Find("Canvas/Star" + (i + 1));
		}
		// Each level symbol gets sprite variant _1 if the level is opened and _2 if it is locked.
		// Only opened levels can add to progress.
		for (int i = 1; i < 13; i++) {
			if (loadLevels[i-1] == 0) {
				imageZodiacs[i-1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_" + i + "_2");
			} else
				{
				imageZodiacs[i-1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_" + i + "_1");
				if (loadStars[i-1] != 0) {
					progress += 1;
				}
			}
		}
		// A duplicate of symbol 12 sits on the track, so it needs the same open or locked sprite
		// as the real one.
		if (loadLevels[11] == 0) {
			imageZodiac12Psevdo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_12_2");
		} else
		{
			imageZodiac12Psevdo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_12_1");
		}
		if (progress == 12) {
			PlayerPrefs.SetInt("13unlocked", 1);

		}
		currentLevel = PlayerPrefs.GetInt("playingLevel", 1);
		float camY = cam.transform.position.y;
		float camZ = cam.transform.position.z;

		// The camera jumps straight to the saved playing level without animation. For example,
		// level 3 puts it at x = 7.
		x = 3.5f * (currentLevel - 1);
		cam.transform.position = new Vector3(x, camY, camZ);
		ChangeStars();
		EndlessLevelStateChecker();
		ChangeText();
		ChangeDifficultState();
		// The congratulation panel opens once, when level 12 has exactly one star, and the pref
		// keeps it from opening again.
		if (loadStars[11] == 1 && PlayerPrefs.GetInt("ShownCongrat", 0) != 1) {
			PlayerPrefs.SetInt("ShownCongrat", 1);
			Congrat.SetActive(true);
		}
	}
	/// <summary>
	/// The selected level symbol plays the forward animation and every other symbol plays the
	/// reverse one. The duplicate of symbol 1 follows level 1 and the duplicate of symbol 12
	/// follows level 12.
	/// </summary>
	void AnimateTransition () {
		for (int i = 1; i < 13; i++) {
			if (currentLevel == i) {
				imageZodiacs[i-1].GetComponent<Animator>().Play("AnimatorForZodiacs");
				if (currentLevel == 1) {
					imageZodiac1Psevdo.GetComponent<Animator>().Play("AnimatorForZodiacs");
				}
				if (currentLevel == 12) {
					imageZodiac12Psevdo.GetComponent<Animator>().Play("AnimatorForZodiacs");
				}
			}
			else {
				imageZodiacs[i-1].GetComponent<Animator>().Play("AnimatorForZodiacsReverse");
				if (currentLevel != 1) {
					imageZodiac1Psevdo.GetComponent<Animator>().Play("AnimatorForZodiacsReverse");
				}
				if (currentLevel != 12) {
					imageZodiac12Psevdo.GetComponent<Animator>().Play("AnimatorForZodiacsReverse");
				}
			}

		}
	}

	void EndlessLevelStateChecker () {
		// The ring's fill is the share of starred levels. For example, 6 of 12 gives 0.5.
		float progressScale =(float) progress / 12;
		progressBar.GetComponent<Image>().fillAmount = progressScale;
		if (progress == 12) {
			zod13.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_13_1");
			prog.SetActive(false);
			progressBar.GetComponent<Image>().enabled = false;
			progressBarBack.GetComponent<Image>().enabled = false;
		} else {
			zod13.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/simbols/simb_13_2");
		}
	}

	void Update () {
		UI.GetComponent<CanvasScaler>().scaleFactor = 1 * (Screen.height / 1280f);
		// While any popup is open, swipe input is turned off. Once all are closed, the 0.7 s
		// countdown is started, and only once per closing because of timeUp.
		if (Difficult.activeSelf || Congrat.activeSelf || Rater.activeSelf || Lock.activeSelf) {
			gameObject.GetComponent<SwipeReecognizer>().enabled = false;
		} else
		{
			if (!timeUp) {
				timeForReswipe = 0.7f;
				timeUp = true;
			}
		}
		if (!Difficult.activeSelf && !Congrat.activeSelf && !Rater.activeSelf && !Lock.activeSelf) {
			timeForReswipe -= Time.deltaTime;
		} else
		{
			timeForReswipe = 0.7f;
		}
		// When the countdown runs out, swiping is turned back on and timeUp is cleared, so the
		// next time a popup closes the countdown starts again.
		if (timeForReswipe < 0) {
			gameObject.GetComponent<SwipeReecognizer>().enabled = true;
			timeUp = false;
		}
		// Runs until the analytics object is found; once it is, each pass adds one level's stars
		// to the running sum and sends an event with the partial total.
		if (analytics == null) {
			analytics = Object.FindObjectOfType<GoogleAnalyticsV4>();
			for (int i=0; analytics != null && i<12; i++) {
				sum = sum + loadStars [i];
				analytics.LogEvent (new EventHitBuilder ()
					.SetEventCategory ("Заработанные звезды")
					.SetEventAction ("Количество: " + sum));
			}
		}
		if (googleAds == null) {
			googleAds = GameObject.Find("googleAds");
		}
		if (transitionRight) {
			cameraTransitionRight();
		}
		if (transitionLeft) {
			cameraTransitionLeft();
		}
		if (shiftAfterOpen) {
			if (PlayerPrefs.GetInt("wasOpened", 0) == 1) {
				PlayerPrefs.SetInt("wasOpened", 0);
				Right();
			}
			shiftAfterOpen = false;
		}
		animateProgressBar();
	}

	/// <summary>
	/// Moves the camera left by speed * deltaTime each frame until it is at or past x. It then
	/// refreshes the level display.
	/// </summary>
	void cameraTransitionLeft () {
		float camX = cam.transform.position.x;
		float camY = cam.transform.position.y;
		float camZ = cam.transform.position.z;

		camX -= speed * Time.deltaTime;
		if (cam.transform.position.x > x) {
			cam.transform.position = new Vector3(camX, camY, camZ);
		} else {
			ChangeStars();
			ChangeText();
			ChangeDifficultState();
			transitionLeft = false;
			speed = 6f;
			// Leftward wrap. Going left from level 1 aims at x = -3.5, where a duplicate of symbol
			// 12 stands. Once the camera arrives, it snaps to 38.5, which is level 12's real
			// position, 3.5 * 11.
			if (currentLevel == 12) {
				x = 38.5f;
				cam.transform.position = new Vector3(x, camY, camZ);
			}
		}
	}
	void cameraTransitionRight () {
		float camX = cam.transform.position.x;
		float camY = cam.transform.position.y;
		float camZ = cam.transform.position.z;
		camX += speed * Time.deltaTime;
		if (cam.transform.position.x < x) {
			cam.transform.position = new Vector3(camX, camY, camZ);
		} else {
			ChangeStars();
			ChangeText();
			ChangeDifficultState();
			transitionRight = false;
			speed = 6f;
			// Rightward wrap. Going right from level 12 aims at x = 42, where a duplicate of
			// symbol 1 stands. Once the camera arrives, it snaps back to 0.
			if (currentLevel == 1) {
				x = 0f;
				cam.transform.position = new Vector3(x, camY, camZ);
			}
		}
	}
	/// <summary>
	/// Both Left and Right add to the ad counter, change the level by one and start a slide. The
	/// wrap is done by aiming one slot past the end before currentLevel is changed to the other
	/// end.
	/// </summary>
	public void Left () {
		googleAds.GetComponent<adsController>().countADS += 1;
		transitionLeft = true;
		currentLevel -= 1;
		x = 3.5f * (currentLevel - 1);
		// From level 1, currentLevel becomes 0, so x = -3.5. Only after that is currentLevel set
		// to 12.
		if (currentLevel < 1) {
			transitionLeft = true;
			x = 3.5f * (currentLevel - 1);
			currentLevel = 12;
		}
		AnimateTransition();
	}
	public void Right () {
		googleAds.GetComponent<adsController>().countADS += 1;
		transitionRight = true;
		currentLevel += 1;
		x = 3.5f * (currentLevel - 1);
		// From level 12, currentLevel becomes 13, so x = 42. Only after that is currentLevel set
		// to 1.
		if (currentLevel > 12) {
			transitionRight = true;
			x = 3.5f * (currentLevel - 1);
			currentLevel = 1;
		}
		AnimateTransition();
	}
	public void Play () {
		// Taps are ignored while the tutorial is showing, and a level is never started while the
		// camera is still sliding.
		if (!gameObject.GetComponent<SelectTutorial>().tutorialActive) {
			gameObject.GetComponent<SwipeReecognizer>().play = true;
			if (!transitionLeft && !transitionRight && gameObject.GetComponent<SwipeReecognizer>().play) {
				googleAds.GetComponent<adsController>().countADS += 1;
				gameObject.GetComponent<SwipeReecognizer>().play = false;

				// Before the thirteenth level is unlocked, only opened levels start, and they load
				// the Game scene straight away.
				if (PlayerPrefs.GetInt("13unlocked", 0) != 1) {
					if (loadLevels[currentLevel - 1] != 0) {
						analytics.LogEvent(new EventHitBuilder()
							.SetEventCategory("Кампания")
							.SetEventAction("Вошли в игру"));
						analytics.LogEvent(new EventHitBuilder()
							.SetEventCategory("Сыгранный уровень")
							.SetEventAction("Уровень " + currentLevel));
						googleAds.GetComponent<adsController>().ShowGoogleAds();
						PlayerPrefs.SetInt("playingLevel", currentLevel);
						StartCoroutine(LoadNewScene("Game"));
					}
				} else {
					PlayerPrefs.SetInt("playingLevel", currentLevel);
					// After the unlock, the difficulty panel opens, unless the previous level has
					// exactly one star. In that case the panel is closed at once and the level
					// loads directly.
					Difficult.SetActive(true);
					if ((currentLevel > 1) && (loadStars[currentLevel - 2] == 1)) {
						Difficult.SetActive(false);
						analytics.LogEvent(new EventHitBuilder()
							.SetEventCategory("Кампания")
							.SetEventAction("Вошли в игру"));
						analytics.LogEvent(new EventHitBuilder()
							.SetEventCategory("Сыгранный уровень")
							.SetEventAction("Уровень " + currentLevel));
						googleAds.GetComponent<adsController>().ShowGoogleAds();
						PlayerPrefs.SetInt("playingLevel", currentLevel);
						StartCoroutine(LoadNewScene("Game"));
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the loading overlay and waits two seconds. It then loads the scene asynchronously and
	/// yields one frame at a time until loading is done.
	/// </summary>
	IEnumerator LoadNewScene (string s) {
		loading.SetActive(true);
		yield return new WaitForSeconds(2);
		AsyncOperation async = SceneManager.LoadSceneAsync(s);
		async.allowSceneActivation = true;
		while (!async.isDone) 
		{
			yield return null;
		}
	}


	/// <summary>
	/// The checks run in order, so the later ones win. The current level's own stars (1, or 2 to 3)
	/// set the buttons first, and the previous level's stars (1, or 2) can then change them.
	/// </summary>
	void ChangeDifficultState () {
		if (loadStars[currentLevel - 1] == 1) {
			Normal.SetActive(true);
			Hard.SetActive(false);
		}
		if ((loadStars[currentLevel - 1] == 2) || (loadStars[currentLevel - 1] == 3)) {
			Normal.SetActive(true);
			Hard.SetActive(true);
		}
		if ((currentLevel > 1) && (currentLevel < 13)) {
			if (loadStars[currentLevel - 2] == 1) {
				Normal.SetActive(false);
				Hard.SetActive(false);
			}
			if (loadStars[currentLevel - 2] == 2) {
				Normal.SetActive(true);
				Hard.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Resets the saved level to 1 and asks for an ad. It goes back to the start screen only when
	/// the ads counter is odd afterwards.
	/// </summary>
	public void Back () {
		googleAds.GetComponent<adsController>().countADS += 1;
		PlayerPrefs.SetInt("playingLevel", 1);
		googleAds.GetComponent<adsController>().ShowAds("Select");
		if (googleAds.GetComponent<adsController>().ads % 2 != 0) {
			SceneManager.LoadScene("Startscreen 2");
		}
	}
	void LateUpdate () {
		// Escape does the same as Back, but only while the active scene is named "Select".
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Scene currentScene = SceneManager.GetActiveScene();
			googleAds.GetComponent<adsController>().countADS += 1;
			if (currentScene.name.Equals("Select")) {
				PlayerPrefs.SetInt("playingLevel", 1);
				googleAds.GetComponent<adsController>().ShowAds("Select");
				if (googleAds.GetComponent<adsController>().ads % 2 != 0) {
					SceneManager.LoadScene("Startscreen 2");
				}
			}
		}
	}
	/// <summary>
	/// Level 13 is stored as the playing level, so the Game scene gets the endless level.
	/// </summary>
	public void EndlessLevel() {
		PlayerPrefs.SetInt("playingLevel", 13);
		analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Бесконечный уровень")
			.SetEventAction("Вошли в игру"));
		StartCoroutine(LoadNewScene("Game"));
	}

	void ChangeText () {
		textName.GetComponent<Text>().text = Localizator.GetTextValue("zodiac" + currentLevel);
		textNumber.GetComponent<Text>().text = Localizator.GetTextValue("level") + currentLevel;
	}
	/// <summary>
	/// All three stars are first put back in their three-star layout and hidden. Then the first n
	/// stars are shown for the level's count n: one star sits centered at 0, two sit at -65 and 65,
	/// and three sit at -125, 0 and 125.
	/// </summary>
	void ChangeStars () {
		int sum = 0;
		stars[0].transform.localPosition = new Vector3(-125f, stars[0].transform.localPosition.y, stars[0].transform.localPosition.z);
		stars[1].transform.localPosition = new Vector3(0f, stars[1].transform.localPosition.y, stars[1].transform.localPosition.z);
		stars[2].transform.localPosition = new Vector3(125f, stars[2].transform.localPosition.y, stars[2].transform.localPosition.z);
		for (int i = 0; i < 12;i++) {
			sum += loadStars[i];
		}
		for (int i = 0; i < 3;i++) {
			stars[i].GetComponent<Image>().enabled = false;
		}
		for (int i = 0; i < loadStars[currentLevel-1];i++) {
			if (loadStars[currentLevel-1] == 1) stars[0].transform.localPosition = new Vector3(0f, stars[0].transform.localPosition.y, stars[0].transform.localPosition.z);
			if (loadStars[currentLevel-1] == 2) {
				stars[0].transform.localPosition = new Vector3(-65f, stars[0].transform.localPosition.y, stars[0].transform.localPosition.z);
				stars[1].transform.localPosition = new Vector3(65f, stars[1].transform.localPosition.y, stars[1].transform.localPosition.z);
			}
			if (loadStars[currentLevel-1] == 3) {
				stars[0].transform.localPosition = new Vector3(-125f, stars[0].transform.localPosition.y, stars[0].transform.localPosition.z);
				stars[1].transform.localPosition = new Vector3(0f, stars[1].transform.localPosition.y, stars[1].transform.localPosition.z);
				stars[2].transform.localPosition = new Vector3(125f, stars[2].transform.localPosition.y, stars[2].transform.localPosition.z);
			}
			stars[i].GetComponent<Image>().enabled = true;
			stars[i].GetComponent<Image>().sprite = Resources.Load<Sprite> ("Sprites/startscreen/star_2");
		}
		}
		
	/// <summary>
	/// amountUpdate grows by progress/12 each second, so the bar reaches its target in about one
	/// second. With 6 starred levels it goes from 0 to 0.5 in one second, and the fill stops
	/// changing once it is passed.
	/// </summary>
	void animateProgressBar () {
		float progressScale =(float) progress / 12;
		if (progressScale != 0) {
			amountUpdate = amountUpdate + (((float)progress / 12) * Time.deltaTime);
			if (amountUpdate <= progressScale) progressBar.GetComponent<Image>().fillAmount = amountUpdate;
		}
	}
}
