using UnityEngine;

/// <summary>
/// Every method is empty, so the fields are never used.
/// </summary>
public class MRope : MonoBehaviour {
    Ray ray;
    RaycastHit2D hit;
    Vector2 wp;
    Vector2 touchPos;
    Vector2 worldTouch;
    Vector2 phoneTouch;
	void Start () {
	
	}

    void OnCollisionEnter2D(Collision2D other)
    {
    }
	// Update is called once per frame
    void Update()
    {
	
	}
}
