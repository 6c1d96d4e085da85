/*
 * Drops this object by kcY and turns on the linked fan the first time something tagged "Player" or
 * "candy" hits it; clearing check on that hit makes every later collision do nothing.
 */
using UnityEngine;

public class CheckVaCham : MonoBehaviour {

    Vector3 vecGo;
    public FanController fanController;
    [SerializeField]
    private float kcY;

    private bool check;

    // Use this for initialization
    void Start () {
        check = true;
        vecGo = this.gameObject.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" && check)
        {
            check = false;
            // The drop is applied to the position cached in Start, not to the current transform.
            vecGo.y -= kcY;
            this.gameObject.transform.position = vecGo;
            fanController.turnOnFan(true);

        }
        else if(col.gameObject.tag == "candy" && check)
        {
            check = false;
            vecGo.y -= kcY;
            this.gameObject.transform.position = vecGo;
            fanController.turnOnFan(true);

        }
    }
}
