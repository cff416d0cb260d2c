/*
 * Drives level 5's falling-shape sequence. Start sets the difficulty, colours and sprites. Update
 * spawns one circle, square or triangle whenever the previous shape is gone and generate is set.
 * Before each spawn, GameProcess.decision judges the previous shape; the new shape is then picked
 * to avoid immediate repeats and to ration triangles, coloured, sped up, and the spawn timer is
 * reset. Once changeRules passes 12, circles and squares take a colour that differs from the
 * camera background and are flagged colorDependeny. A loss or a full score ends in a three-second
 * coroutine that loads the Select scene, guarded by the shared loaded flag.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class ObjectGeneratorLevel5 : ObjectGenerator {
	/// <summary>
	/// Counts spawns in Update; once it is above 12, circles and squares switch to colours that
	/// avoid the camera background.
	/// </summary>
	public int changeRules;

	/// <summary>
	/// Seven fixed colours rebuilt in Start; Update rolls indexes with Range(0, 7) and wraps after
	/// 6, so it depends on exactly this length.
	/// </summary>
	public Color32[] colors;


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

		// Difficulty scaling is skipped when playingLevel is 13. Example: on diff 3 a figuresMax
		// of 20 becomes 40 and a maxSpeed of 2 becomes 3.5.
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

		// While a shape is on screen, the current speed is pushed to its Animator each frame;
		// accelerate overrides it with a fixed 4 until the next spawn clears the flag.
		if (object1 != null && !accelerate) {
			object1.GetComponent<Animator> ().SetFloat ("Speed", speed);
		}
		if (object1 != null && accelerate) {
			object1.GetComponent<Animator> ().SetFloat ("Speed",4);
		}


		// Spawns only after the previous shape is destroyed and generate is set; generate is
		// cleared below, so each request yields one spawn.
		if (object1 == null && generate) {
			accelerate = false;

			// When allowCount reaches 7 it resets and grants a triangle allowance, then counts up
			// again from 1, so a new allowance opens every seventh spawn.
			if (allowCount == 7) {
				allowCount = 0;
				allowTriangleApeear = true;
			}

			allowCount++;


			// The previous shape is judged before the next one appears; this is skipped while
			// launched is still false, and launched is set right after.
			if (launched) {
				process.GetComponent<GameProcess> ().decision ();
			}

			launched = true;

			// Repeat avoidance: a circle roll after a circle moves on to square, and a square roll
			// after a square moves on to triangle. Example: previous square and roll 1 give 2,
			// which becomes a triangle only if the allowance is open; otherwise CircleOrSquare
			// decides. An allowed triangle after a triangle becomes a circle but still uses up the
			// allowance.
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

				object1 = Instantiate (prefab1);

				// Before the rule change the colour is any of the seven, and GameProcess's
				// backgroundG is hidden.
				if (changeRules <= 12) {
					object1.GetComponent<SpriteRenderer> ().sprite = circleWhite;
					int rndColor = UnityEngine.Random.Range (0, 7);
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor];
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor];
					process.GetComponent<GameProcess> ().backgroundG.SetActive (false);
				} else {
					object1.GetComponent<SpriteRenderer> ().sprite = circleWhite; 
					int rndColor2 = UnityEngine.Random.Range (0, 7); 
					// Steps forward through the seven colours, wrapping after 6, until the colour
					// differs from the camera's background.
					for (int i = 0; i < colors.Length; i++) {
						if (((Color32)cam.GetComponent<Camera> ().backgroundColor).Equals (colors [rndColor2])) {
							rndColor2++;
							if (rndColor2 > 6)
								rndColor2 = 0;
						}
					} 
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor2];
					object1.GetComponent<objectBehaviour> ().colorDependeny = true;
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor2];
				}


				currentObject = "circle";
			}

			if (rnd == 1) {

				object1 = Instantiate (prefab2);


				if (changeRules <= 12) {
					object1.GetComponent<SpriteRenderer> ().sprite = squareWhite;
					int rndColor = UnityEngine.Random.Range (0, 7);
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor];
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor];
					process.GetComponent<GameProcess> ().backgroundG.SetActive (false);
				} else {
					object1.GetComponent<SpriteRenderer> ().sprite = squareWhite; 
					int rndColor2 = UnityEngine.Random.Range (0, 7); 
					for (int i = 0; i < colors.Length; i++) {
						if (((Color32)cam.GetComponent<Camera> ().backgroundColor).Equals (colors [rndColor2])) {
							Debug.Log ("rainbow changed");
							rndColor2++;
							if (rndColor2 > 6)
								rndColor2 = 0;
						}
					} 
					object1.GetComponent<SpriteRenderer> ().color = colors [rndColor2];
					object1.GetComponent<objectBehaviour> ().colorDependeny = true;
					object1.GetComponent<objectBehaviour> ().futureColor = colors [rndColor2];
				}


				currentObject = "square";
			}

			// Triangles keep the prefab's own look; only backgroundG is hidden.
			if (rnd == 2) {
				process.GetComponent<GameProcess> ().backgroundG.SetActive (false);
				object1 = Instantiate (prefab3);
				currentObject = "triangle";
			}

			// Because the counter resets at 1, speed steps up on every spawn when it starts from
			// 0. Example: speed 1.0 with incSpeed 0.25 becomes 1.25, which gives a timeGen of
			// 2/1.25 = 1.6; speed never passes maxSpeed.
			iterateCounter++;
			if (iterateCounter == 1) {
				iterateCounter = 0;
				speed = speed + incSpeed;
				if (speed > maxSpeed) {
					speed = maxSpeed;
				}
				timeGen = 2.0f / speed;
			}

			// Gives the new shape its speed at once instead of waiting for the next frame.
			if (object1 != null)
				object1.GetComponent<Animator> ().SetFloat ("Speed", speed);
					
			time = timeGen;
			generate = false;

			// Outside buffer13 13, a loss returns to Select. With 13, the score is saved as the
			// endless record, win is set, and the leaderboard transition runs instead.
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

			// buffer13 value 12 takes the level-12 branch, which unlocks level 1 and stores stars
			// under level 12.
			if (process.GetComponent<GameProcess> ().buffer13 != 12 && process.GetComponent<GameProcess> ().buffer13 != 13) {
				// Wins only on the exact score, and only once because win is set here; figuresMax
				// values equal to the level-12 or level-13 limits get no level-5 reward.
				if (process.GetComponent<GameProcess> ().score == figuresMax && !win) {
					
					if (figuresMax != process.GetComponent<GameProcess> ().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess> ().MaxFiguresLevel13) {
						Debug.Log ("level5win");
						dataKeeper.GetComponent<DataKeeper> ().SaveOpenLevel (6);

						// wasOpened is set only when no stars were stored for level 5.
						if (PlayerPrefs.GetInt ("levelStars5", 0) == 0) {
							PlayerPrefs.SetInt ("wasOpened", 1);
						}

						// Stars never drop: diff 1 writes 1 only over 0 or 1 stored stars, diff 2
						// writes 2 over fewer than 3, and diff 3 always writes 3.
						if (PlayerPrefs.GetInt ("diff", 1) == 1 && PlayerPrefs.GetInt ("levelStars5", 0) < 2) { 
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (5, 1);
						}
						if (PlayerPrefs.GetInt ("diff", 1) == 2 && PlayerPrefs.GetInt ("levelStars5", 0) < 3) { 
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (5, 2);
						}
						if (PlayerPrefs.GetInt ("diff", 1) == 3) { 
							dataKeeper.GetComponent<DataKeeper> ().SaveStarsCount (5, 3);
						}
						win = true;
						object1.GetComponent<Animator> ().Play ("lose"); //play animation of winning 
						StartCoroutine (OnWinTransition ());
					}
				}
			} else if (process.GetComponent<GameProcess> ().buffer13 == 12) {
				// A level-12 win records playingLevel 12, unlocks level 1 and saves stars for
				// level 12 under the same never-lower rule.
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
	/// The three-second wait lets the end animation play; loaded stops the scene from loading twice
	/// if more than one transition was started.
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

	IEnumerator OnWin13Transition() {
		yield return new WaitForSeconds (3f);
		if (!loaded) {
			// Shows the Play Games leaderboard before returning to Select.
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_PLACEHOLDER");
			SceneManager.LoadScene ("Select");
			loaded = true;
		}
	}


}
