using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads device acceleration and the first touch each frame and reports the recognised gesture
/// through GetAction; a touch in the middle area wins over motion because it is checked last and
/// overwrites Action.
/// </summary>
public class Gyroscop : MonoBehaviour {
    [SerializeField]
    private GameObject process;
    public float speed = 10.0F;
    public float sensitivity1 = 150f; // Чувствительность при обнаружении движения устройства
    public float sensitivity2 = 300f;

    public GameObject particle;       // Объект плавающих на фоне частиц
    public GameObject text1;          // Тексты, которые имитируют сбор пыли на популярных местах
    public GameObject text2;
    public GameObject text3;
    public GameObject action;         // Объект с текстом действия


    private ParticleSystem.NoiseModule noiseModule;   // Приватная переменная для того чтобы просто использовать еще какие-то значения 
    public int counter;             // Счетчик неактивности           
    private int modificatorAction = 1;    // Модификатор того действия, которое будет вызвано(1-ожидание 2-Вызов следующего тутора)
    private float prevoiusValuey;      // Предыдущее значение 1 полуоси 
    private float prevoiusValuex;      // Предыдущее значение 2 полуоси 
    private float prevoiusValuez;      // Предыдущее значение 3 полуоси 
    private string Action;             // Текст действия  
    private float delay = 0.4f;        // Задержка вывода текста о вызванном действии 
    public bool stoper;               // Флаг - по нему проверяется вызвано действие или нет 
                                       // сделано для того чтобы люди точно понимали что их действие было вызвано 
    private Vector3 point;             // Вектор, который немного упрощает работу с пальцем т.к. он 3 мерный

    Vector3 deltaAccel = new Vector3(0f, 0f, 0f); // Разница между 2 положениями экрана

    public string GetAction() {
        return Action;
    }

    void Start() 
    {
        
    }


    void Update() 
    {
        // Вычисление ускорения телефона в 3-мерном пространстве
        Vector3 acceleration = Vector3.zero;
        // Raw acceleration is scaled by 1000 so that the per-frame differences can be compared
        // with sensitivity1 and sensitivity2 on the same scale.
        acceleration.x = Input.acceleration.x * 1000;
        acceleration.y = Input.acceleration.y * 1000;
        acceleration.z = Input.acceleration.z * 1000;
        counter++;

        // After a tap, "Тап спереди" is held for up to delay seconds (0.4 by default) even without
        // a finger, so the player sees that the tap was registered; once delay runs out, stoper is
        // cleared.
        if (stoper==true && delay> 0f){
            delay -= Time.deltaTime;
            Action="Тап спереди";
        }
        else {
            stoper=false;
            
        }
        // Motion is only checked while no tap is held, because a touch in the middle area sets
        // modificatorAction to 2 for that frame.
        if(modificatorAction == 1){
            // A jump above sensitivity1 on y or x, or above sensitivity2 on z, counts as a
            // candidate movement. For example, a y change from 0 to 200 passes with the default
            // 150.
            if (Mathf.Abs(prevoiusValuey - acceleration.y ) > sensitivity1 ||
            Mathf.Abs(prevoiusValuex - acceleration.x ) > sensitivity1 || 
            Mathf.Abs(prevoiusValuez - acceleration.z ) > sensitivity2 )
            {
                // Only one axis has to stay under sensitivity2, so a jolt that is strong on a
                // single axis still counts.
                if (Mathf.Abs(prevoiusValuey - acceleration.y ) < sensitivity2 ||
                Mathf.Abs(prevoiusValuex - acceleration.x ) <  sensitivity2 ||
                Mathf.Abs(prevoiusValuez - acceleration.z ) <  sensitivity2 )
                {
                    // Вычисление ускорения полной акселорометра
                    deltaAccel = (acceleration - new Vector3(prevoiusValuex, prevoiusValuey, prevoiusValuez)) / 1000;
                    // deltaAccel is the unscaled change since the last frame, so this threshold
                    // is on the 1g scale rather than the ×1000 scale.
                    if(deltaAccel.z < 0.2f) {
                        modificatorAction = 2;
                        // A held tap keeps its text, so a movement cannot overwrite it.
                        if(stoper==false){
                            Action="Движение";
                        }
                    }



                }
                else
                {
                    Action="Бездействие";
                }
            }
            else if (stoper==false)
            {
                Action="Бездействие";
            }

        }

        if (Input.touchCount > 0 && // Входные данные со смартфона -> заносим в инпут
              (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)){
                  point = Input.GetTouch(0).position;
                  // Only touches away from the side strips (1/15 of the width each) and below the
                  // top third of the screen count as a front tap.
                  if( point.x > Screen.width/15 && 
                  ( point.x < Screen.width - Screen.width/15) &&
                  point.y < Screen.height - Screen.height/3)
                  {
                      Debug.Log(point);
                      Debug.Log(Screen.height/6);
                      modificatorAction = 2;
                      Action="Тап спереди";
                      Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                      counter++;
                      if(stoper==false){
                      // The hold timer restarts only at the start of a tap, so keeping a finger
                      // down does not stretch the 0.4 s display.
                      stoper = true;
                      delay = 0.4f;
                      }
                  }                  
              }
              else {
                  // No touch, or a touch that has just begun or ended, returns to motion
                  // detection.
                  modificatorAction = 1;
                  counter--;
              }

        // Обновление предыдущих значений 
        prevoiusValuey = acceleration.y  ;
        // Values are saved after both checks, so the next frame compares against this frame's
        // scaled reading.
        prevoiusValuex = acceleration.x  ;
        prevoiusValuez = acceleration.z  ;        
    }

}
