/*
 * Spawns falling shapes one at a time for level 7, and for levels 12 and 13 when GameProcess
 * reports them through buffer13. It ends the run on a win or a loss. Start scales the shape count
 * and the speed range by the stored difficulty. Update waits until the previous shape is gone and
 * generate is set, then picks a circle, square or triangle under anti-repeat and triangle-quota
 * rules and raises the speed by one step. Once changeRules passes 12, new shapes switch from the
 * level 6 color rule to the level 7 rule. Wins record stars and unlocked levels through
 * DataKeeper, and the coroutines return to Select after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;

public class ObjectGeneratorLevel7 : ObjectGenerator
{
    /// <summary>
    /// Rises by one at the end of each spawn. Starting from 0, the 14th shape is the first to see a
    /// value above 12 and take the level 7 rule.
    /// </summary>
    public int changeRules;
    public Color32[] colors;
	public GameObject backgroundG;

    void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
		color2 = new Color32 (255, 255, 255, 255);
		color1 = new Color32 (0, 0, 0, 255);
        colors = new Color32[7];
        colors[0] = new Color32(255, 0, 0, 255);
        colors[1] = new Color32(255, 69, 0, 255);
        colors[2] = new Color32(255, 255, 0, 255);
        colors[3] = new Color32(0, 128, 0, 255);
        colors[4] = new Color32(0, 255, 255, 255);
        colors[5] = new Color32(0, 0, 255, 255);
        colors[6] = new Color32(148, 0, 211, 255);
        squareWhite = Resources.Load<Sprite>("Sprites/figures 1/1_2_2");
        squareBlack = Resources.Load<Sprite>("Sprites/figures 1/1_2_3");
        circleBlack = Resources.Load<Sprite>("Sprites/figures 1/2_2_3");
        circleWhite = Resources.Load<Sprite>("Sprites/figures 1/2_2_2");
		backgroundG = GameObject.Find ("Main Camera/BackgroundUnder6Level");

        // A playingLevel of 13 skips scaling, so that run keeps the base count and speeds whatever
        // diff holds.
        if (PlayerPrefs.GetInt("playingLevel", 1) != 13)
        {
            if (PlayerPrefs.GetInt("diff", 1) == 2)
            {
                figuresMax = figuresMax + 10;
                maxSpeed = maxSpeed * 1.25f;
                minSpeed = minSpeed * 1.25f;
                incSpeed = incSpeed * 1.25f;

            }

            // Difficulty 3 adds twenty shapes and scales the speeds by 1.75, so a maxSpeed of 4
            // becomes 7. Difficulty 1 leaves the base values.
            if (PlayerPrefs.GetInt("diff", 1) == 3)
            {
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
        // While accelerate is set, the shape animates at a fixed 4 instead of speed. The flag is
        // cleared at the next spawn.
        if(object1!= null && !accelerate)
            object1.GetComponent<Animator>().SetFloat("Speed", speed);

        if (object1 != null && accelerate)
            object1.GetComponent<Animator>().SetFloat("Speed", 4.0f);

		// Setting generate clears it below, so each time it is set exactly one shape is made, and
		// only after object1 has been destroyed.
		if (object1 == null && generate)  
		{
            accelerate = false;
            // allowCount runs 1 to 7. On reaching 7 it resets and re-enables one triangle, so the
            // quota refills once every seven spawns and stays until a triangle is drawn.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;

            // launched is false only before the first shape, so decision runs for every later
            // shape, just before its successor is made.
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;

            // Range(0, 3) gives 0, 1 or 2 for circle, square or triangle. Repeats are pushed
            // forward: a 0 right after a circle becomes 1, and a 1 right after a square becomes 2.
            int rnd = UnityEngine.Random.Range(0, 3);
            if (rnd == 0 && currentObject.Equals("circle"))
                rnd = 1;
            if (rnd == 1 && currentObject.Equals("square"))
                rnd = 2;

            // A triangle uses up the quota, and one right after a triangle turns into a circle.
            // Without the quota, rnd comes from CircleOrSquare.
            if (rnd == 2)
            {
                if (allowTriangleApeear)
                {
                    if (currentObject.Equals("triangle"))
                         rnd = 0;
                    allowTriangleApeear = false;
                }
                else
                    rnd = CircleOrSquare();
            }


            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = true;
                // The gradient component enabled here must exist on the prefab. Each shape kind
                // uses its own gradient component.
                if (changeRules > 12)
                {
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = false;
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                    object1.GetComponent<testGrad>().enabled = true;
                }
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                // objectFon holds rnd plus one: 1 circle, 2 square, 3 triangle.
                object1.GetComponent<objectBehaviour>().objectFon = 1;
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                object1 = Instantiate(prefab2);
                object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = true;
                if (changeRules > 12)
                {
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = false;
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                    object1.GetComponent<testGrad31>().enabled = true;
                }
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                object1.GetComponent<objectBehaviour>().objectFon = 2;
                currentObject = "square";
            }
            if (rnd == 2)
            {
                object1 = Instantiate(prefab3);
                object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = true;
                if (changeRules > 12)
                {
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel6 = false;
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                    object1.GetComponent<testGrad21>().enabled = true;
                }
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                object1.GetComponent<objectBehaviour>().objectFon = 3;
                currentObject = "triangle";
        }


        // The counter resets on reaching 1, so once it starts at 0 the speed rises on each spawn.
        // Example: speed 2, incSpeed 0.5 and maxSpeed 2.25 clamp to 2.25, giving timeGen 2 / 2.25
        // ≈ 0.89.
        iterateCounter++;
			if (iterateCounter == 1) {
				iterateCounter = 0; 
				
				speed += incSpeed;
				if (speed > maxSpeed) {
					speed = maxSpeed;
				}
				timeGen = 2 / speed;
			}

            // Applies the raised speed to the new shape in this frame rather than waiting for the
            // top of the next Update.
            if (object1 != null)
                object1.GetComponent<Animator>().SetFloat("Speed", speed);

            time = timeGen;
			generate = false;

            if (lose)
            {
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else//13 level
                {
                    Debug.Log("level13close");
					win = true;
					// In endless mode a higher final score is stored as the record before the
					// leaderboard is shown.
					dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);

                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }
            // buffer13 marks levels 12 and 13. Those share this spawner; level 12 saves progress
            // under level 12 instead of level 7.
            if (process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                // A normal win needs score equal to figuresMax, no earlier win, and a figuresMax
                // matching neither the level 12 nor the level 13 total. It unlocks level 8.
                if (process.GetComponent<GameProcess>().score == figuresMax && !win && (figuresMax!=process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13))
                {
                    Debug.Log("level7win");
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(8);
                    if (PlayerPrefs.GetInt("levelStars7", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }

                    // Diff 1 saves 1 star only if fewer than 2 are stored, diff 2 saves 2 if fewer
                    // than 3, and diff 3 always saves 3. Example: with 2 stored, a diff 1 win
                    // saves nothing.
                    if (PlayerPrefs.GetInt("diff", 1) == 1 && PlayerPrefs.GetInt("levelStars7", 0) < 2)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(7, 1);

                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 2 && PlayerPrefs.GetInt("levelStars7", 0) < 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(7, 2);

                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(7, 3);

                    }
                    // win stops this branch from firing again on later spawns.
                    win = true;
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
                {//level 12
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    Debug.Log("level12win");
                    PlayerPrefs.SetInt("playingLevel", 12);
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                    if (PlayerPrefs.GetInt("levelStars12", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 1 && PlayerPrefs.GetInt("levelStars12", 0) < 2)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 1);
                    }


                    if (PlayerPrefs.GetInt("diff", 1) == 2 && PlayerPrefs.GetInt("levelStars12", 0) < 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 2);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 3);
                    }
                    win = true;
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
            }
            figuresScore++;
            changeRules++;
        }

    }

    /// <summary>
    /// loaded lets only the first finished coroutine load Select, for example when a loss and a win
    /// start one each on the same spawn.
    /// </summary>
    IEnumerator OnWinTransition()
    {
        Debug.Log("called transition");
        yield return new WaitForSeconds(3.0f);
        if (!loaded)
        {
            Debug.Log("called result");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }

    /// <summary>
    /// Uses the same wait and guard, but opens the Play Games leaderboard before loading Select.
    /// </summary>
    IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3.0f);
        if (!loaded)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER"); 
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }
}
