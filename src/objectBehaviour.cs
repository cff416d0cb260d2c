/*
 * Attached to a spawned figure. Each frame it finds the camera, generator and GameProcess by name
 * and copies the figure name from the generator component for GameProcess.currentLevel.
 * selfDestroy recolours the camera background by figure or by the colour flags, asks that level's
 * generator for the next figure through SetGen, and then destroys its own GameObject.
 */
using UnityEngine;

public class objectBehaviour : MonoBehaviour
{
    //Цветa
    public Color32 futureColor;
    public Material futureColorGradient;

    /// <summary>
    /// These flags are read in selfDestroy. colorDependeny applies futureColor and
    /// colorDependenyLevel11 forces black. colorDependenyLevel6 and colorDependenyLevel7 only take
    /// part in the condition that suppresses the per-figure colours.
    /// </summary>
    public bool colorDependeny;
    public bool colorDependenyLevel6;
    public bool colorDependenyLevel7;
    public bool colorDependenyLevel11;

    // Зависимости
    [SerializeField]
    private GameObject cameraUI;

    [SerializeField]
    private GameObject objectGenerator;


    public GameObject backgroundG;
    public GameObject process;

    //Переменные
    private string figureName;
    private int currentLevel;

    public Material color1;
    public Material color2;
    public Material color3;

    public int objectFon = 1;

    void Update()
    {
        if (cameraUI == null)
        {
            cameraUI = GameObject.Find("Main Camera");
        }

        if(objectGenerator == null)
        {
            objectGenerator = GameObject.Find("ObjectsGenerator");
        }

        if (backgroundG == null)
        {
            backgroundG = GameObject.Find("Main Camera/BackgroundUnder6Level");
        }

        if (process == null)
        {
            process = GameObject.Find("GameProcess");
        }


        // figureName is set only here, so selfDestroy needs at least one Update to have run first.
        // For a level outside 1–12, figureName keeps its previous value.
        GetFigureName();
    }
    //-------------------Самоуничтожение фигуры и изменение фона--------- 
    public void selfDestroy()
    {
        // Per-figure colours apply unless colorDependeny, colorDependenyLevel6 and
        // colorDependenyLevel7 are all true. With only colorDependeny set, the figure colour is
        // written first and then replaced by futureColor below.
        if (!colorDependeny || !colorDependenyLevel6 || !colorDependenyLevel7)
        {
            if (figureName.Equals("circle"))
            {
                cameraUI.GetComponent<Camera>().backgroundColor = new Color32(0, 0, 0, 255); // Круг-Чёрный
            }

            if (figureName.Equals("triangle"))
            {
                cameraUI.GetComponent<Camera>().backgroundColor = new Color32(255, 0, 0, 255); // Треугольник-Красный
            }

            if (figureName.Equals("square"))
            {
                cameraUI.GetComponent<Camera>().backgroundColor = new Color32(255, 255, 255, 255); // Квадрат-Белый
            }
        }

        if(colorDependeny == true)
        {
            cameraUI.GetComponent<Camera>().backgroundColor = futureColor;
        }

        // Checked last, so it wins over both the figure colour and futureColor.
        if (colorDependenyLevel11)
        {
            cameraUI.GetComponent<Camera>().backgroundColor = new Color32(0, 0, 0, 255); // Круг-Чёрный
        }      

        // The generator is looked up again just before use, and SetGenForAll skips the call if
        // none is found.
        objectGenerator = GameObject.Find("ObjectsGenerator");
        SetGenForAll();
        // Destroy takes effect after the current frame's updates, so SetGen has already been
        // called by then.
        Destroy(gameObject);
    }

    private void SetGenForAll()
    {
        // Each level value from 1 to 12 calls SetGen on its own generator type, and any other
        // value calls nothing.
        currentLevel = process.GetComponent<GameProcess>().currentLevel;
        if (objectGenerator != null)
        {
            if (currentLevel == 1)
            {
                objectGenerator.GetComponent<ObjectGenerator>().SetGen();
            }

            if (currentLevel == 2)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel2>().SetGen();
            }

            if (currentLevel == 3)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel3>().SetGen();
            }

            if (currentLevel == 4)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel4>().SetGen();
            }

            if (currentLevel == 5)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel5>().SetGen();
            }

            if (currentLevel == 6)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel6>().SetGen();
            }

            if (currentLevel == 7)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel7>().SetGen();
            }

            if (currentLevel == 8)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel8>().SetGen();
            }

            if (currentLevel == 9)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel9>().SetGen();
            }

            if (currentLevel == 10)
            {
                objectGenerator.GetComponent<ObjectGeneratorLevel10>().SetGen();
            }

            if (currentLevel == 11)
            {
                objectGenerator.GetComponent<ObjectGeneratoLevel11>().SetGen();
            }

            if (currentLevel == 12)
            {
                objectGenerator.GetComponent<ObjectGeneratoLevel12>().SetGen();
            }
        }
    }

    //--------------Получение информации о типе фигуры-------------------
    private void GetFigureName()
    {
        // This uses the same level-to-component mapping as SetGenForAll, but no null check guards
        // objectGenerator here, so it must already be resolved.
        currentLevel = process.GetComponent<GameProcess>().currentLevel;

        if (currentLevel == 1)
        {
            figureName = objectGenerator.GetComponent<ObjectGenerator>().currentObject;
        }

        if (currentLevel == 2)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel2>().currentObject;
        }

        if (currentLevel == 3)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel3>().currentObject;
        }

        if (currentLevel == 4)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel4>().currentObject;
        }

        if (currentLevel == 5)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel5>().currentObject;
        }

        if (currentLevel == 6)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel6>().currentObject;
        }

        if (currentLevel == 7)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel7>().currentObject;
        }

        if (currentLevel == 8)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel8>().currentObject;
        }

        if (currentLevel == 9)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel9>().currentObject;
        }

        if (currentLevel == 10)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratorLevel10>().currentObject;
        }

        if (currentLevel == 11)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratoLevel11>().currentObject;
        }

        if (currentLevel == 12)
        {
            figureName = objectGenerator.GetComponent<ObjectGeneratoLevel12>().currentObject;
        }
    }
}
