/*
 * Runs one gameplay scene. Each frame, stateChecker reads the figure from the per-level generator
 * component that matches currentLevel and the gesture from the Gyroscop component. It then speeds
 * the figure on, marks state, or starts a loss. decision, which nothing in this class calls, turns
 * the state into a score point or a loss and resets the per-figure flags. A loss either freezes
 * time and opens the retry panel, or tells the active generator to lose. PlayerPrefs supply
 * difficulty, stored level and remaining retries. Stored levels 12 and 13 switch to modes that
 * cycle generators and, for 13, report to a Play Games leaderboard.
 */
using UnityEngine;
using UnityEngine.UI; //библиотека UI для изменения элементов UI через скрипт 
using UnityEngine.SceneManagement; //библиотека для работы с загрузкой уровней
using System.Collections; //библиотека коллекций 
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GameProcess : MonoBehaviour {
    /// <summary>
    /// Text that shows how many retries are left for the current mode.
    /// </summary>
    [SerializeField]
    private GameObject attempts;
    [SerializeField]
    private GameObject clicks;
    [SerializeField]
    private GameObject textTime;
    [SerializeField]
    private GameObject textScore, textScore2, textState, textWin;
    //Текущие параметры игры (базовые)
    public int score;
    /// <summary>
    /// Read from PlayerPrefs "diff"; maxFiguresDefinition adds 0, 10 or 20 figures to the target
    /// for values 1, 2 or 3.
    /// </summary>
    public int difficult = 1;
    /// <summary>
    /// Pre-start countdown in seconds. Update shows its integer part, shows "Go" once it drops
    /// below 1, and starts generation once it drops below 0. AdsYes sets it back to 4 to rerun the
    /// count after a retry.
    /// </summary>
    public float time = 4f;
    /// <summary>
    /// Either "correct" or "incorrect"; stateChecker writes it during a figure and decision reads
    /// it to award a point or handle a loss.
    /// </summary>
    public string state = "correct";
    /// <summary>
    /// Name of the figure on screen ("circle", "square" or "triangle"), copied from the active
    /// generator by GetCurrentObjects; AdsYes sets a single space so no figure branch matches until
    /// the next read.
    /// </summary>
    public string currentObject = "circle";
    /// <summary>
    /// Gesture name from Gyroscop.GetAction; decision resets it to the idle string after every
    /// figure.
    /// </summary>
    public string currentAction = "Бездействие";
    /// <summary>
    /// Scaled play time of this scene, so paused stretches with timeScale 0 add nothing; OnDestroy
    /// buckets it for analytics in endless mode.
    /// </summary>
    private float timeSession;

    [SerializeField]
    private GameObject UI;

    [SerializeField]
    private GameObject unity;
    [SerializeField]
    private GameObject pausePanel;
    public GameObject adsPanel;
    public GameObject googleAds;
    /// <summary>
    /// Latched true once a correct gesture or a loss was handled for the current figure; while
    /// false, stateChecker forces state to "incorrect", and decision clears it for the next figure.
    /// </summary>
    public bool correctFixate;
    
    /// <summary>
    /// Figure target for the current run; the counter shows score against it and reaching it plays
    /// the win animation.
    /// </summary>
    public int MaxFigures; //сколько фигур появляется
    /// <summary>
    /// Target used in the stored-level-12 mode; SetMaxLevel12 pushes it into every generator each
    /// frame in that mode.
    /// </summary>
    public int MaxFiguresLevel12 = 50; //сколько фигур появляется
    /// <summary>
    /// Target pushed to the generators in the stored-level-13 mode, where the counter shows "/∞"
    /// instead.
    /// </summary>
    public int MaxFiguresLevel13 = 100000000; //сколько фигур появляется

    [SerializeField]
    private GameObject objectGenerator; //генератор обьектов на карте
    [SerializeField]
    private GameObject accelerometer;

    [SerializeField]
    private GameObject dataKeeper;
    
    private bool one;     
    /// <summary>
    /// Set by the first correct decision; the triangle score animation in decision plays only from
    /// the second correct figure on.
    /// </summary>
    private bool firstLaunch;

    /// <summary>
    /// Makes SetPostAds run once after the countdown that follows a retry, instead of every frame.
    /// </summary>
    private bool oneGenerate;
    /// <summary>
    /// While true, a wrong gesture does not set state to "incorrect" and loseFunction takes none of
    /// its branches; decision clears it after each figure.
    /// </summary>
    public bool tutorialActive;
    /// <summary>
    /// Selects which of the twelve generator components every dispatch method touches; values
    /// outside 1 to 12 make those methods do nothing.
    /// </summary>
    public int currentLevel = 1;
    /// <summary>
    /// Latch so the win animation and the gyroscope shutdown happen only on the first frame score
    /// equals MaxFigures.
    /// </summary>
    private bool startWinAnim;

    [SerializeField]
    private GameObject coinsStatus, levelIcon; //кружочек напротив количетсва попыток
    /// <summary>
    /// Mode marker: 12 or 13 once Update reads that stored level, otherwise its serialized value;
    /// 13 selects endless icons, the endless attempts counter, "/∞" and leaderboard reports.
    /// </summary>
    public int buffer13;

    public GoogleAnalyticsV4 analytics;
    /// <summary>
    /// Set by AdsYes when a saved attempt is spent; after that a loss goes straight to the
    /// generator's lose path instead of offering another retry.
    /// </summary>
    public bool AdsWatched;
    /// <summary>
    /// Per-figure latch so only one loss is handled per figure; while set, stateChecker stops
    /// re-reading the figure and gesture.
    /// </summary>
    public bool firstCall;
    /// <summary>
    /// Records that a front tap on a circle came before any movement, which cancels the delayed
    /// circle-movement loss.
    /// </summary>
    public bool tapFirst;
    /// <summary>
    /// Frames counted since a circle movement was seen; stateChecker judges the movement after 12
    /// of them.
    /// </summary>
    public int recognizeCount;
    public bool recognizer;
    public float recognizeTime = 0.01f;
    /// <summary>
    /// Per-figure latch so a correct square or circle gesture accelerates the figure and plays the
    /// click only on its first frame.
    /// </summary>
    public bool changeSpeed;
    /// <summary>
    /// Set once in stored-level-12 mode; while true, Update runs level12switcher and pushes
    /// MaxFiguresLevel12 to the generators every frame.
    /// </summary>
    private bool switchEnable;
    /// <summary>
    /// Keeps a level switch from repeating on later frames with the same score; Update clears it as
    /// soon as score differs from previousLevel.
    /// </summary>
    public bool oneTime;
    public int previousLevel;
    private bool switchEnable13;
    public GameObject backgroundG;
    public int attemptsInEndless = 0;
    public int attemptsInCompany = 0;
    public float CompanyTimer = 0f;
    public float EndlessTimer = 0f;
    /// <summary>
    /// Edge detector for leaving the pause panel: it goes false while paused and true on the first
    /// unpaused frame, which arms timeForReswipe.
    /// </summary>
    public bool timeUp;
    /// <summary>
    /// Seconds left before the gyroscope is re-enabled after a pause ends. Starting from 0.1 it
    /// counts down in unpaused frames, then is parked at float.MaxValue.
    /// </summary>
    public float timeForReswipe;

    public GameObject obj1;

    private bool allowCheck;

    /// <summary>
    /// Guards both transition coroutines so the scene is loaded at most once even if one is started
    /// twice.
    /// </summary>
    private bool loaded;

    private System.DateTime dt1;
    private System.DateTime dt11;
    private System.DateTime dt2;
    /// <summary>
    /// Latch used with the stored level so mode 12 or 13 setup runs on one frame only.
    /// </summary>
    private bool modeChosen;

    /// <summary>
    /// Applies saved settings before the first frame. buffer13 still holds its serialized value
    /// here, because Update sets 12 or 13 only later. Unless that value is 13, the 1–12 icons and
    /// the campaign attempt count appear first. stateChecker swaps in the endless icons once
    /// buffer13 becomes 13.
    /// </summary>
    void Start ()
    {

        difficult = PlayerPrefs.GetInt("diff", 1);

        currentLevel = PlayerPrefs.GetInt("playingLevel", 1);

        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().mute = false;
        }

        // Both attempt counts default to 1 when nothing is saved; AdsYes decrements and saves
        // them.
        attemptsInCompany = PlayerPrefs.GetInt("attemptsInCompany", 1);
        attemptsInEndless = PlayerPrefs.GetInt("attemptsInEndless", 1);

        CompanyTimer = PlayerPrefs.GetFloat("CompanyTimer", 0f);
        EndlessTimer = PlayerPrefs.GetFloat("EndlessTimer", 0f);

        backgroundG = GameObject.Find("Main Camera/BackgroundUnder6Level");
        backgroundG.SetActive(false);

        if (buffer13 != 13)
        {
            print("init 1-12 icons");
            coinsStatus.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/psevdo_hole_2");
            levelIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/daily bonus/bonus_daily_1");
            // With no campaign attempts left the coin icon switches to the empty sprite at 80×70;
            // otherwise it stays the filled sprite at 90×80.
            if (attemptsInCompany == 0)
            {
                coinsStatus.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/psevdo_hole_1");
                coinsStatus.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 70f);
            }
            else
            {
                coinsStatus.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 80f);
            }
        }

        if (buffer13 != 13)
        {
            attempts.GetComponent<Text>().text = attemptsInCompany + "";
        }
        else
        {
            attempts.GetComponent<Text>().text = attemptsInEndless + "";
        }

    }

    /// <summary>
    /// Per-frame driver. It scales the UI, tunes gyroscope sensitivity to the figure, updates the
    /// counter and win state, runs the countdown and generator start, then calls stateChecker.
    /// After that it sets up and runs the mode 12/13 switchers and re-enables the gyroscope 0.1 s
    /// after a pause ends.
    /// </summary>
    void Update ()
    {
        if (UI != null)
        {
            // Scales the canvas so a 1280-pixel-tall screen uses factor 1; a 1920-pixel screen
            // gives 1920 / 1280 = 1.5.
            UI.GetComponent<CanvasScaler>().scaleFactor = (Screen.height / 1280.0f) * 1f;
        }

        timeSession += Time.deltaTime;

        // Square uses lower gyroscope thresholds (150/300) than triangle and circle (250/350), so
        // the movement it expects registers more easily.
        if (currentObject.Equals("square"))
        {
            accelerometer.GetComponent<Gyroscop>().sensitivity1 = 150;
            accelerometer.GetComponent<Gyroscop>().sensitivity2 = 300;
        }
        if (currentObject.Equals("triangle"))
        {
            accelerometer.GetComponent<Gyroscop>().sensitivity1 = 250;
            accelerometer.GetComponent<Gyroscop>().sensitivity2 = 350;
        }
        if (currentObject.Equals("circle"))
        {
            accelerometer.GetComponent<Gyroscop>().sensitivity1 = 250;
            accelerometer.GetComponent<Gyroscop>().sensitivity2 = 350;
        }

        
        // Analytics is looked up lazily because it lives on a different object. The event fires
        // only on the frame the lookup finds it, and only when the stored level is 13.
        if (analytics == null)
        {
            analytics = FindObjectOfType<GoogleAnalyticsV4>();

            if (analytics != null && PlayerPrefs.GetInt("playingLevel", 1) == 13) {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Реклама Unity")
                      .SetEventAction("Отказ"));
            }
        }


        
        // In campaign play this rewrites MaxFigures from the level table before the counter is
        // drawn. In modes 12 and 13 it does nothing, so MaxFigures keeps the generator's
        // figuresMax that stateChecker read last frame.
        maxFiguresDefinition();

        // The counter updates only while score is at most the target; past it the last text stays
        // on screen.
        if ((MaxFigures - score) >= 0)
        {
            if (buffer13 != 13)
            {
                textScore.GetComponent<Text>().text = score.ToString();
                textScore2.GetComponent<Text>().text = "/" + MaxFigures;
            }
            else {
                textScore.GetComponent<Text>().text = score.ToString();
                textScore2.GetComponent<Text>().text = "/∞";
            }
        }
        
        // The extra non-zero checks keep a zero target from counting as an instant win at score 0.
        if (MaxFigures == score && MaxFigures != 0 && MaxFiguresLevel12 != 0 && MaxFiguresLevel13 != 0 && !startWinAnim)
        {
            accelerometer.GetComponent<Gyroscop>().enabled = false;

            textWin.GetComponent<Animator>().Play("winAnimation");

            startWinAnim = true;
        }
        
        // Ad objects are looked up by name while they are missing, since the serialized references
        // can be empty.
        if (unity == null) {
            unity = GameObject.Find("unityAds");
        }
        if (googleAds == null)
        {
            googleAds = GameObject.Find("googleAds");
        }

        // Countdown from 4: after the first frame it reads 3, then 2 and 1. For the last second (0
        // ≤ time < 1) it shows "Go", and below 0 the text is hidden.
        time -= Time.deltaTime;
        textState.GetComponent<Text>().text = ((int)time).ToString();
        if ((int)time <= 0)
        {
            textState.GetComponent<Text>().text = "Go";
        }

        if (time < 0f)
        {

            // Without a retry used, the level's generator is enabled every frame after the
            // countdown, which is harmless because enabling is idempotent. After a retry the
            // generator is still enabled, so only its reset through SetPostAds is needed, and that
            // happens once.
            if (AdsWatched == false) {
                textState.GetComponent<Text>().enabled = false;
                generatorEnable();
            }
            else {

                if (oneGenerate == false)
                {
                    textState.GetComponent<Text>().enabled = false;
                    SetPostAds();
                    oneGenerate = true;
                }

            }
            
        }
        else
        {
            textState.GetComponent<Text>().enabled = true;
        }
        
        stateChecker();

        // The modeChosen latch makes this block and the next run only on the first frame that
        // reads the stored level, so currentLevel is seeded once and not reset every frame.
        if ((PlayerPrefs.GetInt("playingLevel", 1) == 12) && !modeChosen)
        {
            print("12 -> 1");

            // Marks mode 12 so the counter, the switcher and maxFiguresDefinition's skip all
            // apply; play starts on generator 5.
            buffer13 = 12;

            switchEnable = true;
            currentLevel = 5;
            modeChosen = true;
        }

        if ((PlayerPrefs.GetInt("playingLevel", 1) == 13) && !modeChosen)
        {

            print("13 -> 1");

            // Marks mode 13 (endless); play starts on generator 1 and the target becomes
            // MaxFiguresLevel13.
            buffer13 = 13;

            switchEnable13 = true;
            currentLevel = 1;
            modeChosen = true;
        }

        if (switchEnable)
        {
            level12switcher();
            SetMaxLevel12(MaxFiguresLevel12); //Класс изменения значения макс. количества уровня
        }

        if (switchEnable13)
        {
            level13switcher();
            SetMaxLevel12(MaxFiguresLevel13); //Класс изменения значения макс. количества уровня
        }

        // Once score moves past the score of the last switch, the switcher is re-armed for the
        // next multiple.
        if (score != previousLevel)
        {
            oneTime = false;
        }

        // While the pause panel is up the gyroscope stays off. On the first unpaused frame
        // timeForReswipe is set to 0.1, so gestures resume 0.1 s after unpausing rather than in
        // the same frame as the resume tap. At scene start the same path runs, so the gyroscope
        // turns on after 0.1 s.
        if (pausePanel.activeSelf)
        {
            accelerometer.GetComponent<Gyroscop>().enabled = false;
            timeUp = false;
        }
        else
        {
            if (!timeUp)
            {

                timeForReswipe = 0.1f;
                timeUp = true;

            }
        }

        if (!pausePanel.activeSelf)
        {
            timeForReswipe -= Time.deltaTime;
        }
        else {
            timeForReswipe = 0.1f;
        }

        if (timeForReswipe < 0)
        {
            accelerometer.GetComponent<Gyroscop>().enabled = true;
            // Spent until the next pause, so the disables at a win or a loss stay.
            timeForReswipe = float.MaxValue;
        }

    }
    
    /// <summary>
    /// In mode 12, every 5 points destroys the current figure and moves to the next generator.
    /// Levels go 5 to 11 and then loop over 7 to 11. Trace from level 5: score 5 gives 6, score 30
    /// gives 11, score 35 gives 12, which wraps to 7. All generators are disabled, the new one is
    /// reset with SetPostAds, then enabled, so only one generator runs.
    /// </summary>
    private void level12switcher() {

        if (score % 5 == 0 && score != 0 && !oneTime)
        {
            Object.DestroyImmediate(GameObject.FindGameObjectWithTag("figure"));
            print("call switcher");

            previousLevel = score;

            currentLevel++;
            if (currentLevel > 11)
            {
                currentLevel = 7;
            }
            disableGenerator();
            SetPostAds();
            generatorEnable();
            oneTime = true;

        }

    }

    /// <summary>
    /// Mode 13 counterpart of level12switcher, switching every 12 points from generator 1. Score 12
    /// gives 2, score 120 gives 11, score 132 wraps to 7.
    /// </summary>
    private void level13switcher()
    {

        if (score % 12 == 0 && score != 0 && !oneTime)
        {
            Object.DestroyImmediate(GameObject.FindGameObjectWithTag("figure"));
            print("call switcher");

            previousLevel = score;

            currentLevel++;
            if (currentLevel > 11)
            {
                currentLevel = 7;
            }
            disableGenerator();
            SetPostAds();
            generatorEnable();
            oneTime = true;

        }

    }

    /// <summary>
    /// Leaving endless mode any way other than Restart resets the stored level to 1, so the next
    /// scene load starts in campaign mode. Restart sets onRestart so the reload stays in endless
    /// mode.
    /// </summary>
    void OnDestroy() {

        if ((PlayerPrefs.GetInt("playingLevel", 1) == 13) && !onRestart) {
            PlayerPrefs.SetInt("playingLevel", 1);
        }

        // In endless mode, one analytics event is logged for the 15-second band that the session
        // time falls in.
        if (buffer13 == 13) {

            if (timeSession > 0 && timeSession < 15) {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Бесконечный уровень")
                      .SetEventAction("Время: 0 - 15 сек"));
            }
            if (timeSession > 15 && timeSession < 30)
            {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Бесконечный уровень")
                      .SetEventAction("Время: 15 - 30 сек"));
            }
            if (timeSession > 30 && timeSession < 45)
            {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Бесконечный уровень")
                      .SetEventAction("Время: 30 - 45 сек"));
            }
            if (timeSession > 45 && timeSession < 60)
            {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Бесконечный уровень")
                      .SetEventAction("Время: 45 - 60 сек"));
            }
            if (timeSession > 60 )
            {
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Бесконечный уровень")
                      .SetEventAction("Время: 60 > сек"));
            }
        }
    }
    
    public void stateChecker()
    {
        // While a loss is being handled outside the tutorial, the figure and gesture are frozen.
        // GetCurrentObjects also overwrites MaxFigures with the generator's figuresMax.
        if (!firstCall || tutorialActive) {
            GetCurrentObjects();
            currentAction = accelerometer.GetComponent<Gyroscop>().GetAction();
        }

        // Square figures need Gyroscop.stoper cleared every frame they are shown.
        if (currentObject.Equals("square"))
        {
            accelerometer.GetComponent<Gyroscop>().stoper = false;
        }

        // A figure starts each frame as "incorrect" until a correct gesture latches correctFixate.
        // For a triangle, state becomes "correct" again below whenever the current gesture is the
        // idle one. So a triangle passes only if the last gesture read is idle.
        if (!correctFixate)
        {
            state = "incorrect";
        }
        
        if (currentObject != null && currentAction != null)
        {
    
            if (currentObject.Equals("square") && currentAction.Equals("Движение"))
            {

                if (!changeSpeed) {
                    accelerateFigure();
                    clicks.GetComponent<Clicks>().playClick();
                    if (MaxFigures != score) //прибавка скора произошла не последней
                    {
                        textScore.GetComponent<Animator>().Play("score");
                    }
                }

                // The latches keep state "correct" on later frames of this figure and block a
                // second acceleration.
                correctFixate = true;
                state = "correct";
                changeSpeed = true;

            }

            if (currentObject.Equals("triangle") && currentAction.Equals("Бездействие"))
            {
                state = "correct";
            }

            if (currentObject.Equals("circle") && currentAction.Equals("Тап спереди")) //Если нажали спереди при круге
            {
               

                if (!changeSpeed)
                {
                    clicks.GetComponent<Clicks>().playClick();
                    accelerateFigure();
                    if (MaxFigures != score) //прибавка скора произошла не последней
                    {
                        textScore.GetComponent<Animator>().Play("score");
                    }
                }

                correctFixate = true;
                state = "correct";
                changeSpeed = true;

            }

            // Wrong-gesture losses: moving or tapping on a triangle, or tapping on a square. Each
            // requires firstCall false, so only one loss per figure. Each also requires score to
            // differ from all three targets, so the figure after the target was reached cannot
            // lose. In the tutorial the sound still plays but loseFunction takes no branch.
            if (currentObject.Equals("triangle") && currentAction.Equals("Движение") && !firstCall && score != MaxFigures && score != MaxFiguresLevel12 && score != MaxFiguresLevel13)
            {
                print("incorrect called from triangle move");
                if (!tutorialActive)
                {
                    state = "incorrect";
                }
                gameObject.GetComponent<AudioSource>().Play();
                correctFixate = true;
                loseFunction();
                firstCall = true;
            }

            if (currentObject.Equals("triangle") && currentAction.Equals("Тап спереди") && !firstCall && score != MaxFigures && score != MaxFiguresLevel12 && score != MaxFiguresLevel13)
            {
                print("incorrect called from triangle tap");
                if (!tutorialActive)
                {
                    state = "incorrect";
                }
                gameObject.GetComponent<AudioSource>().Play();
                correctFixate = true;
                loseFunction();
                firstCall = true;
            }

            if (currentObject.Equals("square") && currentAction.Equals("Тап спереди") && !firstCall && score != MaxFigures && score != MaxFiguresLevel12 && score != MaxFiguresLevel13)
            {
                print("incorrect called from circle");
                if (!tutorialActive)
                {
                    state = "incorrect";
                }
                gameObject.GetComponent<AudioSource>().Play();
                correctFixate = true;
                loseFunction();
                firstCall = true;
            }
            
            if (currentAction.Equals("Тап спереди") && currentObject.Equals("circle") && !tapFirst)
            {
                print("Tap first registred");
                tapFirst = true;
            }

            // A circle movement is not judged at once: it starts a 12-frame wait so a front tap
            // that follows can still set tapFirst and win.
            if (!tapFirst && currentObject.Equals("circle") && currentAction.Equals("Движение") && !recognizer)
            {
                recognizer = true;
                recognizeCount = 0;
            }

            // The count advances once per stateChecker call, which Update makes once per frame.
            // Movement seen on frame 0 counts frames 0 to 11, and on frame 12 the loss fires if
            // there is still no tap and the gesture is still movement. The decision rests on
            // recognizeCount, not recognizeTime.
            if (recognizer == true)
            {
                if (recognizeCount < 12)
                {
                    recognizeTime -= Time.deltaTime;
                    recognizeCount++;
                }
                else
                {

                    if (!tapFirst && currentObject.Equals("circle") && currentAction.Equals("Движение") && !firstCall && score != MaxFigures && score != MaxFiguresLevel12 && score != MaxFiguresLevel13)
                    {
                        print(currentAction);
                        print("incorrect called from square");
                        if (!tutorialActive)
                        {
                            state = "incorrect";
                        }
                        gameObject.GetComponent<AudioSource>().Play();
                        correctFixate = true;
                        loseFunction();
                        firstCall = true;
                    }

                    recognizer = false;
                }
            }

        }

        // Endless icons are set up once, latched by onebuf13. This runs a frame after Update first
        // sets buffer13 to 13. The level icon is resized and moved 36 units right, and an
        // empty-attempts state uses the 80×70 empty sprite.
        if (buffer13 == 13 && !onebuf13) {
            print("init 13 icons");
            coinsStatus.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/psevdo_hole_3");
            levelIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/daily bonus/bonus_daily_2");
            levelIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(144f, 88f);
            levelIcon.transform.position = new Vector2(levelIcon.transform.position.x + 36f, levelIcon.transform.position.y);
            coinsStatus.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 62f);
            if (attemptsInEndless == 0)
            {
                coinsStatus.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/psevdo_hole_1");
                coinsStatus.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 70f);
            }
            attempts.GetComponent<Text>().text = attemptsInEndless + "";
            onebuf13 = true;
        }
    }

    bool onebuf13;
    bool shift;
    /// <summary>
    /// Set by loseFunction and cleared by AdsYes; while true, decision skips the triangle score
    /// animation.
    /// </summary>
    bool notplayanim;
    
    /// <summary>
    /// Ends one figure. It awards a point or handles an incorrect result, then resets every
    /// per-figure flag for the next one. The incorrect check must come before the resets because it
    /// reads firstCall, which is still set if stateChecker already handled the loss. Square and
    /// circle animate the score in stateChecker, so only triangle animates here.
    /// </summary>
    public void decision()
    {

        if (state.Equals("correct"))
        {
            AddScore();
            if (firstLaunch && currentObject.Equals("triangle") && notplayanim == false)
            {
                textScore.GetComponent<Animator>().Play("score");
            }

            firstLaunch = true;
        }

        if (state.Equals("incorrect") && !firstCall)
        {
            print("incorrect called from decision");
            gameObject.GetComponent<AudioSource>().Play();
            loseFunction();
            firstCall = true;   
        }

        currentAction = "Бездействие";
        firstCall = false;
        changeSpeed = false;
        tapFirst = false;

        tutorialActive = false;
        correctFixate = false;

    }


    /// <summary>
    /// Picks the loss path. If a retry was already used, or the device is offline, the loss is
    /// final: the endless score goes to the leaderboard, the counter turns red, the fail animation
    /// plays and the generator loses. Otherwise callAds freezes time and shows the retry panel.
    /// Tutorial figures take no path at all.
    /// </summary>
    public void loseFunction()
    {
        notplayanim = true;

        if (AdsWatched == true)
        {
            if (tutorialActive == false)
            {

                if (buffer13 == 13)
                {
                    Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                    {
                    });
                }

                textScore2.GetComponent<Text>().color = new Color32(255, 0, 0, 255);
                textScore.GetComponent<Animator>().Play("fail");

                SetLoseForGenerators();

            }
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (tutorialActive == false)
                {
                    if (buffer13 == 13)
                    {
                        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                        {
                        });
                    }

                    textScore2.GetComponent<Text>().color = new Color32(255, 0, 0, 255);
                    textScore.GetComponent<Animator>().Play("fail");
                    SetLoseForGenerators();
                }
                
                
            }
            else
            {

                if (tutorialActive == false) {
                    callAds(); 
                
                }

            }
        }
    }

    /// <summary>
    /// Toggles pause by switching timeScale between 1 and 0 with the panel. It is ignored while the
    /// ad panel is open, since that panel manages timeScale itself. Every press counts toward
    /// adsController.countADS, as do the other navigation buttons.
    /// </summary>
    public void Pause() {

        googleAds.GetComponent<adsController>().countADS += 1;

        if (Time.timeScale == 1)
        {
            if (adsPanel.activeSelf == false) {
                Time.timeScale = 0f;
                pausePanel.SetActive(true);
            }

        }
        else
        {
            if (adsPanel.activeSelf == false) {
                Time.timeScale = 1f;
                pausePanel.SetActive(false);
            }
        }
    }

    public void Resume()
    {
        googleAds.GetComponent<adsController>().countADS += 1;
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
    }

    private bool onRestart;

    /// <summary>
    /// Reloads the same scene, so this component's state starts fresh while PlayerPrefs values
    /// carry over; timeScale is restored first because it persists across scene loads.
    /// </summary>
    public void Restart()
    {
        googleAds.GetComponent<adsController>().countADS += 1;
        onRestart = true;
        Time.timeScale = 1f;
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Going home always leaves endless mode by resetting the stored level to 1.
    /// </summary>
    public void Home()
    {
        googleAds.GetComponent<adsController>().countADS += 1;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("playingLevel", 1);
        SceneManager.LoadScene("Startscreen 2");
    }

    /// <summary>
    /// Sends the endless score to the leaderboard and asks adsController to show an ad; the scene
    /// changes to Select only when adsController.ads is odd after that call.
    /// </summary>
    public void Back()
    {
        googleAds.GetComponent<adsController>().countADS += 1;

        if (buffer13 == 13)
        {
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
            });
        }

        googleAds.GetComponent<adsController>().ShowAds("Game");
        if (googleAds.GetComponent<adsController>().ads % 2 != 0)
        {
            Time.timeScale = 1f;
            SceneManager.LoadScene("Select");
        }
    }

    /// <summary>
    /// This is called when the retry offer is refused. Marathon mode leaves at once. Endless mode
    /// saves a higher score as the record, plays the figure's lose animation and leaves after 3 s.
    /// </summary>
    public void AdsNo()
    {
        analytics.LogEvent(new EventHitBuilder()
              .SetEventCategory("Реклама Unity")
              .SetEventAction("Отказ"));

        googleAds.GetComponent<adsController>().countADS += 1;
        // Time must run again because callAds froze it; WaitForSeconds in OnWin13Transition uses
        // scaled time and would never finish at timeScale 0.
        Time.timeScale = 1f;
        adsPanel.SetActive(false);

        if (buffer13 != 13)
        {
            SceneManager.LoadScene("Select");
        }
        else {
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
            });
            print("level13close");

            dataKeeper.GetComponent<DataKeeper>().SaveEndlessRecord(score);

            GameObject.FindGameObjectWithTag("figure").GetComponent<Animator>().Play("lose");
            StartCoroutine(OnWin13Transition());
        }
    }

    /// <summary>
    /// Accepts a retry. It clears the lost figure and the generator's figure name so stateChecker
    /// cannot read the old one. With no saved attempts it only shows a Unity ad, leaving time
    /// frozen and the panel open. Otherwise it spends one attempt: time resumes, the 4-second
    /// countdown restarts and AdsWatched is set, so Update resets the generator once when the count
    /// ends.
    /// </summary>
    public void AdsYes()
    {
        notplayanim = false;

        accelerometer.GetComponent<Gyroscop>().enabled = true;

        textScore.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        textScore2.GetComponent<Text>().color = new Color32(255, 255, 255, 255);

        GameObject killObject = GameObject.FindGameObjectWithTag("figure");
        Destroy(killObject);

        state = "correct";

        currentObject = " ";
        ClearCurrentObjects();

        currentAction = "Бездействие";

        if (buffer13 != 13)
        {
            if (attemptsInCompany == 0)
            {
                unity.GetComponent<unityAds>().ShowAd();
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Реклама Unity")
                      .SetEventAction("Просмотрели"));
            }
            else
            {
                firstCall = false;
                Time.timeScale = 1;
                accelerometer.GetComponent<Gyroscop>().enabled = true;
                AdsWatched = true;
                time = 4f;
                adsPanel.SetActive(false);
            }
        }
        else
        {
            if (attemptsInEndless == 0)
            {
                unity.GetComponent<unityAds>().ShowAd();
                analytics.LogEvent(new EventHitBuilder()
                      .SetEventCategory("Реклама Unity")
                      .SetEventAction("Просмотрели"));
            }
            else
            {
                firstCall = false;
                Time.timeScale = 1;
                accelerometer.GetComponent<Gyroscop>().enabled = true;
                AdsWatched = true;
                time = 4f;
                adsPanel.SetActive(false);
            }
        }


        // The mode's counter is decremented but never below 0, then saved; with 0 attempts the
        // saved value stays 0.
        googleAds.GetComponent<adsController>().countADS += 1;
        if (buffer13 != 13)
        {
            if (attemptsInCompany > 0)
            {
                attemptsInCompany--;
            }
            PlayerPrefs.SetInt("attemptsInCompany", attemptsInCompany);
        }
        else {
            if (attemptsInEndless > 0)
            {
                attemptsInEndless--;
            }
            PlayerPrefs.SetInt("attemptsInEndless", attemptsInEndless);
        }
        
    }

    /// <summary>
    /// Gives the lose animation 3 seconds of scaled time, then opens the leaderboard and returns to
    /// Select once.
    /// </summary>
    IEnumerator OnWin13Transition(){
        yield return new WaitForSeconds(3);
        
        if(!loaded) {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            SceneManager.LoadScene("Select");
            loaded = true;
        }
     

    }
    
    /// <summary>
    /// Campaign target table: levels 1–2 need 10, levels 3–7 need 20 and levels 8–11 need 30.
    /// Difficulty 2 adds 10 and difficulty 3 adds 20, so level 8 on difficulty 3 gives 30 + 20 =
    /// 50. For levels 1–11 the table value is reassigned each frame first, so the bonus does not
    /// build up.
    /// </summary>
    void maxFiguresDefinition()
    {

        if (buffer13 != 13 && buffer13 != 12)
        {
            if (currentLevel == 1)
            {
                MaxFigures = 10;
            }
            if (currentLevel == 2)//Level 2
            {
                MaxFigures = 10;
            }
            if (currentLevel == 3)//Level 3
            {
                MaxFigures = 20;
            }
            if (currentLevel == 4)//Level 4
            {
                MaxFigures = 20;
            }
            if (currentLevel == 5)//Level 5
            {
                MaxFigures = 20;
            }
            if (currentLevel == 6)//Level 6
            {
                MaxFigures = 20;
            }
            if (currentLevel == 7)//Level 7
            {
                MaxFigures = 20;
            }
            if (currentLevel == 8)//Level 8
            {
                MaxFigures = 30;
            }
            if (currentLevel == 9)//Level 9
            {
                MaxFigures = 30;
            }
            if (currentLevel == 10)//Level 10
            {
                MaxFigures = 30;
            }
            if (currentLevel == 11)//Level 11
            {
                MaxFigures = 30;
            }
            if (currentLevel == 12)//Level 12
            {
                MaxFiguresLevel12 = 50;
            }

            if (difficult == 2)
            {
                MaxFigures = MaxFigures + 10;
                MaxFiguresLevel12 = MaxFiguresLevel12 + 10;
            }
            if (difficult == 3)
            {
                MaxFigures = MaxFigures + 20;
                MaxFiguresLevel12 = MaxFiguresLevel12 + 20;
            }

        }

    }

    /// <summary>
    /// Handles the Escape key (the Android back button) only in the "Game" scene: reports the
    /// endless score, asks for an ad, and goes to Select when adsController.ads is odd.
    /// </summary>
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name.Equals("Game")) { //Если находимся в игре
                if (buffer13 == 13)
                {
                    Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                    {
                    });
                }
                googleAds.GetComponent<adsController>().ShowAds("Game");
                if (googleAds.GetComponent<adsController>().ads % 2 != 0)
                {
                    SceneManager.LoadScene("Select");
                }
            }
        }
    }
    
    /// <summary>
    /// Waits 3 seconds of scaled time, shows a Google ad and loads Select at most once, guarded by
    /// loaded.
    /// </summary>
    IEnumerator OnLoseTransition()
    {
        yield return new WaitForSeconds(3);

        if (!loaded)
        {
            googleAds.GetComponent<adsController>().ShowGoogleAds();
            SceneManager.LoadScene("Select");
            loaded = true;
        }

        
    }
    
    /// <summary>
    /// Turns off all twelve generators so that the following generatorEnable leaves exactly one
    /// running.
    /// </summary>
    void disableGenerator() {

        objectGenerator.GetComponent<ObjectGenerator>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel2>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel3>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel4>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel5>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel6>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel7>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel8>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel9>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratorLevel10>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratoLevel11>().enabled = false;
        objectGenerator.GetComponent<ObjectGeneratoLevel12>().enabled = false;

    }

    /// <summary>
    /// Enables only the generator for currentLevel and leaves the others as they are; callers that
    /// switch levels run disableGenerator first.
    /// </summary>
    void generatorEnable()
    {

        if (currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().enabled = true;
        }
        if (currentLevel == 2)//Level 2
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().enabled = true;
        }
        if (currentLevel == 3)//Level 3
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().enabled = true;
        }
        if (currentLevel == 4)//Level 4
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().enabled = true;
        }
        if (currentLevel == 5)//Level 5
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().enabled = true;
        }
        if (currentLevel == 6)//Level 6
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().enabled = true;
        }
        if (currentLevel == 7)//Level 7
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().enabled = true;
        }
        if (currentLevel == 8)//Level 8
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().enabled = true;
        }
        if (currentLevel == 9)//Level 9
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().enabled = true;
        }
        if (currentLevel == 10)//Level 10
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().enabled = true;
        }
        if (currentLevel == 11)//Level 11
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().enabled = true;
        }
        if (currentLevel == 12)//Level 12
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().enabled = true;
        }

    }

    /// <summary>
    /// Tells the active generator to speed up its figure after a correct gesture; it covers levels
    /// 1 to 11, so other currentLevel values change nothing.
    /// </summary>
    void accelerateFigure()
    {
        if (currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().accelerate = true;
        }
        if (currentLevel == 2)//Level 2
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().accelerate = true;
        }
        if (currentLevel == 3)//Level 3
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().accelerate = true;
        }
        if (currentLevel == 4)//Level 4
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().accelerate = true;
        }
        if (currentLevel == 5)//Level 5
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().accelerate = true;
        }
        if (currentLevel == 6)//Level 6
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().accelerate = true;
        }
        if (currentLevel == 7)//Level 7
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().accelerate = true;
        }
        if (currentLevel == 8)//Level 8
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().accelerate = true;
        }
        if (currentLevel == 9)//Level 9
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().accelerate = true;
        }
        if (currentLevel == 10)//Level 10
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().accelerate = true;
        }
        if (currentLevel == 11)//Level 11
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().accelerate = true;
        }
        
    }
    
    
    /// <summary>
    /// The gyroscope is switched off first so no further gesture is read while the active generator
    /// plays its loss.
    /// </summary>
    void SetLoseForGenerators()
    {
        accelerometer.GetComponent<Gyroscop>().enabled = false;

        if (currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().SetLose();
        }
        if (currentLevel == 2)//Level 2
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().SetLose();
        }
        if (currentLevel == 3)//Level 3
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().SetLose();
        }
        if (currentLevel == 4)//Level 4
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().SetLose();
        }
        if (currentLevel == 5)//Level 5
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().SetLose();
        }
        if (currentLevel == 6)//Level 6
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().SetLose();
        }
        if (currentLevel == 7)//Level 7
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().SetLose();
        }
        if (currentLevel == 8)//Level 8
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().SetLose();
        }
        if (currentLevel == 9)//Level 9
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().SetLose();
        }
        if (currentLevel == 10)//Level 10
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().SetLose();
        }
        if (currentLevel == 11)//Level 11
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().SetLose();
        }
        if (currentLevel == 12)//Level 12
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().SetLose();
        }
    }
    
    /// <summary>
    /// Freezes gameplay for the retry offer: gestures off, timeScale 0, ad panel shown; AdsYes or
    /// AdsNo undo it.
    /// </summary>
    void callAds() {
        accelerometer.GetComponent<Gyroscop>().enabled = false;
        Time.timeScale = 0f;
        adsPanel.SetActive(true);
    }
    
    /// <summary>
    /// Reads the active generator's figure name and figuresMax; in modes 12 and 13 that figuresMax
    /// is the value SetMaxLevel12 pushed this frame.
    /// </summary>
    void GetCurrentObjects()
    {
        if (currentLevel == 1)
        {
            currentObject = objectGenerator.GetComponent<ObjectGenerator>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGenerator>().figuresMax;
        }
        if (currentLevel == 2)//Level 2
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel2>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel2>().figuresMax;
        }
        if (currentLevel == 3)//Level 3
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel3>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel3>().figuresMax;
        }
        if (currentLevel == 4)//Level 4
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel4>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel4>().figuresMax;
        }
        if (currentLevel == 5)//Level 5
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel5>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel5>().figuresMax;
        }
        if (currentLevel == 6)//Level 6
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel6>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel6>().figuresMax;
        }
        if (currentLevel == 7)//Level 7
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel7>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel7>().figuresMax;
        }
        if (currentLevel == 8)//Level 8
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel8>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel8>().figuresMax;
        }
        if (currentLevel == 9)//Level 9
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel9>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel9>().figuresMax;
        }
        if (currentLevel == 10)//Level 10
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratorLevel10>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratorLevel10>().figuresMax;
        }
        if (currentLevel == 11)//Level 11
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratoLevel11>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratoLevel11>().figuresMax;
        }
        if (currentLevel == 12)//Level 12
        {
            currentObject = objectGenerator.GetComponent<ObjectGeneratoLevel12>().currentObject;
            MaxFigures = objectGenerator.GetComponent<ObjectGeneratoLevel12>().figuresMax;
        }
        

    }
    
    /// <summary>
    /// Resets the active generator for a fresh run: not launched, speed 1, then SetGen. Update
    /// calls it once after a retry countdown, and the switchers call it for the newly chosen level.
    /// </summary>
    public void SetPostAds()
    {
        
        if (currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().launched = false;
            objectGenerator.GetComponent<ObjectGenerator>().speed = 1f;
            objectGenerator.GetComponent<ObjectGenerator>().SetGen();
        }
        if (currentLevel == 2)//Level 2
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().SetGen();
        }
        if (currentLevel == 3)//Level 3
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().SetGen();
        }
        if (currentLevel == 4)//Level 4
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().SetGen();
        }
        if (currentLevel == 5)//Level 5
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().SetGen();
        }
        if (currentLevel == 6)//Level 6
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().SetGen();
        }
        if (currentLevel == 7)//Level 7
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().SetGen();
        }
        if (currentLevel == 8)//Level 8
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().SetGen();
        }
        if (currentLevel == 9)//Level 9
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().SetGen();
        }
        if (currentLevel == 10)//Level 10
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().SetGen();
        }
        if (currentLevel == 11)//Level 11
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().SetGen();
        }
        if (currentLevel == 12)//Level 12
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().launched = false;
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().speed = 1f;
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().SetGen();
        }
    }

    /// <summary>
    /// Empties the active generator's figure name so the next GetCurrentObjects cannot match the
    /// destroyed figure.
    /// </summary>
    void ClearCurrentObjects()
    {

        if (currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().currentObject = string.Empty;
        }
        if (currentLevel == 2)//Level 2
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().currentObject = string.Empty;
        }
        if (currentLevel == 3)//Level 3
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().currentObject = string.Empty;
        }
        if (currentLevel == 4)//Level 4
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().currentObject = string.Empty;
        }
        if (currentLevel == 5)//Level 5
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().currentObject = string.Empty;
        }
        if (currentLevel == 6)//Level 6
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().currentObject = string.Empty;
        }
        if (currentLevel == 7)//Level 7
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().currentObject = string.Empty;
        }
        if (currentLevel == 8)//Level 8
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().currentObject = string.Empty;
        }
        if (currentLevel == 9)//Level 9
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().currentObject = string.Empty;
        }
        if (currentLevel == 10)//Level 10
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().currentObject = string.Empty;
        }
        if (currentLevel == 11)//Level 11
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().currentObject = string.Empty;
        }
        if (currentLevel == 12)//Level 12
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().currentObject = string.Empty;
        }
    }

    /// <summary>
    /// Writes one target into all twelve generators, so a level switch in modes 12 and 13 keeps the
    /// same target; Update calls it every frame in those modes.
    /// </summary>
    void SetMaxLevel12(int max)
    {

        objectGenerator.GetComponent<ObjectGenerator>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel2>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel3>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel4>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel5>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel6>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel7>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel8>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel9>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratorLevel10>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratoLevel11>().figuresMax = max;
        objectGenerator.GetComponent<ObjectGeneratoLevel12>().figuresMax = max;

    }

    /// <summary>
    /// Passes one speed value to all twelve generators through their SetSpeed methods.
    /// </summary>
    void SetSpeedToGenerators(float sp)
    {
        objectGenerator.GetComponent<ObjectGenerator>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel2>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel3>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel4>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel5>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel6>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel7>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel8>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel9>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratorLevel10>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratoLevel11>().SetSpeed(sp);
        objectGenerator.GetComponent<ObjectGeneratoLevel12>().SetSpeed(sp);
    }




    public void AddScore()
    {
        score++;
    }

    public void DecScore()
    {
        score--;
    }

    /// <summary>
    /// Extends the countdown by 10 seconds: with time at 2 it becomes 12, so the start is pushed
    /// back by ten more visible counts.
    /// </summary>
    public void AddTime()
    {
        time += 10f;
    }

    public void DecTime()
    {
        time -= 10f;
    }
}
