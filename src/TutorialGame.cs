/*
 * Runs one-time tutorial pop-ups for the three figures. A tutorial*On call shows the window, sets
 * the level's generator speed to 0 and records in PlayerPrefs that the pop-up was shown. While the
 * window's Image is enabled, Update calls tutorialOff each frame to compare
 * GameProcess.currentObject and currentAction with the expected input. A correct input hides the
 * window and sets the speed back to 2, and a wrong one replays the text animation. For the
 * triangle, idleness instead starts a two-second timer that Update counts down before triangleOff
 * closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGame : MonoBehaviour
{
    [SerializeField] 
    private GameObject window;

    [SerializeField] 
    private GameObject text;

    [SerializeField]
    private GameObject image;

    [SerializeField]
    private GameObject image2;

    [SerializeField]
    private GameObject process;

    public GameObject objectGenerator;

    /// <summary>
    /// Gates for the three pop-ups, where 1 means not yet shown. Start sets each to 0 when its
    /// PlayerPrefs key already holds 0, and a missing key reads as 1.
    /// </summary>
    public int activeC =1;
    public int activeT = 1;
    public int activeS = 1;

    private int currentLevel;

    /// <summary>
    /// Set by tutorialOff when the triangle is current and the player is idle. While it is true,
    /// Update counts triangleTime down and then calls triangleOff.
    /// </summary>
    public bool triangle;
    public float triangleTime = -2;

    void Start()
    {
        if (PlayerPrefs.GetInt("activeC", 1) == 0)
        {
            activeC = 0;
        }

        if (PlayerPrefs.GetInt("activeT", 1) == 0)
        {
            activeT = 0;
        }

        if (PlayerPrefs.GetInt("activeS", 1) == 0)
        {
            activeS = 0;
        }
    }

    void Update()
    {
        // References are resolved by hierarchy path on every frame where they are still null, so
        // empty Inspector fields are filled once the objects exist.
        if (window == null)
        {
            window = GameObject.Find("Canvas/TutorialWindow");
        }

        if (text == null)
        {
            text = GameObject.Find("Canvas/TutorialWindow/tutorialText");
        }

        if (image == null)
        {
            image = GameObject.Find("Canvas/TutorialWindow/tutorialImage");
        }

        if (image2 == null)
        {
            image2 = GameObject.Find("Canvas/TutorialWindow/tutorialImage2");
        }

        if (process == null)
        {
            process = GameObject.Find("GameProcess");
        }

        if (objectGenerator == null)
        {
            objectGenerator = GameObject.Find("ObjectsGenerator");
        }

        if(triangle == true)
        {
            // tutorialOff sets the time to 2, and this branch subtracts each frame's duration,
            // about 120 frames at 60 fps. The else branch then calls triangleOff and clears the
            // flag, so it fires once per timer.
            if(triangleTime > 0)
            {
                triangleTime -= Time.deltaTime;
            }
            else
            {
                triangleOff();
                triangle = false;
            }
        }

        // The enabled Image is the only marker of an open tutorial, so tutorialOff runs on every
        // frame the window is shown and on no other.
        if (window.GetComponent<Image>().enabled == true)
        {
            tutorialOff();
        }
    }

    /// <summary>
    /// Gated by activeS, this shows image, hides image2 and uses the "squareTutorial" text. Only
    /// the PlayerPrefs key becomes 0 here; the field stays 1 until Start runs again, so a second
    /// call in the same session shows the pop-up again.
    /// </summary>
    public void tutorialCircleOn()
    {
        if (activeS == 1)
        {
            // This marks GameProcess as in tutorial and sets generator speed to 0 before the
            // window appears. The closing paths in triangleOff and tutorialOff undo both.
            process.GetComponent<GameProcess>().tutorialActive = true;
            Debug.Log("squareActTut");
            SetSpeed(0);
            window.GetComponent<Image>().enabled = true;
            text.GetComponent<Text>().enabled = true;
            image.GetComponent<Image>().enabled = true;
            image2.GetComponent<Image>().enabled = false;
            PlayerPrefs.SetInt("activeS", 0);
            text.GetComponent<Text>().text = Localizator.GetTextValue("squareTutorial");
        }
    }

    /// <summary>
    /// Same sequence as tutorialCircleOn, but gated by activeC, showing image2 instead of image and
    /// the "circleTutorial" text.
    /// </summary>
    public void tutorialSquareOn()
    {
            if (activeC == 1)
            {
            process.GetComponent<GameProcess>().tutorialActive = true;
            SetSpeed(0);
                window.GetComponent<Image>().enabled = true;
                text.GetComponent<Text>().enabled = true;
                image.GetComponent<Image>().enabled = false;
                image2.GetComponent<Image>().enabled = true;
                PlayerPrefs.SetInt("activeC", 0);
                text.GetComponent<Text>().text = Localizator.GetTextValue("circleTutorial");
            }
    }
    /// <summary>
    /// Gated by activeT. It leaves both images as they were and shows only the window and the
    /// "triangleTutorial" text.
    /// </summary>
    public void tutorialTriangleOn()
    {
            if (activeT == 1)
            {
            process.GetComponent<GameProcess>().tutorialActive = true;
            Debug.Log("triangleActTut");
            SetSpeed(0);
                window.GetComponent<Image>().enabled = true;
                text.GetComponent<Text>().enabled = true;
                PlayerPrefs.SetInt("activeT", 0);
                text.GetComponent<Text>().text = Localizator.GetTextValue("triangleTutorial");
            }
    }

    public void triangleOff()
    {
        // Does nothing unless the triangle is still the current object, so a timer that runs out
        // after the figure changed leaves the window open.
        if ((process.GetComponent<GameProcess>().currentObject).Equals("triangle"))
        {
            process.GetComponent<GameProcess>().tutorialActive = false;
            Debug.Log("tri off");
            SetSpeed(2);
            window.GetComponent<Image>().enabled = false;
            text.GetComponent<Text>().enabled = false;
            image.GetComponent<Image>().enabled = false;
            image2.GetComponent<Image>().enabled = false;
        }   
    }

    public void tutorialOff()
    {

        // The square expects "Движение" and the circle expects "Тап спереди". The other of those
        // two replays the text animation as a hint, and any other action leaves the window open
        // without feedback.
        if ((process.GetComponent<GameProcess>().currentObject).Equals("square"))
        {
            if ((process.GetComponent<GameProcess>().currentAction).Equals("Движение"))
            {
                process.GetComponent<GameProcess>().tutorialActive = false;
                Debug.Log("Move getted");
                SetSpeed(2);
                window.GetComponent<Image>().enabled = false;
                text.GetComponent<Text>().enabled = false;
                image.GetComponent<Image>().enabled = false;
                image2.GetComponent<Image>().enabled = false;
            }

            if ((process.GetComponent<GameProcess>().currentAction).Equals("Тап спереди"))
            {
                text.GetComponent<Animator>().Play("animateTextTutorial");
            }
        }

        if ((process.GetComponent<GameProcess>().currentObject).Equals("circle"))
        {
            if ((process.GetComponent<GameProcess>().currentAction).Equals("Тап спереди"))
            {
                process.GetComponent<GameProcess>().tutorialActive = false;
                Debug.Log("Tap getted");
                SetSpeed(2);
                window.GetComponent<Image>().enabled = false;
                text.GetComponent<Text>().enabled = false;
                image.GetComponent<Image>().enabled = false;
                image2.GetComponent<Image>().enabled = false;
            }

            if ((process.GetComponent<GameProcess>().currentAction).Equals("Движение"))
            {
                text.GetComponent<Animator>().Play("animateTextTutorial");
            }
        }

        if ((process.GetComponent<GameProcess>().currentObject).Equals("triangle"))
        {
            // Idleness starts the two-second timer instead of closing at once, and the triangle
            // flag stops later idle frames from restarting it. A non-idle action replays the
            // animation but leaves a running timer alone.
            if ((process.GetComponent<GameProcess>().currentAction).Equals("Бездействие"))
            {
                if(triangle == false)
                {
                    Debug.Log("tri time start");
                    triangleTime = 2;
                    triangle = true;   
                }
            }

            else
            {
                     text.GetComponent<Animator>().Play("animateTextTutorial");
            }
        }
    }

    /// <summary>
    /// Writes s to the speed of the generator component matching PlayerPrefs "playingLevel"
    /// (default 1). Each level from 1 to 12 has its own component type, and any other value changes
    /// nothing.
    /// </summary>
    private void SetSpeed(float s)
    {
        currentLevel = PlayerPrefs.GetInt("playingLevel", 1);
        if(currentLevel == 1)
        {
            objectGenerator.GetComponent<ObjectGenerator>().speed = s;
        }
        if(currentLevel == 2)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel2>().speed = s;
        }
        if(currentLevel == 3)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel3>().speed = s;
        }
        if (currentLevel == 4)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel4>().speed = s;
        }
        if (currentLevel == 5)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel5>().speed = s;
        }
        if (currentLevel == 6)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel6>().speed = s;
        }
        if (currentLevel == 7)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel7>().speed = s;
        }
        if (currentLevel == 8)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel8>().speed = s;
        }
        if (currentLevel == 9)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel9>().speed = s;
        }
        if (currentLevel == 10)
        {
            objectGenerator.GetComponent<ObjectGeneratorLevel10>().speed = s;
        }
        if (currentLevel == 11)
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel11>().speed = s;
        }
        if (currentLevel == 12)
        {
            objectGenerator.GetComponent<ObjectGeneratoLevel12>().speed = s;
        }
    }
}
