/*
 * Collectible star. On player contact it plays a sound and tells StarDisPlay to count it. It then
 * tweens upward for one second while the animator's "tg" trigger plays, and destroys itself after
 * that second.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    private Animator anim;
    private CircleCollider2D circleCollider2D;

    [SerializeField]
    private float speedStar = 15;

    private void Awake()
    {
        anim = this.gameObject.GetComponent<Animator>();
        circleCollider2D = this.gameObject.GetComponent<CircleCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SoundManager.PlaySound("sound_star", true, false);
            StarDisPlay.Instance.PlayStar();
            // speedStar is a distance: the default 15 lifts the star 15 units over the one-second
            // tween.
            LeanTween.moveY(this.gameObject, this.gameObject.transform.position.y + speedStar, 1);
            anim.SetTrigger("tg");
            if (circleCollider2D != null)
            {
                // Turning the collider off stops a second collection during the one second before
                // Destroy.
                circleCollider2D.enabled = false;
            }
            Destroy(this.gameObject, 1);
        }
    }
}
