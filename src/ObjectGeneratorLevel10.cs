/*
 * Level 10 variant of the shape spawner with three shapes: circle, square, and a triangle that may
 * appear only when a spawn counter allows it. Update, like the base, waits for the live shape to
 * vanish and for SetGen, then calls GameProcess.decision. It picks a shape whose label differs
 * from the previous one, marks it with objectFon 1 to 3 and turns on the GameProcess background.
 * From the fourteenth spawn, shapes come from prefabs loaded from Resources. Win and loss handling
 * follows the base, but opens level 11, stores level 10 stars and adds an end check for the level
 * 13 goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Inherits fields, difficulty defaults and CircleOrSquare from ObjectGenerator, and declares its
/// own Start, Update and transitions.
/// </summary>
public class ObjectGeneratorLevel10 : ObjectGenerator
{    
    /// <summary>
    /// Found by path in Start; spawning activates the background held by GameProcess instead.
    /// </summary>
    public GameObject backgroundG;
    /// <summary>
    /// Counts triangles spawned from prefab3; every odd count switches the animation clip.
    /// </summary>
    [SerializeField] private int animationCounter = 0;
    public Color32[] colors;
    /// <summary>
    /// Counts completed spawns; once it exceeds 12, shapes come from the Resources prefabs.
    /// </summary>
    public int changeRules = 0;

    /// <summary>
    /// Stores MaxFigures 10 in PlayerPrefs before any scaling, then applies the base difficulty
    /// rules. No sprites are loaded, so shapes keep their prefab sprites.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetInt("MaxFigures", 10);
        color2 = new Color32 (255, 255, 255, 255);
        color1 = new Color32 (0, 0, 0, 255);
        colors = new Color32 [7];
        colors[0] =    new Color32(255, 0, 0, 255);
        colors[1] =    new Color32(255, 69, 0, 255);
        colors[2] =    new Color32(255, 255, 0, 255);
        colors[3] =    new Color32(0, 128, 0, 255);
        colors[4] =    new Color32(0, 255, 255, 255);
        colors[5] =    new Color32(0, 0, 255, 255);
        colors[6] =    new Color32(148, 0, 211, 255);
        backgroundG = GameObject.Find("Main Camera/BackgroundUnder6Level");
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
            // The flag opens on the 8th spawn and then every 7th (15, 22, and so on). On entry
            // allowCount runs 0 to 7, is reset to 0 at 7 and is incremented right after. It stays
            // open until a triangle roll uses it.
            if (allowCount == 7)
            {
                allowCount = 0;
                allowTriangleApeear = true;
            }
            allowCount++;
            if (launched)
            {
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            // Range(0, 3) gives 0, 1 or 2. A circle after a circle becomes a square, and a square
            // after a square becomes a triangle roll. The two swaps cannot chain, since a roll is
            // changed to 1 only after a circle.
            int rnd = Random.Range(0, 3);
            if ((rnd == 0) && (currentObject.Equals("circle")))
            {
                rnd = 1;
            }
            if ((rnd == 1) && (currentObject.Equals("square")))
            {
                rnd = 2;
            }
            // A triangle roll uses up the open flag; right after a triangle it becomes a circle
            // instead. With the flag closed, CircleOrSquare rerolls away from the previous shape.
            // So a triangle appears at most once per opening and no label repeats back to back.
            if (rnd == 2)
            {
                if (allowTriangleApeear == true) 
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
                // From the 14th spawn (changeRules 13) the Resources prefab replaces prefab1,
                // while currentObject still records "circle" and objectFon is 1.
                if (changeRules > 12){
                    object1 = Instantiate(Resources.Load("Prefabs/triangle 10")) as GameObject;
                }
                else 
                {
                    object1 = Instantiate(prefab1);
                }
                // Every shape gets colorDependenyLevel7 and an objectFon value for its kind, and
                // the GameProcess background is switched on again at each spawn.
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 1;
                currentObject = "circle";
            }
            if (rnd == 1)
            {
                if (changeRules > 12){
                    object1 = Instantiate(Resources.Load("Prefabs/circle 10")) as GameObject;
                }
                else
                {
                    object1 = Instantiate(prefab2);
                }
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 2;
                currentObject = "square";

            }
            if (rnd == 2)
            {
                if (changeRules > 12){
                    object1 = Instantiate(Resources.Load("Prefabs/square level 10")) as GameObject;
                }
                else
                {
                    object1 = Instantiate(prefab3);
                    // Only triangles from prefab3 count here: the 2nd, 4th and every later even
                    // one play "pare triangles 9 right".
                    if (animationCounter % 2 == 1)
                    {
                        object1.GetComponent<Animator>().Play("pare triangles 9 right");
                    }
                    animationCounter++;
                }
                object1.GetComponent<objectBehaviour>().colorDependenyLevel7 = true;
                process.GetComponent<GameProcess>().backgroundG.SetActive(true);
                object1.GetComponent<objectBehaviour>().objectFon = 3;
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
            if((process.GetComponent<GameProcess>().buffer13 != 12) && (process.GetComponent<GameProcess>().buffer13 != 13))
            {
                if (process.GetComponent<GameProcess>().score == (figuresMax) && win != true)
                {
                    if ((figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12) && (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13))
                    {
                        Debug.Log ("level10win");
                        // A normal win opens level 11; no tutorial preference is changed here.
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel (11);
                        if (PlayerPrefs.GetInt("levelStars10", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        // Same star rule as the base: a stored count is never lowered.
                        if ((PlayerPrefs.GetInt("diff", 1) == 1) && (PlayerPrefs.GetInt("levelStars10", 0) < 2))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (10, 1);
                        }
                        if ((PlayerPrefs.GetInt("diff", 1) == 2) && (PlayerPrefs.GetInt("levelStars10", 0) < 3))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (10, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (10, 3);
                        }
                        win = true;
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                if ((process.GetComponent<GameProcess>().score == (figuresMax)) && (win != true))
                {
                    Debug.Log ("level12win");
                    PlayerPrefs.SetInt("playingLevel", 12);
                    dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel(1);
                    if (PlayerPrefs.GetInt("levelStars12", 0) == 0)
                    {
                        PlayerPrefs.SetInt("wasOpened", 1);
                    }
                    // Written whether or not stars exist, so every mode 12 win sets wasOpened.
                    PlayerPrefs.SetInt("wasOpened", 1);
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
            // Runs in every mode but fires only when figuresMax equals MaxFiguresLevel13 and score
            // is exactly one past it. For example, a goal of 30 ends at score 31, and that score
            // is stored as record13Level.
            if ((process.GetComponent<GameProcess>().score == (figuresMax + 1)) && (win != true) && (figuresMax == process.GetComponent<GameProcess>().MaxFiguresLevel13))
            {
                Debug.Log ("level13close");
                win = true;
                PlayerPrefs.SetInt("record13Level", process.GetComponent<GameProcess>().score);
                object1.GetComponent<Animator>().Play("lose");
                StartCoroutine(OnWin13Transition());                
            }
            // Both counters advance once per spawn; changeRules drives the prefab switch above.
            figuresScore++;
            changeRules++;
        }
    }

    /// <summary>
    /// Same 3 second delayed return to Select, guarded by loaded, with debug logs before and after
    /// the wait.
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
    /// Shows the leaderboard and then loads Select, guarded by loaded like the other transition.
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
