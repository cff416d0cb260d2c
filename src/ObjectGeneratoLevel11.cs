/*
 * Runs a falling-shape level. Each frame it sets the current shape's animator speed. When no shape
 * exists and generate is set, it picks the next shape, spawns it, raises the speed and checks for
 * a win or a loss. Start applies the difficulty scaling before the first spawn. Each spawn reads
 * and writes the inherited state (object1, currentObject, speed, allowCount) and calls GameProcess
 * for the decision step, the score and the level markers buffer13, MaxFiguresLevel12 and
 * MaxFiguresLevel13. The level 12 and level 13 rules are also handled here, chosen by buffer13 and
 * figuresMax, and each ending waits three seconds in a coroutine before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectGeneratoLevel11 :ObjectGenerator
{

    public int changeRules;
    public Color32[] colors;
    public GameObject backgroundG;


    void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
        color2 = new Color32(255, 255, 255, 255);
        color1 = new Color32(0, 0, 0, 255);

        colors = new Color32[7];
        colors[0] = new Color32(255, 0, 0, 255);
        colors[1] = new Color32(255, 69, 0, 255);
        colors[2] = new Color32(255, 255, 0, 255);
        colors[3] = new Color32(0, 128, 0, 255);
        colors[4] = new Color32(0, 255, 255, 255);
        colors[5] = new Color32(0, 0, 255, 255);
        colors[6] = new Color32(148, 0, 211, 255);

         backgroundG = GameObject.Find("Main Camera/BackgroundUnder6Level");

        // Difficulty scaling is skipped when playingLevel is 13, so that run keeps its base figure
        // count and speeds. Difficulty 2 adds 10 figures and multiplies all three speeds by 1.25.
        // Difficulty 3 adds 20 and multiplies them by 1.75, so a minSpeed of 2 becomes 3.5.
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

    /// <summary>
    /// The animator runs at 4 while accelerate is set and at the current speed otherwise. The spawn
    /// block below runs only once object1 is gone and generate is set, and it clears generate, so
    /// one request yields at most one shape.
    /// </summary>
    void Update()
    {
        // Регулируем скорость анимации
        if (object1 != null && accelerate == false)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if (object1 != null && accelerate == true)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4.0f);
        }

        if (object1 != null && accelerate == false)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if (object1 != null && accelerate == true)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4.0f);
        }

        if (object1 == null && generate == true)
        {
            // Reset so that the new shape starts at the normal speed rather than the accelerated
            // 4.
            accelerate = false;
            // Случайное появление ТРЕУГОЛЬНИКА
            if (allowCount == 7)
            {
                // One triangle slot reopens every seventh spawn: the count resets to 0 here and is
                // raised to 1 below, so six more spawns pass before it reaches 7 again.
                allowCount = 0;
                allowTriangleApeear = true;
            }

            allowCount++;

            if (launched == true)
            {
                // decision is run for the shape that came before. The launched flag skips it on
                // this component's first spawn.
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;

            int rnd = Random.Range(0, 3);
            // The rerolls push a repeated shape on to the next one, so the same shape does not
            // come up twice in a row for these cases.
            if (rnd == 0 && currentObject.Equals("circle"))
            {
                rnd = 1;
            } // Исключения повтора
            if (rnd == 1 && currentObject.Equals("square"))
            {
                rnd = 2;
            } // Исключения повтора
            if (rnd == 2)
            {
                // Случайное появление ТРЕУГОЛЬНИКА
                if (allowTriangleApeear == true)
                {
                    if (currentObject.Equals("triangle"))
                    {
                        // A triangle slot that arrives right after a triangle becomes a circle
                        // instead, and the slot is used up either way.
                        rnd = 0;
                    }
                    allowTriangleApeear = false;
                }
                else
                {
                    // Without a free triangle slot, rnd 2 is replaced by the inherited
                    // CircleOrSquare choice.
                    rnd = CircleOrSquare();
                }
            } // Исключения повтора
            if (rnd == 0)
            {
                // changeRules counts spawns, so when it starts at 0 the 14th and later shapes
                // (changeRules 13 and up) come from the level 11 resource prefabs and carry
                // colorDependenyLevel11. Earlier shapes use prefab1.
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/circle level 11") as GameObject);
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel11 = true;
                }
                else
                {
                    object1 = Instantiate(prefab1);
                }

                // Every shape gets the level 7 flag whichever prefab it came from. The GameProcess
                // background is switched on, and objectFon records the kind: 1 for circle, 2 for
                // square, 3 for triangle.
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;


                // Если фигуру с цветным фоном - то включить бэкграунд

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 1;

                currentObject = "circle";
            }

            if (rnd == 1)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/square 11") as GameObject);
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel11 = true;
                }
                else
                {
                    object1 = Instantiate(prefab2);
                }
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;

                // Если фигуру с цветным фоном - то включить бэкграунд

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 2;

                currentObject = "square";
            }

            if (rnd == 2)
            {
                if (changeRules > 12)
                {
                    object1 = Instantiate(Resources.Load("Prefabs/triangle 11") as GameObject);
                    object1.GetComponent<objectBehaviour>().colorDependenyLevel11 = true;
                }
                else
                {
                    object1 = Instantiate(prefab3);
                }
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;

                // Если фигуру с цветным фоном - то включить бэкграунд

                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 3;

                currentObject = "triangle";
            }


            // Переход на следующую скорость
            iterateCounter++;
            // iterateCounter resets at 1, so when it starts at 0 the speed rises on every spawn,
            // capped at maxSpeed. The spawn interval follows as 2 / speed: for example, speed 1.6
            // plus an incSpeed of 0.4 gives 2.0 and a timeGen of 1.
            if (iterateCounter == 1)
            {
                iterateCounter = 0;
                speed += incSpeed;
                if (speed > maxSpeed) { speed = maxSpeed; }
                timeGen = 2 / speed;
            }

            if (object1 != null)
            {
                // Set again because the speed update at the top of Update ran before this object
                // existed.
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            }
            time = timeGen;
            generate = false;

            if (lose == true)
            {
                
                // When buffer13 is 13, losing ends the run as a record: a higher score is saved to
                // record13Level and the leaderboard is shown.
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    // The lose animation plays first, and OnWinTransition returns to Select after
                    // three seconds.
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else
                {
                    Debug.Log("level13close");
                    // win is set here so that none of the figuresMax checks below can start a
                    // second ending during the same spawn.
                    win = true; dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }

            // buffer13 chooses the rules. Any value other than 12 or 13 means level 11, which ends
            // once the score equals figuresMax, unless figuresMax matches the level 12 or level 13
            // figure count.
            if (process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    if (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13)
                    {
                        Debug.Log("level11win");
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(12);
                        // wasOpened is set only on the first clear, while no stars are stored yet.
                        // Stars are written by difficulty: 1 only while fewer than 2 are stored, 2
                        // only while fewer than 3, and 3 in every case. For example, a difficulty
                        // 1 clear with 2 stars stored leaves them at 2.
                        if (PlayerPrefs.GetInt("levelStars11", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 1 && PlayerPrefs.GetInt("levelStars11", 0) < 2)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(11, 1);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 2 && PlayerPrefs.GetInt("levelStars11", 0) < 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(11, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(11, 3);
                        }
                        win = true;
                        // The same "lose" animation also ends a won run, followed by the delayed
                        // return to Select.
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    Debug.Log("level12win");
                    // Under level 12 rules the win is recorded with playingLevel 12 and
                    // SaveOpenLevel(1). Stars follow the same per-difficulty limits as level 11,
                    // checked against levelStars12.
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
            // This check runs for any buffer13 value. When figuresMax equals the level 13 count,
            // reaching it stores the score in record13Level and takes the leaderboard ending.
            if (process.GetComponent<GameProcess>().score == figuresMax && !win && figuresMax == process.GetComponent<GameProcess>().MaxFiguresLevel13)
            {
                Debug.Log("level13close");
                win = true; PlayerPrefs.SetInt("record13Level", process.GetComponent<GameProcess>().score);
                object1.GetComponent<Animator>().Play("lose");
                StartCoroutine(OnWin13Transition());
            }


            // Both counters rise after all the checks, so the changeRules value read at the next
            // spawn includes this one.
            figuresScore++;
            changeRules++;
        }
    }

    /// <summary>
    /// Waits three seconds so the animation can play, then loads Select. The loaded flag stops a
    /// second coroutine started in the same run from loading the scene again.
    /// </summary>
    IEnumerator OnWinTransition()
    {
        Debug.Log("called transition");
        yield return new WaitForSeconds(3f);

        if (loaded == false)
        {
            Debug.Log("called result");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }
    /// <summary>
    /// Uses the same delay and loaded guard, but opens the leaderboard UI through the Play Games
    /// platform before loading Select.
    /// </summary>
    IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3f);

        if (loaded == false)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }
}
