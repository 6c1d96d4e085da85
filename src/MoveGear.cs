/*
 * Gear hazard that rolls horizontally at velMove units per second while spinning at velRot degrees
 * per second. Touching a "ChanGear" trigger reverses its direction, and any object with an IDead
 * component it touches gets Deaded called.
 */
using UnityEngine;

public class MoveGear : MonoBehaviour
{
    public float velMove = 5;
    public float velRot = 350;

    private Transform myTrans;
    private Vector3 vecRot;
    private bool isRight;
	void Start () {
        myTrans = gameObject.transform;
        isRight = true;
    }
	
	void Update () {
        TranslateandRotate(isRight);
    }

    private void TranslateandRotate(bool isRight)
    {
        if (isRight)
        {
            myTrans.position += Vector3.right * velMove * Time.deltaTime;
            // The rotation is the same in both branches; only the direction of travel changes.
            myTrans.Rotate(Vector3.forward * -velRot * Time.deltaTime);
        }
        else
        {
            myTrans.position += Vector3.left * velMove * Time.deltaTime;
            myTrans.Rotate(Vector3.forward * -velRot * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "ChanGear")
        {
            // Each ChanGear contact flips direction once, so markers at both ends keep the gear
            // shuttling between them.
            isRight = !isRight;
        }
        IDead idead = coll.gameObject.GetComponent<IDead>();
        if (idead != null)
        {
            idead.Deaded();
        }
    }
}
