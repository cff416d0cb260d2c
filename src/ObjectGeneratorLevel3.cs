/*
 * Spawns falling shapes one at a time. Start scales the target count and the speed values by the
 * stored difficulty. Update waits until the current figure is gone and generate is set. It then
 * asks GameProcess to judge, picks and skins the next shape, and raises the speed. Shape choice
 * avoids repeats, limits triangles with a seven-spawn counter, and switches to sprites that
 * contrast with the camera background once changeRules, counted per spawn, passes 10. After each
 * spawn the GameProcess score is checked against figuresMax to save progress, and a loss or win
 * starts a three-second coroutine that loads Select once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectGeneratorLevel3 : ObjectGenerator
{
    /// <summary>
    /// Update reads this before incrementing it, so starting from 0 the first eleven spawns use the
    /// early rules and the twelfth onward use the later ones.
    /// </summary>
    public int changeRules;
    private void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
        // color2 is white and color1 is black. The later rules compare the camera background
        // against them exactly, so any other background leaves the prefab's own sprite in place.
        color2 = new Color32(255, 255,255, 255);
        color1 = new Color32(0, 0, 0, 255);
        squareWhite = Resources.Load<Sprite>("Sprites/figures 1/1_2_2");
        squareBlack = Resources.Load<Sprite>("Sprites/figures 1/1_2_3");
        circleBlack = Resources.Load<Sprite>("Sprites/figures 1/2_2_3");
        circleWhite = Resources.Load<Sprite>("Sprites/figures 1/2_2_2");
        // Level 13 keeps the unscaled values, so difficulty changes neither its speed nor its
        // target.
        if (PlayerPrefs.GetInt("playingLevel", 1) != 13)
        {
            // Difficulty 2 adds 10 to the target and multiplies all three speed values by 1.25;
            // for example, a minSpeed of 2 becomes 2.5.
            if (PlayerPrefs.GetInt("diff", 1) == 2)
            {
                // On difficulty 3 with minSpeed 1, the start speed becomes 1.75.
                figuresMax += 10;
                maxSpeed *= 1.25f;
                minSpeed *= 1.25f;
                incSpeed *= 1.25f;
            }
            // Difficulty 3 adds 20 and scales by 1.75 instead; only one of the two blocks can
            // apply.
            if (PlayerPrefs.GetInt("diff", 1) == 3)
            {
                figuresMax += 20;
                maxSpeed *= 1.75f;
                minSpeed *= 1.75f;
                incSpeed *= 1.75f;
            }
        }
        // Taken after the difficulty scaling, so the first shape already falls at its speed.
        speed = minSpeed;
    }

    void Update()
    {
        // While a figure exists, its animator speed is refreshed every frame, with a fixed 4 used
        // while accelerate is set.
        if (object1 != null && accelerate == false)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if (object1 != null && accelerate == true)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4f);
        }
        // A new figure spawns only after the previous one is destroyed and generate is true.
        if (object1 == null && generate == true)
        {
            accelerate = false;
            // allowCount cycles from 1 to 7. On the spawn where it reads 7 it resets and re-grants
            // one triangle, so permission returns every seven spawns.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;
            // decision is skipped on the first spawn, so it only runs once a previous figure has
            // existed.
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            // Integer Random.Range excludes the upper bound, giving 0 for a circle, 1 for a square
            // and 2 for a triangle.
            int rnd = Random.Range(0, 3);
            if (changeRules > 10)
            {
                // Under the later rules a repeated circle becomes a square and a repeated square
                // becomes a triangle. The checks chain in order, so a 1 after a square goes on
                // into the triangle check.
                if (rnd == 0 && currentObject.Equals("circle"))
                {
                    rnd = 1;
                }
                if (rnd == 1 && currentObject.Equals("square"))
                {
                    rnd = 2;
                }
                if (rnd == 2)
                {
                    // A granted triangle permission is used up here even when a repeated triangle
                    // is turned into a circle. Without permission the choice falls back to
                    // CircleOrSquare.
                    if (allowTriangleApeear)
                    {
                        if (currentObject.Equals("triangle"))
                        {
                            rnd = 0;
                        }
                        allowTriangleApeear = false;
                    }
                    else
                    {
                        rnd = CircleOrSquare();
                    }
                }
            }
            else
            {
                // Under the early rules a circle and a square swap to avoid a repeat.
                if (rnd == 0 && currentObject.Equals("circle"))
                {
                    rnd = 1;
                }
                if (rnd == 1 && currentObject.Equals("square"))
                {
                    rnd = 0;
                }
                if (rnd == 2)
                {
                    // This branch never clears the permission, so once granted it stays set. A
                    // triangle that follows a triangle, or has no permission, is rerolled to 0 or
                    // 1.
                    if (allowTriangleApeear)
                    {
                        if (currentObject.Equals("triangle"))
                        {
                            rnd = Random.Range(0, 2);
                        }
                    }
                    else
                    {
                        rnd = Random.Range(0, 2);
                    }
                }
                // The reroll can land on the previous shape, which is why the swap runs a second
                // time.
                if (rnd == 0 && currentObject.Equals("circle"))
                {
                    rnd = 1;
                }
                if (rnd == 1 && currentObject.Equals("square"))
                {
                    rnd = 0;
                }
                // The third spawn of each seven-spawn cycle is always a triangle, overriding every
                // check above, even right after a triangle.
                if (allowCount == 3)
                {
                    rnd = 2;
                }
            }
            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                // The later rules pick the circle opposite the background: a white background gets
                // the black circle and a black one gets the white circle.
                if (changeRules > 10)
                {
                    test1 = cam.GetComponent<Camera>().backgroundColor;
                    test2 = object1.GetComponent<SpriteRenderer>().color;
                    if (test1.Equals(color2))
                    {
                        object1.GetComponent<SpriteRenderer>().sprite = circleBlack;
                        Debug.Log("Color changed to black");
                    }
                    if (test1.Equals(color1))
                    {
                        object1.GetComponent<SpriteRenderer>().sprite = circleWhite;
                        Debug.Log("Color changed to white");
                    }
                }
                else
                {
                    // The early rules always use the black circle and the white square, whatever
                    // the background.
                    object1.GetComponent<SpriteRenderer>().sprite = circleBlack;
                }
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                object1 = Instantiate(prefab2);
                // The square follows the same contrast rule as the circle.
                if (changeRules > 10)
                {
                    test1 = cam.GetComponent<Camera>().backgroundColor;
                    test2 = object1.GetComponent<SpriteRenderer>().color;
                    if (test1.Equals(color1))
                    {
                        object1.GetComponent<SpriteRenderer>().sprite = squareWhite;
                        Debug.Log("Color changed to white");
                    }
                    if (test1.Equals(color2))
                    {
                        object1.GetComponent<SpriteRenderer>().sprite = squareBlack;
                        Debug.Log("Color changed to black");
                    }
                }
                else
                {
                    object1.GetComponent<SpriteRenderer>().sprite = squareWhite;
                }
                currentObject = "square";
            }
            // Triangles keep the prefab's own sprite under both rule sets.
            if (rnd == 2)
            {
                object1 = Instantiate(prefab3);
                currentObject = "triangle";
            }
            // iterateCounter is reset as soon as it reaches 1. When it enters at 0, the speed
            // steps up on every spawn, including the first.
            iterateCounter += 1;
            if (iterateCounter == 1)
            {
                iterateCounter = 0;
                // Speed is capped at maxSpeed, and the spawn interval is 2 divided by it; for
                // example, a speed of 1.25 gives a timeGen of 1.6.
                speed = speed + incSpeed;
                if (speed > maxSpeed)
                {
                    speed = maxSpeed;
                }
                timeGen = 2 / speed;
            }

            // The new figure gets the updated speed right away rather than on the next frame.
            if (object1 != null)
            {
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            }
            time = timeGen;
            // Clearing generate stops further spawns until it is set true again, so each cycle
            // yields one figure.
            generate = false;
            // A loss in the level-13 mode saves a higher score as record13Level and shows the
            // leaderboard. Otherwise it only plays the animation and returns to Select.
            if (lose)
            {
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else
                {
                    Debug.Log("level13close");
                    // win is set on this path too, so any !win check treats the round as finished.
                    win = true;
                    dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }
            // In normal levels the round ends when the GameProcess score equals figuresMax. !win
            // keeps the reward from being granted again on later spawns, and a figuresMax equal to
            // the level-12 or level-13 target is excluded.
            if(process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    if (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13)
                    {

                        Debug.Log("level3win");
                        // Clearing the level unlocks level 4. wasOpened is set only when no stars
                        // are stored yet.
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(4);
                        if (PlayerPrefs.GetInt("levelStars3", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        // Stars follow difficulty: 1 on diff 1 unless 2 or more are stored, 2 on
                        // diff 2 unless 3 are stored, and 3 on diff 3 always. A lower difficulty
                        // therefore never overwrites a better saved result.
                        if (PlayerPrefs.GetInt("diff", 1) == 1 &&
                            PlayerPrefs.GetInt("levelStars3", 0) < 2)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(3, 1);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 2 &&
                            PlayerPrefs.GetInt("levelStars3", 0) < 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(3, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(3, 3);
                        }

                        win = true;
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                // Level-12 mode sets playingLevel to 12, calls SaveOpenLevel with 1 and applies
                // the same star rules keyed on levelStars12.
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    Debug.Log("level12win");
                    int level = 12;
                    PlayerPrefs.SetInt("playingLevel", level);
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                    if (PlayerPrefs.GetInt("levelStars" + level, 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }
                    if (PlayerPrefs.GetInt("diff", 1) == 1 &&
                        PlayerPrefs.GetInt("levelStars" + level, 0) < 2)
                    {
                        dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 1);
                    }
                    if (PlayerPrefs.GetInt("diff", 1) == 2 &&
                        PlayerPrefs.GetInt("levelStars" + level, 0) < 3)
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
            // Both counters advance once per spawn, after all the checks above.
            figuresScore++;
            changeRules++;
        }
    }
    /// <summary>
    /// Waits three seconds and then loads Select. The loaded flag, shared with the other coroutine,
    /// lets only the first one to finish change the scene.
    /// </summary>
    private IEnumerator OnWinTransition()
    {
        Debug.Log("called transition");
        yield return new WaitForSeconds(3);

        if (!loaded)
        {
            Debug.Log("called result");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }
    /// <summary>
    /// Uses the same delay and guard, but opens the Google Play Games leaderboard UI before loading
    /// Select.
    /// </summary>
    private IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3);

        if (!loaded)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }
}
