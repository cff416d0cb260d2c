/*
 * Runs level 6's falling-shape sequence. Start scales the difficulty and loads colours, sprites
 * and a background object. Update creates the next circle, square or triangle once the previous
 * shape is gone and generate is set, after GameProcess.decision judges the previous shape. Until
 * changeRules passes 12, circles and squares use the plain prefabs with a colour that differs from
 * the camera background. After that, each shape comes from a gradient prefab loaded from
 * Resources, flagged colorDependenyLevel6 with an objectFon code, and GameProcess's backgroundG is
 * shown. A full score or a loss ends in a three-second transition to the Select scene.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class ObjectGeneratorLevel6 : ObjectGenerator {
	/// <summary>
	/// Counts spawns; above 12, every shape switches to its gradient prefab.
	/// </summary>
	public int changeRules;

	/// <summary>
	/// Seven fixed colours rebuilt in Start; index rolls and the wrap after 6 assume exactly this
	/// length.
	/// </summary>
	public Color32[] colors;

	/// <summary>
	/// Looked up in Start by its path under the main camera.
	/// </summary>
	public GameObject backgroundG;

	// Use this for initialization
	void Start () {

		// Written every time the level starts, whatever the difficulty.
		PlayerPrefs.SetInt ("MaxFigures", 10);

		color2 = new Color32 (255, 255, 255, 255);
		color1 = new Color32 (0, 0, 0, 255);

		colors = new Color32[7];
		colors[0] = new Color32(255,0,0,255);
		colors[1] = new Color32(255,69,0,255);
		colors[2] = new Color32(255,255,0,255);
		colors[3] = new Color32(0,128,0,255);
		colors[4] = new Color32(0,255,255,255);
		colors[5] = new Color32(0,0,255,255);
		colors[6] = new Color32(148,0,211,255);


		squareWhite = Resources.Load<Sprite> ("Sprites/figures 1/1_2_2");
		squareBlack = Resources.Load<Sprite> ("Sprites/figures 1/1_2_3");
		circleBlack = Resources.Load<Sprite> ("Sprites/figures 1/2_2_3");
		circleWhite = Resources.Load<Sprite> ("Sprites/figures 1/2_2_2");

		backgroundG = GameObject.Find ("Main Camera/BackgroundUnder6Level");

		// No scaling when playingLevel is 13. Example: on diff 2, figuresMax 20 becomes 30 and
		// each speed is multiplied by 1.25.
		if (PlayerPrefs.GetInt ("playingLevel", 1) != 13) {
			if (PlayerPrefs.GetInt ("diff", 1) == 2) {
				figuresMax = figuresMax + 10;
				maxSpeed = maxSpeed * 1.25f;
				minSpeed = minSpeed * 1.25f;
				incSpeed = incSpeed * 1.25f;
			}
			if (PlayerPrefs.GetInt ("diff", 1) == 3) {
				figuresMax = figuresMax + 20;
				maxSpeed = maxSpeed * 1.75f;
				minSpeed = minSpeed * 1.75f;
				incSpeed = incSpeed * 1.75f;
			}
		}
		// Taken after the difficulty scaling, so the first shape already falls at its speed.
		speed = minSpeed;

	
	}
	
	// Update is called once per frame
	void Update () {
		
		// While a shape exists, speed reaches its Animator each frame, or a fixed 4 while
		// accelerate is set.
		if (object1 != null && !accelerate) {
			object1.GetComponent<Animator> ().SetFloat ("Speed", speed);
		}
		if (object1 != null && accelerate) {
			object1.GetComponent<Animator> ().SetFloat ("Speed",4);
		}


		// One spawn per request: the shape must be gone and generate set, and generate is cleared
		// below.
		if (object1 == null && generate) {
			accelerate = false;

			// A triangle allowance opens when allowCount reaches 7, that is, once every seven
			// spawns.
			if (allowCount == 7) {
				allowCount = 0;
				allowTriangleApeear = true;
			}

			allowCount++;
				
			// The previous shape is judged before the next appears; this is skipped while launched
			// is still false.
			if (launched) {
				process.GetComponent<GameProcess> ().decision ();
			}

			launched = true;

			// A circle roll after a circle becomes square, a square roll after a square becomes
			// triangle, and a triangle needs the open allowance, otherwise CircleOrSquare picks.
			// An allowed roll after a triangle becomes a circle and still uses the allowance.
			int rnd = UnityEngine.Random.Range (0, 3);
			if (rnd == 0 && currentObject.Equals ("circle"))
				rnd = 1;

			if (rnd == 1 && currentObject.Equals ("square"))
				rnd = 2;

			if (rnd == 2) {
				if (allowTriangleApeear) {
					if (currentObject.Equals ("triangle")) {
						rnd = 0;
					}
					allowTriangleApeear = false;
				} else {
					rnd = CircleOrSquare ();
				}
			}



			if (rnd == 0) {

				// After the rule change the circle is the gradient prefab, objectFon is 1, and
				// GameProcess's backgroundG is shown.
				if (changeRules <= 12) {
					object1 = Instantiate (prefab1);
				} else {
					object1 = Instantiate (Resources.Load ("Prefabs/circle grad") as GameObject);
					object1.GetComponent<objectBehaviour> ().colorDependenyLevel6 = true;
					process.GetComponent<GameProcess> ().backgroundG.SetActive (true);
					object1.GetComponent<objectBehaviour> ().objectFon = 1;
				}

				// Only plain early-phase shapes are coloured here; gradient shapes get no colour
				// from this code.
				if (changeRules <= 12) {
					object1.GetComponent<SpriteRenderer> ().sprite = circleWhite;
					int rndColor = UnityEngine.Random.Range (0, 7);
					// Walks the seven colours, wrapping after index 6, so the new colour differs
					// from the camera's background.
					for (int i = 0; i < colors.Length; i++) {
						if (((Color32)cam.GetComponent<Camera> ().backgroundColor).Equals (colors [rndColor])) {
							Debug.Log ("change rainbow");
							rndColor++;
							if (rndColor > 6)
								rndColor = 0;
						}
					} 
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor];
					object1.GetComponent<objectBehaviour> ().colorDependeny = true;
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor];
				}

				currentObject = "circle";
			}

			if (rnd == 1) {

				// The gradient square uses objectFon 2.
				if (changeRules <= 12) {
					object1 = Instantiate (prefab2);
				} else {
					object1 = Instantiate (Resources.Load ("Prefabs/square grad") as GameObject);
					object1.GetComponent<objectBehaviour> ().colorDependenyLevel6 = true; 
					process.GetComponent<GameProcess> ().backgroundG.SetActive (true);
					object1.GetComponent<objectBehaviour> ().objectFon = 2;
				}

				if (changeRules <= 12) {
					object1.GetComponent<SpriteRenderer> ().sprite = squareWhite;
					int rndColor = UnityEngine.Random.Range (0, 7);
					for (int i = 0; i < colors.Length; i++) {
						if (((Color32)cam.GetComponent<Camera> ().backgroundColor).Equals (colors [rndColor])) {
							rndColor++;
							if (rndColor > 6)
								rndColor = 0;
						}
					} 
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor];
					object1.GetComponent<objectBehaviour> ().colorDependeny = true;
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor];
				}
				currentObject = "square";
			}

			// Triangles switch on the same threshold with objectFon 3; before it, prefab3 is used
			// without changes.
			if (rnd == 2) {
				if (changeRules > 12) {
					object1 = Instantiate (Resources.Load ("Prefabs/triangle grad") as GameObject);
					object1.GetComponent<objectBehaviour> ().colorDependenyLevel6 = true; 
					process.GetComponent<GameProcess> ().backgroundG.SetActive (true);
					object1.GetComponent<objectBehaviour> ().objectFon = 3;
				} else {
					object1 = Instantiate (prefab3);
				}

				currentObject = "triangle";
			}
				
			// Resetting at 1 steps speed up on every spawn from 0. Example: speed 2.0 with
			// incSpeed 0.5 and maxSpeed 2.3 clamps to 2.3, so timeGen is 2/2.3 ≈ 0.87.
			iterateCounter++;
			if (iterateCounter == 1) {
				iterateCounter = 0;
				speed = speed + incSpeed;
				if (speed > maxSpeed) {
					speed = maxSpeed;
				}
				timeGen = 2.0f / speed;
			}

			// Applies the new speed to the fresh shape at once.
			if (object1 != null)
				object1.GetComponent<Animator> ().SetFloat ("Speed", speed);

			time = timeGen;
			generate = false;

			// A loss returns to Select unless buffer13 is 13, in which case the endless record is
			// saved, win is set, and the leaderboard transition runs.
			if (lose) {
				if (process.GetComponent<GameProcess> ().buffer13 != 13) {
					object1.GetComponent<Animator> ().Play ("lose");
					StartCoroutine (OnWinTransition ());
				} else {
					Debug.Log ("level13close");
					win = true;
					dataKeeper.GetComponent<DataKeeper> ().SaveEndlessRecord (process.GetComponent<GameProcess> ().score);
					object1.GetComponent<Animator> ().Play ("lose");

					StartCoroutine (OnWin13Transition ());
				}
			}

			// For buffer13 12, a full count unlocks level 1 and saves level-12 stars instead of
			// level 6.
			if (process.GetComponent<GameProcess> ().buffer13 != 12 && process.GetComponent<GameProcess> ().buffer13 != 13) {
				// Wins on the exact score, and only once through the win flag; figuresMax values
				// equal to the level-12 or level-13 limits get no level-6 reward.
				if (process.GetComponent<GameProcess> ().score == figuresMax && !win) {

					if (figuresMax != process.GetComponent<GameProcess> ().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess> ().MaxFiguresLevel13) {
						Debug.Log ("level6win");
						dataKeeper.GetComponent<DataKeeper> ().SaveOpenLevel (7);

						if (PlayerPrefs.GetInt ("levelStars6", 0) == 0) {
							PlayerPrefs.SetInt ("wasOpened", 1);
						}
						// On every level-6 win, wasOpened is written as 1, whatever stars are
						// stored.
						PlayerPrefs.SetInt ("wasOpened", 1);
						// Stars never drop: diff 1 writes 1 over fewer than 2, diff 2 writes 2
						// over fewer than 3, and diff 3 always writes 3.
						if (PlayerPrefs.GetInt ("diff", 1) == 1 && PlayerPrefs.GetInt ("levelStars6", 0) < 2) {
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (6, 1);
						}
						if (PlayerPrefs.GetInt ("diff", 1) == 2 && PlayerPrefs.GetInt ("levelStars6", 0) < 3) {
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (6, 2);
						}
						if (PlayerPrefs.GetInt ("diff", 1) == 3) {
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (6, 3);
						}
						win = true;
						object1.GetComponent<Animator> ().Play ("lose"); //play animation of winning 
						StartCoroutine (OnWinTransition ());
					}
				}
			} else if (process.GetComponent<GameProcess> ().buffer13 == 12) {
				// A level-12 win records playingLevel 12, unlocks level 1 and stores stars for
				// level 12 with the same never-lower rule.
				if (process.GetComponent<GameProcess> ().score == figuresMax && !win) {
					Debug.Log ("level12win");
					PlayerPrefs.SetInt ("playingLevel", 12); //remember level number for returning after relaunch

					dataKeeper.GetComponent<DataKeeper> ().SaveOpenLevel (1);

					if (PlayerPrefs.GetInt ("levelStars12", 0) == 0) {
						PlayerPrefs.SetInt ("wasOpened", 1);
					}
					if (PlayerPrefs.GetInt ("diff", 1) == 1 && PlayerPrefs.GetInt ("levelStars12", 0) < 2) { 
						dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (12, 1);
					}
					if (PlayerPrefs.GetInt ("diff", 1) == 2 && PlayerPrefs.GetInt ("levelStars12", 0) < 3) { 
						dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (12, 2);
					}
					if (PlayerPrefs.GetInt ("diff", 1) == 3) { 
						dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (12, 3);
					}
					win = true;
					object1.GetComponent<Animator> ().Play ("lose"); //play animation of  winning 
					StartCoroutine (OnWinTransition ());
				}
			}



			// Both counters advance on every spawn, including one that ends the level.
			figuresScore++;
			changeRules++;
		}
	}

	/// <summary>
	/// Waits three seconds for the end animation; loaded keeps Select from loading twice if more
	/// than one transition started.
	/// </summary>
	IEnumerator OnWinTransition() {
		Debug.Log ("called transition");
		yield return new WaitForSeconds (3f);
		if (!loaded) {
			Debug.Log ("called result");
			SceneManager.LoadScene ("Select");
			loaded = true;
		}
	}


	/// <summary>
	/// Shows the Play Games leaderboard, then returns to Select.
	/// </summary>
	IEnumerator OnWin13Transition() {
		yield return new WaitForSeconds (3f);
		if (!loaded) {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_PLACEHOLDER");
			SceneManager.LoadScene ("Select");
			loaded = true;
		}
	}


}
