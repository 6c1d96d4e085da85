/*
 * Patrolling enemy that walks horizontally at a constant speed and turns around when a short
 * linecast ahead hits something on enemyMask. Its speed and Rigidbody2D settings come from a
 * MovementEnemyConfig asset applied in Start. It also reports its attack mode and effect type
 * through IModeAttack and IEffectType, returns zero knockback force and builds force vectors on
 * request.
 */
using UnityEngine;

public class EnyFire : MonoBehaviour, IModeAttack, IEffectType
{
    public MovementEnemyConfig defaultMovementEnemyConfig;
    private MovementEnemyConfig activeMovementEnemyConfig;

    public float forceMove;
    private Rigidbody2D rb2D;
    public LayerMask enemyMask;

    private Transform myTrans;
    private float myWidth;

    private Vector2 lineCastPos;
    public ModeAtt modeAtt;
    public EEffectType effect;

    private void Awake()
    {
        if (defaultMovementEnemyConfig == null)
        {
            // A disabled component gets no Start or FixedUpdate, so an enemy without a config
            // never moves.
            this.enabled = false;
        }
        else
        {
            activeMovementEnemyConfig = defaultMovementEnemyConfig;
        }
        rb2D = gameObject.GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        myTrans = transform;
        // Half the sprite's world width; it puts the linecast origin at the sprite's front edge.
        myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
        if (activeMovementEnemyConfig != null)
        {
            this.forceMove = activeMovementEnemyConfig.force;
        }
        if (rb2D != null && activeMovementEnemyConfig != null)
        {
            rb2D.mass = activeMovementEnemyConfig.mass;
            rb2D.angularDrag = activeMovementEnemyConfig.angularDrag;
            rb2D.drag = activeMovementEnemyConfig.linearDrag;
            rb2D.gravityScale = activeMovementEnemyConfig.gravityScale;
        }
    }

    void FixedUpdate()
    {
        Vector2 lineCastPos = myTrans.position - myTrans.right * myWidth;
        bool isGrounded = Physics2D.Linecast(lineCastPos, lineCastPos + Vector2.down, enemyMask);
        // This is a 0.1-unit probe from the front edge in the walking direction. A hit turns the
        // body 180 degrees around Y, which flips transform.right and so the walking direction.
        bool isBlocked = Physics2D.Linecast(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.1f, enemyMask);
        if (isBlocked)
        {
            Vector3 curRot = myTrans.eulerAngles;
            curRot.y += 180;
            myTrans.eulerAngles = curRot;
        }
        Vector2 myVel = rb2D.velocity;
        // Only X is overwritten, so gravity still drives Y. With right facing +X and forceMove 2
        // the velocity is -2, and after a turn it is +2.
        myVel.x = -myTrans.right.x * forceMove;
        rb2D.velocity = myVel;
    }

    public ModeAtt ModeActtack()
    {
        return modeAtt;
    }

    public EEffectType TypeEffect()
    {
        return effect;
    }

    public float ForceBat(bool isAttacked)
    {
        return 0;
    }

    private Vector2 vecForce;
    /// <summary>
    /// One field is reused, but Vector2 is a struct, so each caller receives its own copy holding
    /// the x and y passed in.
    /// </summary>
    public Vector2 VecForce(float x, float y)
    {
        vecForce.x = x;
        vecForce.y = y;
        return vecForce;
    }
}
