/*
 * Drives the player character as a three-state machine, WALL, JUMP and DEAD, from Update. Keyboard
 * keys and UI button events only set three input flags, which the state methods read to apply
 * capped forces and jumps. IsOnGround casts rays downward and publishes the result through
 * Common.IsGrounded for other components. In the dead state, the player respawns at
 * Common.VecPosHS while the C_HS counter is positive; otherwise, after a 2 s delay, one stored
 * life is spent. The life count is refilled from the time elapsed since the last stamp. Static
 * Common fields and DeleAll delegates registered in Start carry state shared with other objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour, IDead
{
    HealthPlayer healthPlayer;
    /// <summary>
    /// Only the first Player to wake becomes Instance; later ones leave it unchanged.
    /// </summary>
    public static Player Instance { get; private set; }

    public MovementConfig defaultMovementConfig;
    /// <summary>
    /// Holds the config the state methods read each frame. It is only assigned when
    /// defaultMovementConfig is set.
    /// </summary>
    MovementConfig activeMovementConfig;

    #region State_Class
    public State.CharacterState _currState;
    bool _clickBtnLeftDown = false;
    bool _clickBtnRightDown = false;
    bool _clickBtnJumpDown = false;
    #endregion
    #region Move_Perpenent
    SpriteRenderer spriteRenderer;
    public List<Sprite> lSpritePlayer;
    public List<Sprite> lSpritePlayer2;
    Rigidbody2D rb2D;
    Transform myTrans;
    float velX;
    float velY;
    Vector2 vecForceLeft, vecForceRight, vecForceJump;
    Vector3 lengLinePlayer;
    public LayerMask playerMask;
    [SerializeField] private float moveForceStart;
    [SerializeField] private float jumpForce;
    [SerializeField] private float maxMoveVelocity;
    [SerializeField] private float maxJumpVelocity;
    [SerializeField] private float jumpDelay;
    /// <summary>
    /// Counts down during JUMP; the player cannot return to WALL until it reaches zero.
    /// </summary>
    private float jumpTime = 0;
    private float moveForce;

    /// <summary>
    /// Signs of the unit force vectors built in Awake: left is (-1,0), right (1,0) and jump (0,1).
    /// </summary>
    int valueLeft, valueRight, valueJump;
    #endregion
    #region Buton_Move_Perpenent
    bool isMove = false, isJump = false;
    /// <summary>
    /// Seconds left before a life is spent in the dead state; it is reset to 2 after each use.
    /// </summary>
    private float timeReset = 2f;
    public float timeTmp = 0.5f;
    public GameObject Wing;
    public RectTransform btnRight, btnLeft, btnJump;
    #endregion
    void Awake()
    {
        if (Instance == null) Instance = this;
        healthPlayer = this.GetComponent<HealthPlayer>();
        rb2D = GetComponent<Rigidbody2D>();
        myTrans = GetComponent<Transform>();
        valueLeft = -1;
        valueRight = 1;
        valueJump = 1;
        vecForceLeft = new Vector2(valueLeft, 0);
        vecForceRight = new Vector2(valueRight, 0);
        vecForceJump = new Vector2(0, valueJump);
        lengLinePlayer = new Vector3();
        // Without a config the component disables itself, which keeps Update, and Start with its
        // reads of activeMovementConfig, from running.
        if (defaultMovementConfig == null)
        {
            enabled = false;
        }
        else
        {
            activeMovementConfig = defaultMovementConfig;
        }
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        // These delegates let other objects fetch this GameObject, move the player, or set its
        // velocity.
        DeleAll.deleGetGo = GetGO;
        DeleAll.changePosPlayer = ChangePos;
        GetTrans.getTransform(transform);
        this.maxJumpVelocity = this.activeMovementConfig.MaxJumpVelocity;
        this.maxMoveVelocity = this.activeMovementConfig.maxMoveValocity;
        Common.IsDead = false;
        this._currState = State.CharacterState.WALL;

        //load Player_Sprite from lSpritePlayer
        if (lSpritePlayer.Count > PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED))
        {
            spriteRenderer.sprite = lSpritePlayer[PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED)];
        }
        DeleAll.deleSetVeloPlayer = SetVelocityPlayer;
    }
    #region ChangePlayer
    void ChangePlayer(int indexPlayer)
    {
        switch (indexPlayer)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                break;
        }

    }
    #endregion

    #region Move_Perpenent
    GameObject GetGO()
    {
        return this.gameObject;
    }
    /// <summary>
    /// Also records the position as Common.VecPosHS, the point UpdateStateDead respawns at.
    /// Vector3.zero there means no point is recorded.
    /// </summary>
    void ChangePos(Transform trans)
    {
        transform.position = trans.position;
        Common.VecPosHS = trans.position;
    }
    #endregion
    void Update()
    {
        // Input is read first, so the state method below sees this frame's flags.
        ControlWithKeyboard();
        switch (this._currState)
        {
            case State.CharacterState.WALL:
                this.UpdateStateWalk();
                break;
            case State.CharacterState.JUMP:
                this.UpdateStateJump();
                break;
            case State.CharacterState.DEAD:
                this.UpdateStateDead();
                break;
            default:
                break;
        }
    }
    #region Update Jump
    void UpdateStateWalk()
    {
        // Restores the ground values that UpdateStateJump replaces with fixed air values while
        // airborne.
        if(moveForce != activeMovementConfig.moveForceStart)
        moveForce = activeMovementConfig.moveForceStart;

        if(maxMoveVelocity != activeMovementConfig.maxMoveValocity)
        maxMoveVelocity = activeMovementConfig.maxMoveValocity;

        this.Move();

        // Rearms the jump delay while walking, so each jump starts with a full jumDelay before
        // landing can be detected.
        if (jumpTime <= 0)
        {
            jumpTime = activeMovementConfig.jumDelay;
        }
        
        // The flag is cleared on use, so a held key or button jumps once per press. Vertical speed
        // is zeroed before the force is added, so every jump gets the same impulse whether the
        // player was rising or falling.
        if (_clickBtnJumpDown && velY <= maxJumpVelocity && IsOnGround())
        {
            _clickBtnJumpDown = false;
            rb2D.velocity = new Vector2(rb2D.velocity.x, 0);
            rb2D.AddForce(new Vector2(0, 1) * activeMovementConfig.jumpForce);
            SoundManager.PlaySound("sound_jump", true);
            this._currState = State.CharacterState.JUMP;
        }
    }
    void UpdateStateJump()
    {
        // The landing check waits for the delay, since the ground rays can still hit the ground
        // during the first frames after takeoff.
        if (jumpTime > 0)
        {
            jumpTime -= Time.deltaTime;
        }
        if (this.IsOnGround() && jumpTime <= 0)
        {
            this.maxMoveVelocity = this.activeMovementConfig.maxMoveValocity;
            this._currState = State.CharacterState.WALL;
        }
        else
        {
            if (IsOnGround())
            {
                this.maxMoveVelocity = this.activeMovementConfig.maxMoveValocity;
            }
            else
            {
                // Air control uses fixed values; UpdateStateWalk restores the config values on
                // landing.
                this.maxMoveVelocity = 10;
                moveForce = 1200;
            }

            this.Move();
        }
    }
    #endregion

    #region Updata Player
    /// <summary>
    /// Force is scaled by deltaTime because this runs in Update. The cap compares absolute
    /// horizontal speed: at a speed of 11 with a cap of 10, neither direction adds force until the
    /// player slows. velY is stored for the jump check in UpdateStateWalk.
    /// </summary>
    void Move()
    {
        this.velX = Mathf.Abs(rb2D.velocity.x);
        this.velY = Mathf.Abs(rb2D.velocity.y);

        if (_clickBtnLeftDown && velX <= this.maxMoveVelocity)
        {
            rb2D.AddForce(vecForceLeft * this.moveForce * Time.deltaTime);
        }
        if (_clickBtnRightDown && velX <= this.maxMoveVelocity)
        {
            rb2D.AddForce(vecForceRight * this.moveForce * Time.deltaTime);
        }
    }

    private void SetVelocityPlayer(Vector2 valueVelo)
    {
        rb2D.velocity = valueVelo;
    }

    /// <summary>
    /// Runs every frame while DEAD. The dead sprite is shown, and the collider is disabled unless
    /// the death was in water.
    /// </summary>
    void UpdateStateDead()
    {
        Common.IsDead = true;
        spriteRenderer.sprite = lSpritePlayer2[PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED)];
        //PHAN HOI SINH
        if (GetComponent<Collider2D>().enabled && !Common.isWater)
        {
            GetComponent<Collider2D>().enabled = false;
        }
        // With a positive C_HS counter and a recorded point, the player respawns in the same
        // frame. One count is spent, deleHoiSinh is invoked, the player is moved to the point, and
        // a Wing effect grows 3x, fades and rises 3 units over 1 s before it is destroyed. With no
        // point recorded, the player stays in DEAD.
        if (PlayerPrefab.GetIntValues(PlayerPrefab.C_HS) > 0)
        {
            if (Common.VecPosHS != Vector3.zero)
            {
                PlayerPrefab.SetIntValues(PlayerPrefab.C_HS, PlayerPrefab.GetIntValues(PlayerPrefab.C_HS) - 1);
                DeleAll.deleHoiSinh();
                gameObject.transform.position = Common.VecPosHS;
                GameObject eff = Instantiate(Wing, Common.VecPosHS, Quaternion.identity);
                if (eff != null)
                {
                    LeanTween.scale(eff, Vector3.one * 3, 1);
                    LeanTween.alpha(eff, 0, 1);
                    LeanTween.move(eff, Common.VecPosHS + Vector3.up * 3, 1);
                    Destroy(eff, 1);
                }
                Common.IsDead = false;
                if (rb2D.velocity != Vector2.zero)
                {
                    rb2D.velocity = Vector2.zero;
                }
                this._currState = State.CharacterState.WALL;
                if (Common.isWater)
                {
                    Common.isWater = false;
                }
                GetComponent<Collider2D>().enabled = true;
                spriteRenderer.sprite = lSpritePlayer[PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED)];
            }
        }
        else
        {
            // With no C_HS count left, one life is spent after timeReset counts down from 2 s.
            // This branch, for more than one life, also logs the loss to analytics.
            if (PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH) > 1)
            {
                timeReset -= Time.deltaTime;
                if (timeReset <= 0)
                {
                    timeReset = 2f;
                    // Logged once a loss, as the life is spent.
                    PlayerPrefab.AnalyticsLostLevel(Common.currLevel);
                    // Must precede the health decrement, so the time since the last stamp refills
                    // the lives held before this loss and cannot win the lost one back.
                    LastTime();
                    PlayerPrefab.SetIntValues(PlayerPrefab.C_CRRHEALTH, PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH) - 1);
                    Debug.Log(PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH) + " Mang con");
                    DeleAll.showGameOverPanel();
                    if (rb2D.velocity != Vector2.zero)
                    {
                        rb2D.velocity = Vector2.zero;
                    }
                    this._currState = State.CharacterState.WALL;
                    if (Common.isWater)
                    {
                        Common.isWater = false;
                    }
                    Common.IsDead = false;
                    GetComponent<Collider2D>().enabled = true;
                    spriteRenderer.sprite = lSpritePlayer[PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED)];
                }
            }
            else
            {
                // Same life-spending path for one life or fewer, without the analytics event.
                timeReset -= Time.deltaTime;
                if (timeReset <= 0)
                {
                    timeReset = 2f;
                    this._currState = State.CharacterState.WALL;
                    if (Common.isWater)
                    {
                        Common.isWater = false;
                    }
                    if (rb2D.velocity != Vector2.zero)
                    {
                        rb2D.velocity = Vector2.zero;
                    }
                    LastTime();
                    PlayerPrefab.SetIntValues(PlayerPrefab.C_CRRHEALTH, PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH) - 1);
                    DeleAll.showGameOverPanel();
                    Common.IsDead = false;
                    GetComponent<Collider2D>().enabled = true;
                    spriteRenderer.sprite = lSpritePlayer[PlayerPrefab.GetIntValues(PlayerPrefab.C_IPCHOOSED)];
                }
            }
        }
    }
    /// <summary>
    /// Casts nine downward lines from the player's position, each against playerMask: the centre
    /// ray is 1.1 units long, the rays at 0.25 and 0.5 to either side 1.05 and 1.0, those at 0.75
    /// 1.4, and those at 1 unit only 0.7. Any hit counts as grounded, and the result is also
    /// written to Common.IsGrounded each time this is called.
    /// </summary>
    bool IsOnGround()
    {
        this.lengLinePlayer = this.myTrans.position;
        this.lengLinePlayer.y = this.lengLinePlayer.y - 1.1f;
        bool ret = Physics2D.Linecast(this.myTrans.position, this.lengLinePlayer, this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position + new Vector3(1, 0, 0), this.lengLinePlayer + new Vector3(1, 0.4f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position - new Vector3(1, 0, 0), this.lengLinePlayer - new Vector3(1, -0.4f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position + new Vector3(0.75f, 0, 0), this.lengLinePlayer + new Vector3(0.75f, -0.3f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position - new Vector3(0.75f, 0, 0), this.lengLinePlayer - new Vector3(0.75f, 0.3f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position + new Vector3(0.5f, 0, 0), this.lengLinePlayer + new Vector3(0.5f, 0.1f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position - new Vector3(0.5f, 0, 0), this.lengLinePlayer - new Vector3(0.5f, -0.1f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position + new Vector3(0.25f, 0, 0), this.lengLinePlayer + new Vector3(0.25f, 0.05f, 0), this.playerMask);
        ret |= Physics2D.Linecast(this.myTrans.position - new Vector3(0.25f, 0, 0), this.lengLinePlayer - new Vector3(0.25f, -0.05f, 0), this.playerMask);
        Common.IsGrounded = ret;
        return Common.IsGrounded;
    }
    #endregion

    #region Nut_Dieu_Khien
    /// <summary>
    /// UI handlers set the held flag and shrink the button to 0.9 while pressed, restoring it to 1
    /// over 0.15 s on release.
    /// </summary>
    public void ClickMoveLeft(bool isClick)
    {
        this._clickBtnLeftDown = isClick;
        ScaleButton(btnLeft, isClick);
    }
    public void CLickMoveRight(bool isClick)
    {
        ScaleButton(btnRight, isClick);
        this._clickBtnRightDown = isClick;
    }
    public void ClickJump(bool isClick)
    {
        this._clickBtnJumpDown = isClick;
        ScaleButton(btnJump, isClick);
    }
    #endregion

    #region ControlMove
    /// <summary>
    /// Ids 1 and 2 (left and right) share isMove, and id 3 is jump. Down and Up only record whether
    /// a press is held.
    /// </summary>
    public void EventDown(int id)
    {
        if (id == 1 || id == 2)
        {
            isMove = true;
        }
        if (id == 3)
        {
            isJump = true;
        }
    }
    public void EventUp(int id)
    {
        if (id == 1 || id == 2)
        {
            isMove = false;
        }
        if (id == 3)
        {
            isJump = false;
        }
    }
    /// <summary>
    /// Movement flags change only here: entering a button copies the held state into that button. A
    /// press that slides from the left button onto the right one therefore starts moving right.
    /// </summary>
    public void EventEnter(int id)
    {
        if (id == 1)
        {
            this._clickBtnLeftDown = isMove;
            ScaleButton(btnLeft, isMove);
        }
        if (id == 2)
        {
            this._clickBtnRightDown = isMove;
            ScaleButton(btnRight, isMove);
        }
        if (id == 3)
        {
            ScaleButton(btnJump, isJump);
            this._clickBtnJumpDown = isJump;
        }
    }
    void ScaleButton(RectTransform rect, bool b)
    {
        if (b)
        {
            LeanTween.scale(rect, Vector3.one * 0.9f, 0.15f);
        }
        else
        {
            LeanTween.scale(rect, Vector3.one * 1f, 0.15f);
        }
    }
    /// <summary>
    /// A, D and W act on key edges like the buttons. Releasing a key clears its flag, and a held W
    /// jumps once because UpdateStateWalk clears the flag.
    /// </summary>
    private void ControlWithKeyboard()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            this._clickBtnLeftDown = true;
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            this._clickBtnLeftDown = false;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            this._clickBtnRightDown = true;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            this._clickBtnRightDown = false;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            this._clickBtnJumpDown = true;
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            this._clickBtnJumpDown = false;
        }
    }
    #endregion
    /// <summary>
    /// The upward 40 impulse is skipped for water deaths, since HealthPlayer sets Common.isWater
    /// before calling this.
    /// </summary>
    public void Deaded()
    {
        SoundManager.PlaySound("sound_deadFemale", true);
        this._currState = State.CharacterState.DEAD;
        if (!Common.isWater) rb2D.AddForce(Vector2.up * 40, ForceMode2D.Impulse);
    }

    #region tips_health

    /// <summary>
    /// Rebuilds the stored life count from elapsed time, capped at 10, with one life per 300 s
    /// period. localTimer holds the seconds left in the current period; a stored 0 is read as a
    /// fresh 300. With no stored stamp, the health is written back unchanged. Example: health 7,
    /// timer 120 and 500 s elapsed give a limit of 120 + 2*300 = 720. Since 500 ≥ 120, the
    /// remainder is 380, with 1 period, a new timer of 300 - 80 = 220, and 1 more period from
    /// 380/300, so health becomes 9 and 220 is returned.
    /// </summary>
    private float CheckTime()
    {
        ulong localLastTime = 0;
        float localTimer = 0;

        int localCurrHealth = PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH);
        Debug.Log("currHealth: " + localCurrHealth);
        if (PlayerPrefab.GetStringValues(PlayerPrefab.C_LAST_TIME) != string.Empty)
        {
            localLastTime = ulong.Parse(PlayerPrefab.GetStringValues(PlayerPrefab.C_LAST_TIME));
        }
        Debug.Log("localLastTime: " + localLastTime);
        if (PlayerPrefab.GetFloatValues(PlayerPrefab.C_TIMER) != 0)
        {
            localTimer = PlayerPrefab.GetFloatValues(PlayerPrefab.C_TIMER);
            Debug.Log("localTimer: " + localTimer);
        }
        else
        {
            localTimer = 300f;
        }
        if (localLastTime != 0)
        {
            // Ticks are 100 ns units, so the difference becomes milliseconds and then seconds.
            ulong diff = (ulong)DateTime.Now.Ticks - localLastTime; //chênh lệch thời gian
            ulong milliseconds = diff / TimeSpan.TicksPerMillisecond;  // thời gian tính theo mili giây
            float secondWait = (float)milliseconds / 1000.0f;  // thời gian tính theo giây

            Debug.Log("secondWait: " + secondWait);
            Debug.Log("localTimer + ((10 - currHealth - 1) * 300.0f): " + (localTimer + (10 - localCurrHealth - 1) * 300.0f));

            if (secondWait <= (localTimer + (10 - localCurrHealth - 1) * 300.0f))
            {
                Debug.Log("localTimer + ((10 - currHealth - 1) * 300.0f): " + localTimer + (10 - localCurrHealth - 1) * 300.0f);
                int numberOfPeriods = 0;

                if (secondWait >= localTimer)
                {
                    secondWait -= localTimer;
                    numberOfPeriods += 1;
                    localTimer = 300.0f - secondWait % 300.0f;
                }
                else
                {
                    localTimer -= secondWait;
                }

                numberOfPeriods += (int)(secondWait / 300.0f);

                localCurrHealth += numberOfPeriods; // add thêm vào mạng chơi
            }
            else
            {
                // Waiting longer than the time needed to refill every missing life simply fills
                // the count to 10.
                localCurrHealth = 10;   //đầy mạng chơi
            }
        }

        PlayerPrefab.SetIntValues(PlayerPrefab.C_CRRHEALTH, localCurrHealth);
        Debug.Log(PlayerPrefab.GetIntValues(PlayerPrefab.C_CRRHEALTH) + " Mang con sau khi check time");
        return localTimer;
    }

    /// <summary>
    /// CheckTime must run before the stamp is overwritten, because it measures from the previous
    /// stamp. The timer it returns carries the partial period into the next check.
    /// </summary>
    private void LastTime()
    {
        PlayerPrefab.SetFloatValues(PlayerPrefab.C_TIMER, CheckTime());

        ulong ticks = (ulong)DateTime.Now.Ticks;
        PlayerPrefab.SetStringValues(PlayerPrefab.C_LAST_TIME, ticks.ToString());
    }
    #endregion
}
