/*
 * Runs the falling-shape loop for level 8, and for levels 12 and 13 through GameProcess.buffer13.
 * Start applies the difficulty scaling to the shape count and speeds. Update then spawns one shape
 * each time the previous one is destroyed and generate is set, after applying the same anti-repeat
 * and triangle-quota choice as the level 7 spawner. Every shape here uses the level 7 color rule
 * with its gradient component. Once changeRules passes 12, the shapes are instantiated from
 * gradient prefabs loaded from Resources instead of the assigned prefabs. Wins store stars and
 * unlocks in DataKeeper, and the two coroutines leave for Select after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;

public class ObjectGeneratorLevel8 : ObjectGenerator
{
    /// <summary>
    /// Grows by one per spawn. Starting from 0, the 14th shape is the first loaded from the
    /// gradient prefab paths.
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


        // Scaling is skipped when playingLevel is 13. Otherwise diff 2 adds 10 shapes with speeds
        // ×1.25, and diff 3 adds 20 with ×1.75, so a minSpeed of 2 becomes 3.5 on diff 3.
        if (PlayerPrefs.GetInt("playingLevel", 1) != 13)
        {
            if (PlayerPrefs.GetInt("diff", 1) == 2)
            {
                figuresMax = figuresMax + 10;
                maxSpeed = maxSpeed * 1.25f;
                minSpeed = minSpeed * 1.25f;
                incSpeed = incSpeed * 1.25f;

            }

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
		if (object1 != null && !accelerate)
			object1.GetComponent<Animator> ().SetFloat ("Speed", speed);
		
		// A fixed animator speed of 4 overrides speed until the next spawn clears accelerate.
		if (object1 != null && accelerate)
			object1.GetComponent<Animator> ().SetFloat ("Speed", 4.0f);

        if (object1 == null && generate)
        {
            accelerate = false;
            // The triangle quota refills once every seven spawns and is used up by the next
            // triangle that is drawn.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;

            // decision runs on every spawn but the first, before the new shape exists.
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;

            // 0 circle, 1 square, 2 triangle. A repeat of the previous circle or square moves to
            // the next kind, and a triangle needs the quota or falls back to CircleOrSquare.
            int rnd = UnityEngine.Random.Range(0, 3);
            if (rnd == 0 && currentObject.Equals("circle"))
                rnd = 1;
            if (rnd == 1 && currentObject.Equals("square"))
                rnd = 2;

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
                // Resources.Load with as GameObject yields null if the path holds no GameObject
                // asset.
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/circle grad 8") as GameObject);
                }
                else
                    object1 = Instantiate(prefab1);

                // The assigned prefab and the gradient prefab both receive these settings, so each
                // must carry objectBehaviour and the matching gradient component.
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                object1.GetComponent<testGrad>().enabled = true;

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 1;
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/square grad level 8") as GameObject);
                }
                else
                    object1 = Instantiate(prefab2);

                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                object1.GetComponent<testGrad31>().enabled = true;

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 2;
                currentObject = "square";
            }
            if (rnd == 2)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/triangle grad 8") as GameObject);
                }
                else
                    object1 = Instantiate(prefab3);

                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                object1.GetComponent<testGrad21>().enabled = true;

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 3;
                currentObject = "triangle";
            }
            // The counter resets on reaching 1, so once it starts at 0 the speed grows by incSpeed
            // every spawn, capped at maxSpeed. For example, speed 3 gives timeGen 2 / 3 ≈ 0.67.
            iterateCounter++;
            if (iterateCounter == 1)
            {
                iterateCounter = 0;

                speed += incSpeed;
                if (speed > maxSpeed)
                    {
                        speed = maxSpeed;
                    }
                timeGen = 2 / speed;
            }

            if (object1 != null)
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            
            
            time=timeGen;
            generate = false;
            // Outside level 13 a loss plays lose and returns to Select. In level 13 it stores the
            // endless record and shows the leaderboard.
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
                    dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);

                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }
            // Levels 12 and 13 are excluded here, and the extra figuresMax check also keeps this
            // branch from firing when figuresMax equals either of their totals.
            if (process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                if (process.GetComponent<GameProcess>().score == figuresMax && !win && (figuresMax!=process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax!= process.GetComponent<GameProcess>().MaxFiguresLevel13))
                {
                    Debug.Log("level8win");
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(9);
                    if (PlayerPrefs.GetInt("levelStars8", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }

                    // Lower difficulties cannot overwrite a higher stored count. Diff 1 needs
                    // fewer than 2 stars stored and diff 2 fewer than 3, while diff 3 always
                    // writes 3.
                    if (PlayerPrefs.GetInt("diff", 1) == 1 && PlayerPrefs.GetInt("levelStars8", 0) < 2)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(8, 1);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 2 && PlayerPrefs.GetInt("levelStars8", 0) < 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(8, 2);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(8, 3);
                    }
                    // Once win is set, neither win branch can repeat on later spawns.
                    win = true;
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
                { //level 12
                // Branch for level 12. Progress goes to level 12, and level 1 is reopened.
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
    /// loaded stops a second coroutine from loading Select again.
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
    /// Shows the Play Games leaderboard, then loads Select under the same loaded guard.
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
