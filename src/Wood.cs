/*
 * On a mouse press over its own collider, dismisses an active WOOD guide, plays a contact sound
 * and deactivates itself.
 */
using UnityEngine;

public class Wood : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 vec = new Vector2(mousePos.x, mousePos.y);
            // Matches only when the one collider OverlapPoint returns for that point is this
            // object's.
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(vec))
            {
                if (Guide.Instance != null) {
                    if (Guide.Instance.eGuideType == GuideType.WOOD) {
                        Guide.Instance.DesTroyGuide();
                    }
                }
                SoundManager.PlaySound("sound_woodContact");
                gameObject.SetActive(false);
            }
        }
	}
}
