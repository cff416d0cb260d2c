/*
 * Spawns falling shapes one at a time, and over a level tints circles and squares with random
 * colours. Start builds a seven-colour palette, loads sprites and scales the target count and
 * speeds by difficulty. Update spawns when the previous figure is gone and generate is set,
 * calling GameProcess.decision first. The shape rules stay fixed for the whole level, while the
 * skin changes: while changeRules is at most 10, sprites contrast with the camera background, and
 * after that they are tinted from the palette. After each spawn the score is checked to save stars
 * and unlock level 5, and a loss or win starts a delayed, one-time return to Select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectGeneratorLevel4 : ObjectGenerator
{
    /// <summary>
    /// Read before its per-spawn increment, so starting from 0 the first eleven spawns use contrast
    /// sprites and later ones use tinted sprites.
    /// </summary>
    public int changeRules;
    /// <summary>
    /// The palette has seven entries; Random.Range(0, 7) picks an index from 0 to 6 for each tinted
    /// circle or square.
    /// </summary>
    public Color32[] colors;
    public Color32 bufferColor;

    private void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
        // The background is compared exactly against white (color2) and black (color1), so any
        // other background keeps the prefab's sprite.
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
        squareWhite = Resources.Load<Sprite>("Sprites/figures 1/1_2_2");
        squareBlack = Resources.Load<Sprite>("Sprites/figures 1/1_2_3");
        circleBlack = Resources.Load<Sprite>("Sprites/figures 1/2_2_3");
        circleWhite = Resources.Load<Sprite>("Sprites/figures 1/2_2_2");
        // Level 13 skips the difficulty scaling, so its speed and target stay at their base
        // values.
        if (PlayerPrefs.GetInt("playingLevel", 1) != 13)
        {
            // Difficulty 2 adds 10 to the target and multiplies the speeds by 1.25, and difficulty
            // 3 adds 20 and multiplies by 1.75; for example, a maxSpeed of 4 becomes 5 or 7.
            if (PlayerPrefs.GetInt("diff", 1) == 2)
            {
                figuresMax += 10;
                maxSpeed *= 1.25f;
                minSpeed *= 1.25f;
                incSpeed *= 1.25f;
            }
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
        // A fixed animator speed of 4 replaces the current speed while accelerate is set.
        if (object1 != null && accelerate == false)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if (object1 != null && accelerate == true)
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4f);
        }
        if (object1 == null && generate == true)
        {
            accelerate = false;
            // Triangle permission is re-granted on the spawn where allowCount reads 7, which
            // happens once every seven spawns.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;
            // The first spawn does not call decision.
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            int rnd = Random.Range(0, 3);
            // A repeated circle becomes a square and a repeated square becomes a triangle. The
            // checks run in sequence, so that triangle still passes through the permission check
            // below.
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
                // A granted permission is consumed even when a repeated triangle becomes a circle.
                // Without permission, CircleOrSquare chooses instead.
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
            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                // In the early phase the sprite contrasts with the background: black on white and
                // white on black.
                if (changeRules <= 10)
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
                    // Later, the white sprite is tinted with a random palette colour, and the same
                    // colour is stored in futureColor on objectBehaviour.
                    object1.GetComponent<SpriteRenderer>().sprite = circleWhite;
                    int rndColor = Random.Range(0, 7);
                    object1.GetComponent<SpriteRenderer>().color = colors[rndColor];
                    object1.GetComponent<objectBehaviour>().futureColor = colors[rndColor];
                }
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                object1 = Instantiate(prefab2);
                if (changeRules <= 10)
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
                    // Squares are tinted the same way, with their own independent colour draw.
                    object1.GetComponent<SpriteRenderer>().sprite = squareWhite;
                    int rndColor = Random.Range(0, 7);
                    object1.GetComponent<SpriteRenderer>().color = colors[rndColor];
                    object1.GetComponent<objectBehaviour>().futureColor = colors[rndColor];
                }
                currentObject = "square";
            }
            // Triangles are never tinted or re-skinned.
            if (rnd == 2)
            {
                object1 = Instantiate(prefab3);
                currentObject = "triangle";
            }
            // The speed steps up by incSpeed whenever iterateCounter reaches 1, and then the
            // counter is reset to 0.
            iterateCounter += 1;
            if (iterateCounter == 1)
            {
                iterateCounter = 0;
                speed = speed + incSpeed;
                if (speed > maxSpeed)
                {
                    speed = maxSpeed;
                }
                // The spawn interval is 2 divided by the capped speed; for example, a speed of 2.5
                // gives a timeGen of 0.8.
                timeGen = 2 / speed;
            }

            if (object1 != null)
            {
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            }
            time = timeGen;
            // Spawning pauses until generate is set true again.
            generate = false;
            // A loss in the level-13 mode stores a higher score as record13Level before the
            // leaderboard transition.
            if (lose)
            {
                // A loss outside the level-13 mode only plays the animation and returns to Select.
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else
                {
                    Debug.Log("level13close");
                    win = true;
                    dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }
            // The round ends when the score equals figuresMax, except in the level-12 and level-13
            // modes or with a target equal to theirs. !win stops the reward repeating on later
            // spawns.
            if (process.GetComponent<GameProcess>().buffer13 != 12 && process.GetComponent<GameProcess>().buffer13 != 13)
            {
                if (process.GetComponent<GameProcess>().score == figuresMax && !win)
                {
                    if (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12 && figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13)
                    {

                        Debug.Log("level4win");
                        // Clearing the level unlocks level 5 and marks wasOpened on the first
                        // clear, when no stars are stored.
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(5);
                        if (PlayerPrefs.GetInt("levelStars4", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        // Stars are 1, 2 or 3 for diff 1, 2 or 3. The first two are skipped when
                        // an equal or better count is already stored.
                        if (PlayerPrefs.GetInt("diff", 1) == 1 &&
                            PlayerPrefs.GetInt("levelStars4", 0) < 2)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(4, 1);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 2 &&
                            PlayerPrefs.GetInt("levelStars4", 0) < 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(4, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(4, 3);
                        }

                        win = true;
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                // Level-12 mode saves under level 12, sets playingLevel to 12 and calls
                // SaveOpenLevel with 1.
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
            // changeRules counts spawns, and this count decides when tinting begins.
            figuresScore++;
            changeRules++;
        }
    }
    /// <summary>
    /// The three-second wait leaves time for the animation. loaded ensures that only one coroutine
    /// loads Select.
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
    /// Shows the Google Play Games leaderboard before loading Select, under the same loaded guard.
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
