/*
 * Runs a circle-and-square level. Each frame it sets the current shape's animator speed. When no
 * shape exists and generate is set, it spawns a circle or a square whose sprite is swapped to
 * contrast with the camera background, raises the speed, and checks for a loss or for the score
 * passing figuresMax. State is shared through the inherited fields and with GameProcess, which
 * supplies the decision step, the score and buffer13. Endings play the "lose" animation and wait
 * three seconds in a coroutine before loading Select or Result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectGeneratoLevel12 : ObjectGenerator
{



    /// <summary>
    /// Speed starts at minSpeed with no difficulty scaling. The four sprites are loaded once from
    /// Resources and reused on every spawn.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
        speed = minSpeed;
        color2 = new Color32(255, 255, 255, 255);
        color1 = new Color32(0, 0, 0, 255);

        squareWhite = Resources.Load<Sprite>("Sprites/figures/1_2");
        squareBlack = Resources.Load<Sprite>("Sprites/figures/1");
        circleBlack = Resources.Load<Sprite>("Sprites/figures/2_1");
        circleWhite = Resources.Load<Sprite>("Sprites/figures/2_2");
    }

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

        // The spawn block needs object1 to be gone and generate to be set, and it clears generate
        // at the end, so each request is handled once.
        if (object1 == null && generate == true)
        {
            accelerate = false;
            // Случайное появление ТРЕУГОЛЬНИКА
            if (allowCount == 7)
            {
                // This is the same seven-spawn triangle slot as level 11: the count is reset here
                // and raised to 1 below.
                allowCount = 0;
                allowTriangleApeear = true;
            }

            allowCount++;

            if (launched == true)
            {
                // decision runs for the previous shape. The launched flag skips it on this
                // component's first spawn.
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;

            int rnd = Random.Range(0, 3);
            // The rerolls avoid repeating the last shape: a circle drawn after a circle becomes a
            // square, and a square drawn after a square becomes 2.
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
                        rnd = 0;
                    }
                    allowTriangleApeear = false;
                }
                // Any rnd still at 2 goes to CircleOrSquare. Only the 0 and 1 branches below
                // create an object, so if a 2 came back, object1 would stay null and nothing would
                // spawn.
                if (rnd == 2)
                {
                    rnd = CircleOrSquare();
                }
            } // Исключения повтора


            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                test1 = cam.GetComponent<Camera>().backgroundColor;
                test2 = object1.GetComponent<SpriteRenderer>().color;
                // The sprite is chosen to contrast with the camera background. A white background
                // (color2) gets circleBlack and a black one (color1) gets circleWhite. Any other
                // background color keeps the prefab's own sprite.
                if (test1.Equals(color2) == true)
                {
                    object1.GetComponent<SpriteRenderer>().sprite = circleBlack;
                    Debug.Log("Color changed to black");
                }
                if (test1.Equals(color1) == true)
                {
                    object1.GetComponent<SpriteRenderer>().sprite = circleWhite;
                    Debug.Log("Color changed to white");
                }
                currentObject = "circle";
            }

            if (rnd == 1)
            {
                object1 = Instantiate(prefab2);
                test1 = cam.GetComponent<Camera>().backgroundColor;
                test2 = object1.GetComponent<SpriteRenderer>().color;
                // Squares follow the same contrast rule: a black background gives squareWhite and
                // a white one gives squareBlack.
                if (test1.Equals(color1) == true)
                {
                    object1.GetComponent<SpriteRenderer>().sprite = squareWhite;
                    Debug.Log("Color changed to white");
                }
                if (test1.Equals(color2) == true)
                {
                    object1.GetComponent<SpriteRenderer>().sprite = squareBlack;
                    Debug.Log("Color changed to black");
                }
                currentObject = "square";
            }


            // Переход на следующую скорость
            iterateCounter++;
            // When iterateCounter starts at 0, the speed rises by incSpeed on every spawn, capped
            // at maxSpeed, and the spawn interval becomes 2 / speed.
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
                // On a loss with buffer13 at 13, the score goes to SaveEndlessRecord and the run
                // ends through the Result scene. Any other buffer13 value returns to Select.
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWinTransition());
                }
                else
                {
                    Debug.Log("level13close");
                    win = true; dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(process.GetComponent<GameProcess>().score);
                    object1.GetComponent<Animator>().Play("lose");
                    StartCoroutine(OnWin13Transition());
                }
            }

            // Winning needs a score one past figuresMax, for example 11 when figuresMax is 10. It
            // calls SaveOpenLevel(1) and writes 1, 2 or 3 stars for level 12 by difficulty,
            // without checking the stars already stored.
            if (process.GetComponent<GameProcess>().score == figuresMax + 1)
            {
                dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                if (PlayerPrefs.GetInt("diff", 1) == 1)
                {
                    dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 1);
                }
                if (PlayerPrefs.GetInt("diff", 1) == 2)
                {
                    dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 2);
                }
                if (PlayerPrefs.GetInt("diff", 1) == 3)
                {
                    dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 3);
                }
                win = true;
                // The lose animation is reused for the win, and OnWinTransition then returns to
                // Select after three seconds.
                object1.GetComponent<Animator>().Play("lose");

                StartCoroutine(OnWinTransition());
            }

            if (process.GetComponent<GameProcess>().score == figuresMax + 1 && !win && figuresMax == process.GetComponent<GameProcess>().MaxFiguresLevel12)
            {
                Debug.Log("level12win");
                PlayerPrefs.SetInt("playingLevel", 12);
                dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                PlayerPrefs.SetInt("wasOpened", 1);
                if (PlayerPrefs.GetInt("diff", 1) == 1)
                {
                    dataKeeper.GetComponent<DataKeeper>().SaveStarsCount(12, 1);
                }
                if (PlayerPrefs.GetInt("diff", 1) == 2)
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
            if (process.GetComponent<GameProcess>().score == figuresMax + 1 && !win && figuresMax == process.GetComponent<GameProcess>().MaxFiguresLevel13)
            {
                Debug.Log("level13close");
                win = true; PlayerPrefs.SetInt("record13Level", process.GetComponent<GameProcess>().score);
                object1.GetComponent<Animator>().Play("lose");
                StartCoroutine(OnWin13Transition());
            }
            // Counted once per spawn, after all the ending checks.
            figuresScore++;
        }
    }

    /// <summary>
    /// Waits three seconds so the animation can play, then loads Select. The loaded flag keeps two
    /// started coroutines from loading the scene twice.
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
    /// The level 13 ending loads Result instead of Select after the same delay, with the same
    /// loaded guard.
    /// </summary>
    IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3f);

        if (loaded == false)
        {
            SceneManager.LoadScene("Result");
            loaded = true;
        }
    }


}
