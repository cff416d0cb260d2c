/*
 * Reads the accelerometer and touch screen each frame. Tilt changes slide and rotate the particle
 * object within fixed limits, and the frame's input is classified into one of three action strings
 * that GetAction returns. Touch takes precedence over motion, and the readings are stored at the
 * end of Update for the next frame's comparison.
 */
using UnityEngine;
using System;

public class GyroForBack : MonoBehaviour
{
    public GameObject particle;

    public GameObject object1;
    public GameObject object2;
    public GameObject object3;
    public GameObject object4;
    public GameObject object5;
    private ParticleSystem ps;

    public int counter;
    
    private float prevoiusValuey;
    private float prevoiusValuex;
    private float prevoiusValuez;
    private string Action;

    private Vector3 deltaAccel = new Vector3(0, 0, 0);

    public bool startedPart;
    public float speed = 10.0f;
    public float sensitivity1 = 250f;
    public float sensitivity2 = 450f;
    private int modificatorAction = 1;
    public float inertion = 3f;

    private float particileX;
    private float rotateX;


    public string GetAction()
    {
        return Action;
    }

    void Update()
    {
        // deltaAccel is replaced by the current acceleration minus the value it held after the
        // previous frame.
        deltaAccel = Input.acceleration - deltaAccel;

        // A change beyond ±0.2 on x moves the particle by 1 unit per second, clamped to [-3, 3]. A
        // change on z rotates it about x by 2.5 degrees per second, clamped to [-20, 80].
        if (deltaAccel.x > 0.2f)
        {
            particileX = particileX + 1 * Time.deltaTime;
            if (particileX > 3)
            {
                particileX = 3;
            }
            particle.transform.position = new Vector3(particileX, particle.transform.position.y, particle.transform.position.z);
        }

        if (deltaAccel.x < -0.2f)
        {
            particileX = particileX - 1 * Time.deltaTime;
            if (particileX < -3)
            {
                particileX = -3;
            }
            particle.transform.position = new Vector3(particileX, particle.transform.position.y, particle.transform.position.z);
        }

        if (deltaAccel.z > 0.2f)
        {
            rotateX = rotateX + 2.5f * Time.deltaTime;
            if (rotateX > 80)
            {
                rotateX = 80;
            }
            particle.transform.localEulerAngles = new Vector3(rotateX, particle.transform.localEulerAngles.y, particle.transform.localEulerAngles.z);
        }

        if (deltaAccel.z < -0.2f)
        {
            rotateX = rotateX - 2.5f * Time.deltaTime;
            if (rotateX < -20)
            {
                rotateX = -20;
            }
            particle.transform.localEulerAngles = new Vector3(rotateX, particle.transform.localEulerAngles.y, particle.transform.localEulerAngles.z);
        }

        Vector3 p = Vector3.zero;

        // Readings in g are scaled by 1000 so the sensitivities apply to thousandths of g.
        // Example: a previous y of 0 and a current y of 300 give a change of 300, which exceeds
        // 250 and is below 450, so the action is "Движение". If every axis changed by 450 or more,
        // the action is "Бездействие".
        p.x = Input.acceleration.x * 1000;
        p.y = Input.acceleration.y * 1000;
        p.z = Input.acceleration.z * 1000;

        // Combined with the touch branch, counter gains 2 on each frame with a held touch and is
        // unchanged on frames without one.
        counter += 1;

        if (modificatorAction == 1)
        {
            if (Math.Abs(prevoiusValuey - p.y) > sensitivity1 || Math.Abs(prevoiusValuex - p.x) > sensitivity1 || Math.Abs(prevoiusValuez - p.z) > sensitivity2)
            {
                if (Math.Abs(prevoiusValuey - p.y) < sensitivity2 || Math.Abs(prevoiusValuex - p.x) < sensitivity2 || Math.Abs(prevoiusValuez - p.z) < sensitivity2)
                {
                    modificatorAction = 2;
                    Action = "Движение";
                }
                else
                {
                    Action = "Бездействие";
                }
            }
            else
            {
                Action = "Бездействие";
            }
        }

        // A stationary or moving touch overrides the motion result. Without one, modificatorAction
        // goes back to 1 so the next frame runs the accelerometer check again.
        if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved))
        {
            modificatorAction = 2;
            Action = "Тап спереди";

            Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
            counter += 1;
        }
        else
        {
            modificatorAction = 1;
            counter -= 1;
        }

        prevoiusValuey = p.y;
        prevoiusValuex = p.x;
        prevoiusValuez = p.z;
    }
}
