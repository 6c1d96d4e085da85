/*
 * Rolls an enemy by applying torque each physics step and flips the torque when a linecast two
 * units opposite vecHuong hits enemyMask. The torque and the body settings come from a movement
 * config chosen in Awake and applied in Start. It also reports attack mode, effect type and hit
 * force.
 */
using UnityEngine;
public class EnemyManager : MonoBehaviour, IModeAttack, IEffectType
{
	private void Awake()
	{
		if (this.defaultMovementEnemyConfig == null)
		{
			// With no default config the component is disabled, so FixedUpdate never runs.
			this.enabled = false;
		}
		else
		{
			this.activeMovementEnemyConfig = this.defaultMovementEnemyConfig;
		}
		this.rb2D = this.gameObject.GetComponent<Rigidbody2D>();
		this.myTrans = this.gameObject.transform;
	}
	private void Start()
	{
		if (this.activeMovementEnemyConfig != null)
		{
			this.forceTorque = this.activeMovementEnemyConfig.force;
		}
		if (this.rb2D != null && this.activeMovementEnemyConfig != null)
		{
			this.rb2D.mass = this.activeMovementEnemyConfig.mass;
			this.rb2D.angularDrag = this.activeMovementEnemyConfig.angularDrag;
			this.rb2D.drag = this.activeMovementEnemyConfig.linearDrag;
			this.rb2D.gravityScale = this.activeMovementEnemyConfig.gravityScale;
		}
		this.vecHuong = Vector3.right;
	}
	private void FixedUpdate()
	{
		if (Physics2D.Linecast(this.myTrans.position, this.myTrans.position - this.vecHuong * 2f, this.enemyMask))
		{
			// Both flip together, so the linecast keeps pointing the other way: vecHuong (1,0)
			// first probes left and then, after the flip, probes right.
			this.vecHuong.x *= -1f;
			this.forceTorque *= -1f;
		}
		this.rb2D.AddTorque(this.forceTorque);
	}
	public ModeAtt ModeActtack()
	{
		return this.modeAtt;
	}
	public EEffectType TypeEffect()
	{
		return this.effect;
	}
	public float ForceBat(bool isAttacked)
	{
		if (isAttacked)
		{
			return this.forceBat;
		}
		// A hit that isn't an attack gets half force, so a forceBat of 10 gives 5.
		return this.forceBat / 2f;
	}
	public Vector2 VecForce(float x, float y)
	{
		this.vecForce.x = x;
		this.vecForce.y = y;
		return this.vecForce;
	}
	public ModeAtt modeAtt;
	private Vector2 vecForce;
	public float forceBat;
	public EEffectType effect;
	public MovementEnemyConfig defaultMovementEnemyConfig;
	private MovementEnemyConfig activeMovementEnemyConfig;
	private float forceTorque;
	private Rigidbody2D rb2D;
	private Transform myTrans;
	public LayerMask enemyMask;
	private Vector3 vecHuong;
}
