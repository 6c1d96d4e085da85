/*
 * Platform that shuttles back and forth along its local X axis once canMove is set, covering
 * maxMovingDistance on each leg. The two fire objects act as exhaust. fireLeft burns while it
 * moves right and fireRight while it moves left. Both are turned off while canMove is false.
 * reverse only chooses the direction of the first leg.
 */
using UnityEngine;

public class MovingPad : MonoBehaviour
{
    public float speed;
    public float maxMovingDistance;
    public GameObject fireLeft;
    public GameObject fireRight;
    private float currentMovingDistance;
    private bool isMoveRight;
    public bool canMove;
    public bool reverse;
    void Start()
    {
        if(reverse)
        {
            isMoveRight = false;
        }
        else
        {
            isMoveRight = true;
        }
        currentMovingDistance = 0f;
    }

    void Update()
    {
        if (canMove)
        {
            if (isMoveRight)
            {
                if(!fireLeft.activeSelf)
                {
                    fireLeft.SetActive(true);
                }
                // speed is in units per frame, with no deltaTime; with speed 0.05 and
                // maxMovingDistance 3, a leg takes 60 frames.
                transform.Translate(speed, 0.0f, 0.0f);
                // Distance grows by speed in both directions and resets to 0 at each turn, so a
                // leg can overshoot by less than one step.
                currentMovingDistance += speed;

                if (currentMovingDistance >= maxMovingDistance)
                {
                    isMoveRight = false;
                    currentMovingDistance = 0f;
                    fireLeft.SetActive(false);
                    fireRight.SetActive(true);
                }
                
            }
            else
            {
                if (!fireRight.activeSelf)
                {
                    fireRight.SetActive(true);
                }
                transform.Translate(-speed, 0.0f, 0.0f);
                currentMovingDistance += speed;

                if (currentMovingDistance >= maxMovingDistance)
                {
                    isMoveRight = true;
                    currentMovingDistance = 0f;
                    fireLeft.SetActive(true);
                    fireRight.SetActive(false);
                }
            }
        }
        else
        {
            // While idle, both fires are switched off.
            if (fireLeft.activeSelf)
            {
                fireLeft.SetActive(false);
            }
            if (fireRight.activeSelf)
            {
                fireRight.SetActive(false);
            }
        }
    }
}
