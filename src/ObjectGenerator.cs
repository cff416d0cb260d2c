/*
 * Spawns one falling shape at a time, picked at random between a circle prefab and a square
 * prefab, and drives each shape's Animator speed every frame. Start scales the shape goal and
 * speed range by the stored difficulty and hands the goal to GameProcess. Update then waits until
 * the current shape is gone and SetGen has set generate again. It asks GameProcess for a decision
 * on the previous shape and spawns the next. Each spawn raises the speed toward maxSpeed, checks
 * the lose flag set through SetLose and the win score, saves progress through DataKeeper and
 * PlayerPrefs, and starts a delayed return to the Select scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Base for the level subclasses, which reuse its fields, its difficulty values and CircleOrSquare;
/// the protected fields below are the state they share.
/// </summary>
public class ObjectGenerator : MonoBehaviour
{
    /// <summary>
    /// Counts spawns toward a speed step; the step fires when this reaches 1 and resets it to 0, so
    /// the speed rises on every spawn.
    /// </summary>
    public int iterateCounter = 0;
    /// <summary>
    /// Label of the shape last spawned: starts as "none", then holds "circle", "square" or, in
    /// subclasses, "triangle". The no-repeat rules compare against it.
    /// </summary>
    public string currentObject = "none";
    /// <summary>
    /// While true, the live shape's Animator runs at a fixed 4 instead of speed; every spawn clears
    /// it.
    /// </summary>
    public bool accelerate = false;
    /// <summary>
    /// Triangle gating used only by subclasses: allowCount counts spawns and, at the subclass's
    /// threshold, sets this flag so one triangle may be picked.
    /// </summary>
    public bool allowTriangleApeear = false;
    public int allowCount = 0;
    /// <summary>
    /// False until the first spawn, so GameProcess.decision is not called before any shape exists.
    /// </summary>
    public bool launched = false;
    public GameObject prefab1;
    public GameObject prefab2;
    public GameObject prefab3;
    /// <summary>
    /// Holds the GameProcess component that keeps the score, the mode in buffer13 and the per-level
    /// shape goals.
    /// </summary>
    public GameObject process;
    public GameObject dataKeeper;
    public GameObject cam;
    /// <summary>
    /// The shape currently falling; Update spawns the next one only after this becomes null.
    /// </summary>
    public GameObject object1;
    /// <summary>
    /// Animator speed for the current shape; reset to minSpeed in Start and raised by incSpeed on
    /// every spawn.
    /// </summary>
    public float speed = 1f;
    /// <summary>
    /// Spawn interval derived as 2 / speed and copied into time on each spawn; at speed 4 it is
    /// 0.5.
    /// </summary>
    public float timeGen = 1f;
    /// <summary>
    /// Number of shapes spawned so far; the first three spawns use it to set special speeds.
    /// </summary>
    public int figuresScore = 0;
    [SerializeField] protected float time; 
    /// <summary>
    /// Spawning is allowed only while true; each spawn clears it and SetGen sets it again.
    /// </summary>
    public bool generate = true;
    public int iterative = 1;
    /// <summary>
    /// Set by the first transition that loads Select, so no later transition loads it again.
    /// </summary>
    [SerializeField] protected bool loaded = false;
    /// <summary>
    /// Set once a win or a mode 13 end is handled, so the score checks do not fire again.
    /// </summary>
    [SerializeField] protected bool win = false;
    [SerializeField] protected bool lose = false;
    /// <summary>
    /// color1 is opaque black and color2 opaque white, set in Start and compared with the camera
    /// background to pick a contrasting sprite.
    /// </summary>
    [SerializeField] protected Color32 color1;
    [SerializeField] protected Color32 color2;
    public Color32 test1;
    public Color32 test2;
    public Color32 test3;
    [SerializeField] protected Sprite squareWhite;
    [SerializeField] protected Sprite squareBlack;
    [SerializeField] protected Sprite circleWhite;
    [SerializeField] protected Sprite circleBlack;

    // difficulty variables
    public float maxSpeed = 5.714f;
    public float minSpeed = 4f;
    public float incSpeed = 0.1714f;
    public int figuresMax = 10;

    /// <summary>
    /// Only raises the flag. Update reads it on each spawn and nothing here clears it, so every
    /// later spawn also starts a transition.
    /// </summary>
    public void SetLose()
    {
        lose = true;
    }

    /// <summary>
    /// Lets Update spawn the next shape once object1 is gone; without this call no new shape
    /// appears.
    /// </summary>
    public void SetGen()
    {
        generate = true;
    }

    /// <summary>
    /// Reaches the live shape on the next frame, because Update copies speed into its Animator
    /// every frame; the next spawn adds incSpeed to this value.
    /// </summary>
    public void SetSpeed(float s)
    {
        speed = s;
    }

    /// <summary>
    /// The reroll of a triangle that may not appear: circle (0) or square (1), never the shape
    /// before it.
    /// </summary>
    protected int CircleOrSquare()
    {
        // Example: after a circle, a roll of 0 gives 1, a square; after a square, a roll of 1
        // gives 0. After "none" or "triangle" the roll stands.
        int rnd = Random.Range(0, 2);
        if ((rnd == 0) && (currentObject.Equals("circle")))
        {
            rnd = 1;
        }
        if ((rnd == 1) && (currentObject.Equals("square")))
        {
            rnd = 0;
        }
        return rnd;
    }

    /// <summary>
    /// Loads the contrasting sprites and applies difficulty, then fixes the shape goal for
    /// GameProcess before the first Update.
    /// </summary>
    void Start()
    {
        color2 = new Color32 (255, 255, 255, 255);
        color1 = new Color32 (0, 0, 0, 255);
        squareWhite =    Resources.Load<Sprite>("Sprites/figures 1/1_2_2");
        squareBlack =    Resources.Load<Sprite>("Sprites/figures 1/1_2_3");
        circleBlack =    Resources.Load<Sprite>("Sprites/figures 1/2_2_3");
        circleWhite =    Resources.Load<Sprite>("Sprites/figures 1/2_2_2");
        // Scaling is skipped when playingLevel is 13. Example at diff 2: figuresMax 10 becomes 20,
        // speeds run from 5 to about 7.14, with a step of about 0.214. At diff 3: goal 30, speeds
        // 7 to about 10, step about 0.3. Any other diff keeps the base values.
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
        // Sent after scaling, so GameProcess gets the final goal.
        process.GetComponent<GameProcess>().MaxFigures = figuresMax;
        // Taken after the difficulty scaling, so the first shape already falls at its speed.
        speed = minSpeed;
    }

    void Update()
    {
        // Re-applied every frame, so a change through SetSpeed or accelerate reaches the live
        // shape at once.
        if ((object1 != null) && (accelerate == false))
        {
            object1.GetComponent<Animator>().SetFloat("Speed", speed);
        }
        if ((object1 != null) && (accelerate == true))
        {
            object1.GetComponent<Animator>().SetFloat("Speed", 4f);
        }

        // Runs once per shape: object1 becomes null when the previous shape is destroyed
        // elsewhere, and generate holds the spawn back until SetGen.
        if ((object1 == null) && (generate == true))
        {
            accelerate = false;
            if (launched)
            {
                // Asks GameProcess to judge the shape that just ended; skipped on the very first
                // spawn.
                process.GetComponent<GameProcess>().decision();
            }
            launched = true;
            // Range(0, 2) gives 0 (circle) or 1 (square). The no-repeat swap applies only while
            // tutgen1 is "true", which is also the default when the key is unset. Once level 1 is
            // won it is "false" and repeats may occur.
            int rnd = Random.Range(0, 2);
            if ((rnd == 0) && (currentObject.Equals("circle")) && (PlayerPrefs.GetString("tutgen1", "true").Equals("true")))
            {
                rnd = 1;
            }
            if ((rnd == 1) && (currentObject.Equals("square")) && (PlayerPrefs.GetString("tutgen1", "true").Equals("true")))
            {
                rnd = 0;
            }
            if (rnd == 0)
            {
                object1 = Instantiate(prefab1);
                test1 = cam.GetComponent<Camera>().backgroundColor;
                test2 = object1.GetComponent<SpriteRenderer>().color;
                // A white background gets the black sprite and a black one the white; any other
                // background leaves the prefab's own sprite.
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
            iterateCounter++;
            // Always true here, so speed rises on every spawn. Example from 4 with a step of
            // 0.1714: the first spawn gives 4.1714 and timeGen about 0.479. After ten steps speed
            // reaches the 5.714 cap.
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
            // With activeC or activeS at 1 (the default), the first two shapes fall at 0.5 and the
            // third snaps back to minSpeed. Trace: spawn 1 goes 4.17 to 0.5, spawn 2 goes 0.67 to
            // 0.5, spawn 3 goes 0.67 to minSpeed, spawn 4 is minSpeed + incSpeed. timeGen keeps
            // the value from before these overrides.
            if (figuresScore == 0 || figuresScore == 1)
            {
                if (PlayerPrefs.GetInt("activeC", 1) == 1 || PlayerPrefs.GetInt("activeS", 1) == 1)
                {
                    speed = 0.5f;
                }
            }
            if (figuresScore == 2)
            {
                speed = minSpeed;
            }
            if (object1 != null)
            {
                object1.GetComponent<Animator>().SetFloat("Speed", speed);
            }
            time = timeGen;
            generate = false;
            // A loss is acted on here only when the next shape spawns. When buffer13 is 13, a
            // higher score is saved as record13Level and the leaderboard is shown.
            if (lose == true)
            {
                if (process.GetComponent<GameProcess>().buffer13 != 13)
                {
                    // Outside mode 13 a loss only plays the end clip and returns to Select. win is
                    // not set, so the score checks below still run.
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
            // Normal levels: the goal is reached when score equals figuresMax exactly. Goals equal
            // to the level 12 or level 13 goal are left to those modes.
            if((process.GetComponent<GameProcess>().buffer13 != 12) && (process.GetComponent<GameProcess>().buffer13 != 13))
            {
                if (process.GetComponent<GameProcess>().score == (figuresMax) && win != true)
                {
                    if ((figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel12) && (figuresMax != process.GetComponent<GameProcess>().MaxFiguresLevel13))
                    {
                        Debug.Log ("level1win");
                        // Turning tutgen1 off stops the no-repeat rule on later plays; level 2 is
                        // then opened.
                        PlayerPrefs.SetString("tutgen1", "false");
                        dataKeeper.GetComponent<DataKeeper>().SaveOpenLevel (2);
                        // wasOpened is set only on the first clear, while no stars are stored yet.
                        if (PlayerPrefs.GetInt("levelStars1", 0) == 0)
                        {
                            PlayerPrefs.SetInt("wasOpened", 1);
                        }
                        // Stars are never lowered: diff 1 writes 1 only over 0 or 1 stored, diff 2
                        // writes 2 over anything below 3, and diff 3 always writes 3.
                        if ((PlayerPrefs.GetInt("diff", 1) == 1) && (PlayerPrefs.GetInt("levelStars1", 0) < 2))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (1, 1);
                        }
                        if ((PlayerPrefs.GetInt("diff", 1) == 2) && (PlayerPrefs.GetInt("levelStars1", 0) < 3))
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (1, 2);
                        }
                        if (PlayerPrefs.GetInt("diff", 1) == 3)
                        {
                            dataKeeper.GetComponent<DataKeeper>().SaveStarsCount (1, 3);
                        }
                        // win blocks both win branches on later spawns; the shape plays its "lose"
                        // clip before the delayed scene change.
                        win = true;
                        object1.GetComponent<Animator>().Play("lose");
                        StartCoroutine(OnWinTransition());
                    }
                }
            }
            else if (process.GetComponent<GameProcess>().buffer13 == 12)
            {
                // Mode 12 shares the goal test but records playingLevel 12, opens level 1 and
                // stores stars under level 12.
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
    /// Waits 3 seconds so the end clip can play, then returns to Select unless another transition
    /// already did.
    /// </summary>
    private IEnumerator OnWinTransition()
    {
        yield return new WaitForSeconds(3f);
        if (!loaded)
        {
            SceneManager.LoadScene("Select");
            loaded = true;
        }
    }

    private IEnumerator OnWin13Transition()
    {
        yield return new WaitForSeconds(3f);
        if (!loaded)
        {
            // Shows the leaderboard UI, then loads Select.
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            SceneManager.LoadScene("Select");
            loaded = true;
        }

    }
}
