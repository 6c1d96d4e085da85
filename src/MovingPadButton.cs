/*
 * One-shot switch: the first collision from the player or a "candy" object starts the first
 * "movingpad" pad, lights the fire behind its first leg and sinks the button 0.15 units.
 */
using UnityEngine;

public class MovingPadButton : MonoBehaviour
{
    private bool isActive;
    void Start()
    {
        isActive = false;
    }

    void Update()
    {

    }


    private void OnCollisionEnter2D(Collision2D coll)
    {
        // isActive makes the switch act once; later collisions do nothing.
        if (!isActive)
        {
            if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "candy")
            {
                isActive = true;
                // Only index 0 of the tagged pads is started, so a level with several pads starts
                // just one of them.
                MovingPad pad = GameObject.FindGameObjectsWithTag("movingpad")[0].GetComponent<MovingPad>();
                if (pad != null)
                {
                    pad.canMove = true;
                    // The fire behind the first leg: the right one when reverse starts it leftwards.
                    (pad.reverse ? pad.fireRight : pad.fireLeft).SetActive(true);
                    this.gameObject.transform.Translate(0, -0.15f, 0);
                }
            }
        }
    }
}
