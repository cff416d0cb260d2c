/*
 * Level 2 variant of the shape spawner that adds a triangle to the circles and squares and runs in
 * two phases keyed on the tutgen2 preference. While tutgen2 is "true" (also when unset), circles
 * and squares never repeat back to back, and triangles come only on the 3rd, 10th and 17th spawns.
 * After a level 2 win sets it to "false", circles and squares may repeat and one triangle is
 * allowed from every sixth spawn. Update follows the base cycle: wait for the shape to vanish and
 * for SetGen, call GameProcess.decision, spawn, raise speed, then handle loss and win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Inherits state and difficulty defaults from ObjectGenerator; declares its own Start, Update and
/// transitions.
/// </summary>
public class ObjectGeneratorLevel2 : ObjectGenerator
{    
    /// <summary>
    /// Loads the circle and square sprites and scales difficulty as the base does; the scaled goal
    /// stays in figuresMax for the win checks below.
    /// </summary>
    void Start()
    {
        color2 = new Color32 (255, 255, 255, 255);
        color1 = new Color32 (0, 0, 0, 255);
        squareWhite =    Resources.Load<Sprite>("Sprites/figures 1/1_2_2");
        squareBlack =    Resources.Load<Sprite>("Sprites/figures 1/1_2_3");
        circleBlack =    Resources.Load<Sprite>("Sprites/figures 1/2_2_3");
        circleWhite =    Resources.Load<Sprite>("Sprites/figures 1/2_2_2");
        if (PlayerPrefs.GetInt("playingLevel", 1) != 13) {
            
            if (PlayerPrefs.GetInt("diff", 1) == 2) {
                figuresMax = (figuresMax) + 10;
                maxSpeed = (maxSpeed) * 1.25f;
                minSpeed = (minSpeed) * 1.25f;
                incSpeed = incSpeed * 1.25f;
            }
            if (PlayerPrefs.GetInt("diff", 1) == 3) { 
                figuresMax = (figuresMax) + 20;
                maxSpeed = (maxSpeed) * 1.75f;
                minSpeed = (minSpeed) * 1.75f;
                incSpeed = incSpeed * 1.75f; 
            }
        }
        // Taken after the difficulty scaling, so the first shape already falls at its speed.
        speed = minSpeed;
    }

    void Update()
    {
        if ((object1 != null) && (accelerate == false))
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if ((object1 != null) && (accelerate == true))
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4f);
        }

        if ((object1 == null) && (generate == true))
        {
            accelerate = false;
            // Incremented before the test, so once tutgen2 is "false" the flag opens on spawns 6,
            // 12, 18 and so on. While it is "true" the counter keeps climbing and drives the
            // forced triangle spawns below.
            allowCount++;
            if ((allowCount == 6) && (PlayerPrefs.GetString("tutgen2", "true").Equals("false")))
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            // Range(0, 3) gives 0 circle, 1 square, 2 triangle. The swaps before and after the
            // triangle reroll apply only in the tutorial phase, so a reroll there cannot bring
            // back the previous circle or square.
            int rnd = Random.Range(0, 3);
            if ((rnd == 0) && (currentObject.Equals("circle")) && (PlayerPrefs.GetString("tutgen2", "true").Equals("true")))
            {
                rnd = 1;
            }
            if ((rnd == 1) && (currentObject.Equals("square")) && (PlayerPrefs.GetString("tutgen2", "true").Equals("true")))
            {
                rnd = 0;
            }
            // A triangle roll needs the open flag and closes it; if the previous shape was a
            // triangle, it rerolls to circle or square. With the flag closed it always rerolls, so
            // the tutorial phase has no random triangles.
            if (rnd == 2)
            {
                if (allowTriangleApeear == true) 
                {
                    if (currentObject.Equals("triangle"))
                    {
                        rnd = Random.Range(0, 2);
                    }
                    allowTriangleApeear = false;
                }
                else
                {
                    rnd = Random.Range(0, 2);
                }
            }
            
            if ((rnd == 0) && (currentObject.Equals("circle")) && (PlayerPrefs.GetString("tutgen2", "true").Equals("true")))
            {
                rnd = 1;
            }
            if ((rnd == 1) && (currentObject.Equals("square")) && (PlayerPrefs.GetString("tutgen2", "true").Equals("true")))
            {
                rnd = 0;
            }
            // Tutorial phase only: the 3rd, 10th and 17th spawns are forced to be triangles,
            // overriding any swap above.
            if ((allowCount == 3) || (allowCount == 10) || (allowCount == 17))
            {
                if(PlayerPrefs.GetString("tutgen2", "true").Equals("true"))
                {
                    rnd = 2;
                }
            }
            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                // The black circle is the default, kept when the background is neither pure white
                // nor pure black; the square keeps its prefab sprite in that case.
                object1.GetComponent<SpriteRenderer>().sprite = circleBlack;
                test1 = cam.GetComponent<Camera>().backgroundColor;
                test2 = object1.GetComponent<SpriteRenderer>().color;
                if (test1.Equals(color2))
                {
                    object1.GetComponent<SpriteRenderer>().sprite = circleBlack;
                }
                if (test1.Equals(color1))
                {
                    object1.GetComponent<SpriteRenderer>().sprite = circleWhite;
                }
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                object1 = Instantiate(prefab2);
                test1 = cam.GetComponent<Camera>().backgroundColor;
                test2 = object1.GetComponent<SpriteRenderer>().color;
                if (test1.Equals(color1))
                {
                    object1.GetComponent<SpriteRenderer>().sprite = squareWhite;
                }
                if (test1.Equals(color2))
                {
                    object1.GetComponent<SpriteRenderer>().sprite = squareBlack;
                }
                currentObject = "square";
            }
            // Triangles keep their prefab sprite whatever the background.
            if (rnd == 2)
            {
                object1 = Instantiate(prefab3);
                currentObject = "triangle";
            }
            // Speed rises on every spawn toward maxSpeed; this level has no slow opening shapes.
            iterateCounter++;
            if (iterateCounter == 1)
            {
                iterateCounter = 0;
                speed = speed + incSpeed;
                if (speed > maxSpeed)
                {   
                    speed = maxSpeed;
                }
                timeGen = 2f / speed;
            }
            if (object1 != null)
            {
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            }
            time = timeGen;
            generate = false;
            // Mode 13 saves the endless record and shows the leaderboard; other modes only play
            // the clip and return to Select.
            if (lose == true)
            {
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else
                {
                    Debug.Log ("level13close");
                    win = true;
                    dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }
            // Mode 12 takes the else branch. Every mode but 12 and 13 tests for a level 2 win.
            if((process.GetComponent<GameProcess>().buffer13 != 12) && (process.GetComponent<GameProcess>().buffer13 != 13))
            {
                if (process.GetComponent<GameProcess>().score == (figuresMax) && win != true)
                {
                    if ((figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12) && (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13))
                    {
                        Debug.Log ("level2win");
                        // Clearing level 2 ends the tutorial phase for later plays and opens level
                        // 3.
                        PlayerPrefs.SetString("tutgen2", "false");
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel (3);
                        if (PlayerPrefs.GetInt("levelStars2", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        // Stars are only ever raised: diff 1 writes 1 over 0 or 1, diff 2 writes 2
                        // over anything below 3, and diff 3 always writes 3.
                        if ((PlayerPrefs.GetInt("diff", 1) == 1) && (PlayerPrefs.GetInt("levelStars2", 0) < 2))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (2, 1);
                        }
                        if ((PlayerPrefs.GetInt("diff", 1) == 2) && (PlayerPrefs.GetInt("levelStars2", 0) < 3))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (2, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (2, 3);
                        }
                        win = true;
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                // Mode 12 records playingLevel 12, opens level 1 and stores level 12 stars.
                if ((process.GetComponent<GameProcess>().score == (figuresMax)) && (win != true))
                {
                    Debug.Log ("level12win");
                    PlayerPrefs.SetInt("playingLevel", 12);
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                    if (PlayerPrefs.GetInt("levelStars12", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }
                    if ((PlayerPrefs.GetInt("diff", 1) == 1) && (PlayerPrefs.GetInt("levelStars12", 0) < 2))
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (12, 1);
                    }
                    if ((PlayerPrefs.GetInt("diff", 1) == 2) && (PlayerPrefs.GetInt("levelStars12", 0) < 3))
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (12, 2);
                    }
                    if (PlayerPrefs.GetInt("diff", 1) == 3)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (12, 3);
                    }
                    win = true;
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
            }
            figuresScore++;
        }
    }

    /// <summary>
    /// Waits 3 seconds for the end clip, then loads Select once, logging before and after the wait.
    /// </summary>
    private IEnumerator OnWinTransition()
    {
        Debug.Log("called transition");
        yield return new WaitForSeconds(3f);
        if (!loaded)
        {
            Debug.Log("called result");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }

    /// <summary>
    /// Same loaded guard as above; the leaderboard UI is shown before Select loads.
    /// </summary>
    private IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3f);
        if (!loaded)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            SceneManager.LoadScene("Select");
            loaded = true;
        }

    }
}
