/*
 * Turns the player's physics contacts into deaths or enemy stomps. Water-tagged triggers and FIRE
 * effects call Player.Deaded, which starts the dead state. For a NORMAL effect object, the contact
 * point and the shared Common.IsGrounded flag decide between the player dying and the other object
 * being knocked away. Death is the direct path, which sets the state to DEAD with no sound or
 * impulse.
 */
using UnityEngine;

public class HealthPlayer : MonoBehaviour
{
    public bool isDead = false;
    public Player player;
    Rigidbody2D rb2D;
    [SerializeField] private float timeDead = 1f;
    void Awake()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        player = this.GetComponent<Player>();
    }
    /// <summary>
    /// The water tag and the effect lookup are checked independently, so one collider can match
    /// both.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "warter")
        {
            // Set before Deaded so that Player.Deaded skips its upward impulse, and
            // UpdateStateDead keeps the collider enabled.
            Common.isWater = true;
            SoundManager.PlaySound("sound_fallOnWater", true);
            player.Deaded();
        }
        // Objects without an IEffectType component return null here and are ignored; only FIRE
        // kills on trigger contact.
        IEffectType effectType = col.gameObject.GetComponent<IEffectType>();
        if (effectType != null)
        {
            switch (effectType.TypeEffect())
            {
                case EEffectType.NORMAL:
                    break;
                case EEffectType.FIRE:
                    player.Deaded();
                    break;
                case EEffectType.WARTER:
                    break;
                case EEffectType.LAZER:
                    break;
            }
        }
    }
    /// <summary>
    /// Solid collisions matter only for NORMAL effect objects. The player's velocity is zeroed
    /// first, so the outcome starts from rest.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        IEffectType effectType = coll.gameObject.GetComponent<IEffectType>();
        if (effectType != null)
        {
            switch (effectType.TypeEffect())
            {
                case EEffectType.NORMAL:
                    rb2D.velocity = Vector2.zero;
                    // The first contact point must lie above the other object's pivot to count as
                    // landing on top. A hit from the side or below kills the player.
                    if (coll.contacts[0].point.y > coll.gameObject.transform.position.y)
                    {
                        // Common.IsGrounded is written by Player.IsOnGround. A top contact while
                        // the player is airborne is a stomp; standing on the object while grounded
                        // kills instead.
                        if (!Common.IsGrounded)
                        {
                            SoundManager.PlaySound("sound_deadMale1", true);
                            // Disabling the collider lets the stomped object fall through while it
                            // is pushed up. It is destroyed 0.5 s later, and the player gets an
                            // upward bounce of 3000.
                            coll.gameObject.GetComponent<Collider2D>().enabled = false;
                            coll.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500f);
                            Destroy(coll.gameObject, 0.5f);
                            rb2D.AddForce(Vector2.up * 3000);
                        }
                        else
                        {
                            player.Deaded();
                        }
                    }
                    else
                    {
                        player.Deaded();
                    }
                    break;
                case EEffectType.FIRE:
                    break;
                case EEffectType.WARTER:
                    break;
                case EEffectType.LAZER:
                    break;
            }
        }
    }
    public void TakeDamage()
    {
        Death();
    }
    /// <summary>
    /// Sets the DEAD state directly, so Player.Update runs UpdateStateDead next frame without the
    /// sound and impulse that Deaded adds.
    /// </summary>
    public void Death()
    {
        isDead = true;
        player._currState = State.CharacterState.DEAD;
    }
}
