/*
 * Drives the falling-shape loop for level 9, and for levels 12 and 13 through
 * GameProcess.buffer13. Start scales the shape count and speeds by difficulty. Update spawns a
 * shape whenever the previous one is gone and generate is set, choosing its kind with the
 * anti-repeat and triangle-quota rules. Once changeRules passes 12, each shape comes from a
 * paired-shape prefab in Resources, and triangle pairs alternate their animation through
 * animationCounter. Besides the loss and win ends, a separate level 13 check writes record13Level
 * directly to PlayerPrefs. The coroutines wait three seconds and return to Select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;

public class ObjectGeneratorLevel9 : ObjectGenerator
{
    /// <summary>
    /// Increases once per spawn. Starting from 0, the 14th shape is the first drawn from the paired
    /// prefabs.
    /// </summary>
    public int changeRules;
    public Color32[] colors;
	public GameObject backgroundG;
    /// <summary>
    /// Counts the paired triangles spawned so far. Its parity picks their animation.
    /// </summary>
    int animationCounter;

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
		backgroundG = GameObject.Find ("Main Camera/BackgroundUnder6Level");

        // When playingLevel is 13 the base values stay. Otherwise diff 2 adds 10 shapes with
        // speeds ×1.25, and diff 3 adds 20 with ×1.75.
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
		
		// accelerate forces animator speed 4 until the next spawn resets it.
		if (object1 != null && accelerate)
			object1.GetComponent<Animator> ().SetFloat ("Speed", 4.0f);

		if (object1 == null && generate)  
		{
            accelerate = false;
            // Every seven spawns one triangle is allowed, and the flag holds until a triangle is
            // drawn.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;

            // Skipped only for the very first shape.
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            // The draw is 0, 1 or 2. A circle or square matching the previous shape moves up one
            // kind, and a triangle right after a triangle becomes a circle.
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
                if (changeRules > 12)
                {
                    // The loaded asset must be a GameObject with objectBehaviour, because the
                    // lines below read that component.
                    object1 = Instantiate(Resources.Load("Prefabs/pare circles 9") as GameObject);
                }
                else
                    object1 = Instantiate(prefab1);

                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                object1.GetComponent<objectBehaviour>().objectFon = 1;
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/pare squares 9") as GameObject);
                }
                else
                    object1 = Instantiate(prefab2);

                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                object1.GetComponent<objectBehaviour>().objectFon = 2;
                currentObject = "square";
            }
            if (rnd == 2)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/pare triangles") as GameObject);
                    // Even counts keep the default animation and odd counts play the right
                    // variant. For example, the first paired triangle (0) uses the default and the
                    // second (1) plays the right variant.
                    if (animationCounter % 2 == 1)
                    {
                        object1.GetComponent<Animator>().Play("pare triangles 9 right");
                    }
                    animationCounter++;
                }
                else
                    object1 = Instantiate(prefab3);
                
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
				process.GetComponent<GameProcess>().backgroundG.SetActive (true);
                object1.GetComponent<objectBehaviour>().objectFon = 3;
                currentObject = "triangle";
            }
            // With the counter reset on reaching 1, the speed rises by incSpeed on each spawn up
            // to maxSpeed, and timeGen becomes 2 / speed. For example, speed 4 gives 0.5.
            iterateCounter++;
			if (iterateCounter == 1) {
				iterateCounter = 0; 
				speed += incSpeed;
				if (speed > maxSpeed) {
					speed = maxSpeed;
				}
				timeGen = 2 / speed;
			}

            if (object1 != null)
                object1.GetComponent<Animator>().SetFloat("Speed", speed);

            time = timeGen;
			generate = false;

            // Outside level 13 a loss plays lose and goes to Select. In level 13 the endless
            // record is saved and the leaderboard is shown.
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

            if (process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                // Normal completion unlocks level 10. It requires a figuresMax unequal to both the
                // level 12 and level 13 totals.
                if (process.GetComponent<GameProcess>().score == figuresMax && !win && (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13))
                {
                    Debug.Log("level9win");
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(10);
                    if (PlayerPrefs.GetInt("levelStars9", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 1 && PlayerPrefs.GetInt("levelStars9", 0) < 2)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(9, 1);
                    }

                    // Stars saved depend on difficulty. Diff 2 writes 2 only when fewer than 3 are
                    // stored, and diff 3 writes 3 regardless.
                    if (PlayerPrefs.GetInt("diff", 1) == 2 && PlayerPrefs.GetInt("levelStars9", 0) < 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(9, 2);
                    }

                    if (PlayerPrefs.GetInt("diff", 1) == 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(9, 3);
                    }
                    // Once win is set, the branches below cannot fire again.
                    win = true;
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
                {//level 12

                // Level 12 saves under level 12 and reopens level 1.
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

            //13
            if (process.GetComponent<GameProcess>().score == figuresMax + 1 && !win && figuresMax == process.GetComponent<GameProcess>().MaxFiguresLevel13)
            {
                // Fires when score reaches figuresMax + 1 and figuresMax equals the level 13
                // total. It stores the score under record13Level itself rather than through
                // DataKeeper.
                Debug.Log("level13close");
				win = true;
				PlayerPrefs.SetInt("record13Level", process.GetComponent<GameProcess>().score);

                object1.GetComponent<Animator>().Play("lose");
                StartCoroutine(OnWin13Transition());

            }

            // figuresScore and changeRules both advance once per spawn, after all end checks.
            figuresScore++;
            changeRules++;
        }

    }

    /// <summary>
    /// Only the first coroutine to finish loads Select, because loaded is set right after.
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
    /// Opens the Play Games leaderboard, then loads Select unless another coroutine already did.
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
