/*
 * Keeps two lines sliding back and forth forever and spins every object in lLineR about z each
 * frame at velocityRotation degrees per second. Each line runs a pair of LeanTween legs whose
 * completion callbacks start each other. The static Instance lets LineRotation read the speed,
 * which Awake has already negated when isRight is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineController : MonoBehaviour {
    public static LineController Instance;

    public GameObject line;
    public GameObject line2;
    public int velocityRotation;
    public bool isRight;

    public float doanDuong = 8.9f;
    public float timeDC = 3;
    public float delayTime = .5f;

    Vector3 vecThem ;
    Vector3 posLine;
    Vector3 posLine2;

    public List<GameObject> lLineR;
    Vector3 rotation;

    void Awake() {
        Instance = this;
        posLine = line.transform.position;
        posLine2 = line2.transform.position;

        if (isRight) { velocityRotation = -velocityRotation; }
    }

    void Start () {
        // With doanDuong 8.9 this is (8.9, -1.4, 0), the start offset Move2 adds and Move4
        // subtracts.
        vecThem = new Vector3(doanDuong, -1.4f, 0);
        Move1();
        Move3();
    }
	
	void Update () {
		foreach (GameObject go in lLineR) {
            Rotation(go);
        }
	}

    void Rotation(GameObject go) {
        // The turn scales with frame time, so a speed of 90 at 0.02 s turns 1.8 degrees; a
        // negative speed spins the other way.
        rotation.z = Time.deltaTime * velocityRotation;
        go.transform.Rotate(rotation);
    }

    // Move line 1
    void Move1() {
        if (isRight) {
            line.transform.position = posLine;
            // moveLocalX targets an absolute local x, so each leg first jumps to its start, then
            // waits delayTime and slides linearly over timeDC seconds.
            LeanTween.moveLocalX(line, doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move2);
        }
        else {
            line.transform.position = posLine + Vector3.right * 9.2f;
            LeanTween.moveLocalX(line, -doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move2);
        }
    }

    void Move2() {
        if (isRight) {
            // Move1 and Move2 call each other on completion; Move3 and Move4 loop line2 the same
            // way in the opposite directions.
            line.transform.position = posLine + vecThem;
            LeanTween.moveLocalX(line, -doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move1);
        }
        else {
            line.transform.position = posLine + vecThem - Vector3.right * doanDuong;
            LeanTween.moveLocalX(line, doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move1);
        }
    }

    void Move3() {
        if (isRight) {
            line2.transform.position = posLine2;
            LeanTween.moveLocalX(line2, -doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move4);
        }
        else {
            line2.transform.position = posLine2 - Vector3.right * 9.2f;
            LeanTween.moveLocalX(line2, doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move4);
        }
    }

    void Move4() {
        if (isRight) {
            line2.transform.position = posLine2 - vecThem;
            LeanTween.moveLocalX(line2, doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move3);
        }
        else {
            line2.transform.position = posLine2 - vecThem + Vector3.right * doanDuong;
            LeanTween.moveLocalX(line2, -doanDuong, timeDC).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(Move3);
        }
    }
}
