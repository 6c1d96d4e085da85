/*
 * Turns a finger drag into a cutting line. The touch path, in world points, becomes the
 * EdgeCollider2D's points, and any trigger it enters on a rope-tagged object destroys that object.
 * The collider is enabled only while the finger is moving; when the touch ends or is cancelled,
 * the path is cleared and the collider turned off. Positions come from Input.mousePosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeCut : MonoBehaviour
{
    private EdgeCollider2D col;
    private Vector2 wp;
    private Vector2 touchPos;
    List<Vector2> newVerticies = new List<Vector2>();
    private bool isPressed;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentMousePos;
    // Use this for initialization
    void Start()
    {
        col = GetComponent<EdgeCollider2D>();
        // Kept off until a drag is under way, so a bare tap cuts nothing.
        col.enabled = false;
    }

    void setPoints()
    {
        col.points = newVerticies.ToArray();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "rope")
        {
            Destroy(other.gameObject);
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                firstPressPos = new Vector2(wp.x, wp.y);
                newVerticies.Add(firstPressPos);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                currentMousePos = new Vector2(wp.x, wp.y);
                // A point is added only when the position has changed. The first move gives the
                // collider two points, so it can be enabled.
                if (firstPressPos != currentMousePos)
                {
                    firstPressPos = currentMousePos;
                    newVerticies.Add(currentMousePos);
                    col.enabled = true;
                    setPoints();
                }
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                isPressed = false;
                newVerticies.Clear();
                col.enabled = false;
            }
        }
    }
}
