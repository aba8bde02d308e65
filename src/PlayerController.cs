/*
 * Drives the player character. Each frame, Update checks the level timer, applies camera shake,
 * sets animator flags and gravity, reads touch input, mirrors the sprite and moves it sideways by
 * followingDirection times currentSpeed. Jumps come from touches or from outside callers through
 * Jump, and landing on a Floor collider resets all jump state. Stomping an enemy from above
 * bounces the player, damages or kills the enemy and pays coins, while side contacts reverse
 * directions. Start must run before Update, because it sets the camera, the saved control mode and
 * the level end time.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Overwritten in Start by the mode saved in PlayerPrefs.
    /// </summary>
    public ControlMode currentMode = ControlMode.TwoButtonGame;

    public Animator m_animator;
    public PlayerSound m_playerSound;
    public Rigidbody2D m_rigidBody;
    public AudioSource m_audioSource;
    public EnemySpawner m_enemySpawner;
	public ActionSceneLauncher m_actionSceneLauncher;
    public GameObject TwoButtonVisual;

    /// <summary>
    /// These three flags are cleared only when the player touches a Floor collider.
    /// </summary>
    private bool usedJump = false;
    private bool usedDoubleJumped = false;
    private bool usedJetpack = false;
    private bool isGoingUp;
    private bool isGoingDown;
    public float currentSpeed;
    public GameObject ScoreAnimation;
    public GameObject level;
    public int collectedCoins = 0;
    public int displayedCoins = 0;
    /// <summary>
    /// Counts bounces since the last landing. In OnCollisionEnter2D it is capped at
    /// bounceForce.Length and then used minus one as an index, so later stomps in a chain bounce
    /// with later entries.
    /// </summary>
    private int jumpChained = 0;
    /// <summary>
    /// Number of kills since the last landing. Each one raises the next kill's payout.
    /// </summary>
    private int m_jumpKillBonus = 0;

    public TextMeshProUGUI collectionCoinsTextGUI;
    public Animator collectionCoinsTextAnimator;
    public CollectedCoinAnimation CollectedCoinFX;

    public GameObject Jetpack;
    public GameObject Transhumanism;
    public GameObject ExtraJump;

    /// <summary>
    /// True only when the velocity is exactly zero. It serves as the grounded test for jumping and
    /// for ending the level.
    /// </summary>
    private Boolean isNotVerticalyMoving = true;
    private Boolean inputsEnable = true;
    /// <summary>
    /// Holds 1 for right and -1 for left. Stop sets it to 0, which halts sideways movement.
    /// </summary>
    private float followingDirection = 1;

    private Vector2 myDirection = new Vector2();
	private float maxAngleToJump = 45.0f;

    /// <summary>
    /// The shake time falls by decreaseFactor per second, so a shake length of 0.2 lasts 0.1
    /// seconds.
    /// </summary>
    private float screenShakeLength = 0f;
    private float shakeAmount = 0.05f;
    private float decreaseFactor = 2f;
    private Camera cameraToShake;

	private float levelEndTime;
	private bool hasEnd = false;

    [Header("Particle Effects Prefabs")]
    public ParticleSystem normalCoinParticles;
    public ParticleSystem bigCoinParticles;
    public ParticleSystem specialCoinParticles;
    public ParticleSystem dustParticles;
    public ParticleSystem hitParticles;

    /// <summary>
    /// Maps an enemy Id to the time of its last stomp, so one enemy can't be stomped again within
    /// 0.2 seconds.
    /// </summary>
    private Dictionary<int, float> CollidedEnemies = new Dictionary<int, float>();

    /// <summary>
    /// True while no touch is in progress. It lets a new touch that begins over UI be ignored.
    /// </summary>
    private Boolean hasEnded = true;

    // Use this for initialization
    void Start()
    {
        // Two-button mode is used when no mode has been saved; the value is cast straight to
        // ControlMode without a range check.
        currentMode = (ControlMode)PlayerPrefs.GetInt("ControlMode", (int)ControlMode.TwoButtonGame);
        TwoButtonVisual.SetActive(currentMode == ControlMode.TwoButtonGame);
        cameraToShake = Camera.main;
		// The level ends levelDuration seconds after this component starts, checked in Update.
		levelEndTime = Time.time + GameManager.PlayerInfo.levelDuration;
        currentSpeed = GameManager.PlayerStats.speed;
    }

    void OnEnable()
    {
        // Kill streak and stomp times are cleared each time the component is re-enabled.
        m_jumpKillBonus = 0;
        CollidedEnemies.Clear();
    }

    void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        Debug.DrawRay(start, dir, color);
    }

    private void addCoin(int number, Vector2 pos)
    {
        // Shows a floating "+N" label at the pickup point under level and removes it after one
        // second. collectedCoins rises at once.
        GameObject go = Instantiate(ScoreAnimation, level.transform);
        go.GetComponentInChildren<TextMeshPro>().text = "+" + number.ToString();
        go.transform.position = pos;
        Destroy(go.gameObject, 1f);
        collectedCoins += number;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "CollectableObject")
        {
            Coin coin = col.gameObject.GetComponent<Coin>();
            if (coin.coinType == Coin.CoinType.Normal)
            {
                m_actionSceneLauncher.ShowParticles(normalCoinParticles, col.transform.position);
                m_playerSound.Coin1.Play();
            }
            else if (coin.coinType == Coin.CoinType.Big)
            {
                m_actionSceneLauncher.ShowParticles(bigCoinParticles, col.transform.position);
                m_playerSound.Coin2.Play();
            }
            else if (coin.coinType == Coin.CoinType.Special)
            {
                m_actionSceneLauncher.ShowParticles(specialCoinParticles, col.transform.position);
                m_playerSound.Coin3.Play();
            }
            // For example, a coin of value 5 with coinMultiplier 2 gains 10.
            var gain = coin.value * GameManager.CoinStats.coinMultiplier;
            addCoin(gain, col.transform.position);
            CollectedCoinAnimation anim = Instantiate(CollectedCoinFX, level.transform);
            anim.transform.position = coin.transform.position;
            anim.SetTarget(collectionCoinsTextAnimator.transform, collectionCoinsTextAnimator.gameObject, coin, gain, this);
            // Special coins go back to the shared pool. Other coins are only deactivated.
            if (coin.coinType == Coin.CoinType.Special)
            {
                PoolingService.Instance.CoinPool.Despawn(col.gameObject.GetComponent<Coin>());
            }
            else
            {
                col.gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        // While touching the camera collider, the player heads away from the side it is on: right
        // of x = 0 goes left, otherwise right.
        if (coll.gameObject.tag == "MainCamera")
        {
            if (this.transform.position.x > 0)
            {
                followingDirection = -1;
            }
            else
            {
                followingDirection = 1;
            }
        }
        if(coll.gameObject.tag == "Enemy"){

            EnemyController enemy = coll.gameObject.GetComponent<EnemyController>();     
            // When player and enemy overlap while facing each other, both turn around. At equal x
            // the player is sent left and the enemy right.
            if (this.transform.position.x > enemy.transform.position.x && followingDirection == -1 && enemy.followingDirection == 1){
                followingDirection = 1;
                enemy.followingDirection = -1;
            }
            else if(this.transform.position.x < enemy.transform.position.x && followingDirection == 1 && enemy.followingDirection == -1){
                enemy.followingDirection = 1;
                followingDirection = -1;
            }
            else if(this.transform.position.x == enemy.transform.position.x){
                enemy.followingDirection = 1;
                followingDirection = -1;
            }
        }
    }

    public void OnClicSkipDay()
    {
        Analytics.Instance.AddValue(Keys.NB_OF_SKIPPED_DAY, 1);
        m_audioSource.Play();
        m_actionSceneLauncher.SkipDay();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("Floor"))
        {
            usedDoubleJumped = false;
            usedJetpack = false;
            usedJump = false;
            jumpChained = 0;
            // Landing shows the extra-jump marker again if the double-jump bonus is owned.
            ExtraJump.SetActive(GameManager.HasThisBonus(BonusType.GPJump));
            m_jumpKillBonus = 0;
            m_actionSceneLauncher.ShowParticles(dustParticles, new Vector2(transform.position.x, transform.position.y - 0.5f));
        }

        if (coll.gameObject.tag == "MainCamera")
        {
            // On the right half the direction flips. On the left it stays as it is.
            if (this.transform.position.x > 0)
            {
                this.followingDirection *= -1;
            }
            else
            {
                this.followingDirection *= 1;
            }
        }

        // A contact counts as a stomp only when the player is within maxAngleToJump (45°) of
        // straight above the enemy.
        if (coll.gameObject.tag == "Enemy" && IsPlayerAboveEnemy(coll.gameObject, maxAngleToJump))
        {
            EnemyController enemy = coll.gameObject.GetComponent<EnemyController>();
            if (!CollidedEnemies.ContainsKey(enemy.Id) || Time.time - CollidedEnemies[enemy.Id] > 0.2f)
            {
                CollidedEnemies[enemy.Id] = Time.time;
                // Example: jumpChained 0 and bounceForceBonus 0 give 1, which uses bounceForce[0].
                // With three entries, a value that would reach 4 is capped at 3, which uses
                // bounceForce[2]. bounceForce must hold at least one entry.
                jumpChained = Mathf.Min(jumpChained + 1 + GameManager.EnemyStats.bounceForceBonus, GameManager.EnemyStats.bounceForce.Length);
                // Vertical speed is replaced, not added to. Sideways motion comes from Translate
                // in Update, so x velocity is set to zero.
                m_rigidBody.velocity = new Vector3(0f, GameManager.PlayerStats.jumpHeight + GameManager.EnemyStats.bounceForce[jumpChained - 1], 0f);
                m_playerSound.KillEnemy.Play();
                m_actionSceneLauncher.ShowParticles(hitParticles, coll.contacts[0].point);
                screenShakeLength = 0.2f;
                if (enemy.HP <= 1)
                { //Kill Enemy
                    // Example: enemyBonus 10 and multiplier 2 give 20. A streak of 2 adds 4, so
                    // 24, which is capped at baseMaxEnemyGain 15 × 2 = 30 and kept at 24. Adding
                    // enemy.CollectedCoins 5 gives 29.
                    int killBonus = GameManager.EnemyStats.enemyBonus * GameManager.EnemyStats.enemyKillMultiplier;
                    int progressiveBonus = m_jumpKillBonus * GameManager.EnemyStats.enemyKillMultiplier;
                    killBonus = Mathf.Min(killBonus + progressiveBonus, GameManager.EnemyStats.baseMaxEnemyGain * GameManager.EnemyStats.enemyKillMultiplier) + enemy.CollectedCoins;
                    addCoin(killBonus, coll.transform.position);
                    // Unlike coin pickups, kill rewards update the on-screen counter right away.
                    displayedCoins += killBonus;
                    collectionCoinsTextGUI.text = displayedCoins.ToString();
                    if (collectionCoinsTextAnimator.isActiveAndEnabled)
                    {
                        collectionCoinsTextAnimator.Play("Bounce",-1,0f);
                    }
                    // Incremented after paying, so the first kill after a landing gets no streak
                    // bonus.
                    m_jumpKillBonus++;

                    enemy.die();
                }
                else
                {
                    enemy.Hit(1);
                }
            }
        }
        else if (coll.gameObject.tag == "Enemy")
        {
            // For a side contact, if both face the same way only the player turns. Otherwise both
            // turn.
            if (followingDirection == coll.gameObject.GetComponent<EnemyController>().followingDirection)
            {
                followingDirection *= -1;
            }
            else
            {
                coll.gameObject.GetComponent<EnemyController>().followingDirection *= -1;
                followingDirection *= -1;
            }
        }
    }

    private bool IsPlayerAboveEnemy(GameObject enemy, float Theta)
    {
        // The angle is measured from the enemy's up axis to the line from enemy to player.
        // Straight above gives 0° and level beside gives 90°.
        Vector3 enemyToPlayer = gameObject.transform.position - enemy.transform.position;
        float angleFromEnemyUp = Vector3.Angle(enemy.transform.up, enemyToPlayer);
        return angleFromEnemyUp <= Theta;

    }

    // Update is called once per frame
    void Update()
    {
        // Runs once: spawning stops and the end sound plays.
        if (Time.time >= levelEndTime && !hasEnd)
        {
            hasEnd = true;
            m_enemySpawner.Stop();
            m_audioSource.Play();
        }
        // Called every frame while the level is over, the player is still and input is enabled.
        if(hasEnd && isNotVerticalyMoving && inputsEnable){
            m_actionSceneLauncher.PlayerReadyToEnd();
        }
        if (screenShakeLength > 0)
        {
            // insideUnitCircle times 0.05 gives a y offset within ±0.05. x is zeroed and z stays
            // at -10, so the camera's resting local position must be (0, 0, -10).
            Vector3 dir = UnityEngine.Random.insideUnitCircle * shakeAmount;
            dir.x = 0f;
            dir.z = -10f;//this makes it impossible to shake for x axis
            cameraToShake.transform.localPosition = dir;
            screenShakeLength -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            cameraToShake.transform.localPosition = new Vector3(0,0,-10f);
            screenShakeLength = 0f;

        }
        isGoingUp = m_rigidBody.velocity.y > 0;
        isGoingDown = m_rigidBody.velocity.y < 0;
        isNotVerticalyMoving = m_rigidBody.velocity == Vector2.zero;
        m_animator.SetBool("isFalling", isGoingDown);
        m_animator.SetBool("isJumping", isGoingUp);
        m_animator.SetBool("isGrounded", isNotVerticalyMoving);


        // Gravity switches to jetpackGravity only while falling after a jump made with the jetpack
        // bonus. Otherwise baseGravity is set again each frame.
        if (usedJetpack && isGoingDown)
        {
            m_rigidBody.gravityScale = GameManager.PlayerStats.jetpackGravity;
            Jetpack.SetActive(true);

        }
        else
        {
            m_rigidBody.gravityScale = GameManager.PlayerStats.baseGravity;
            Jetpack.SetActive(false);
        }

        checkForInputs();

        /* sync with followingDirection */

        if (followingDirection == 1)
        {
            if (gameObject.transform.localScale.x < 0)
            {
                gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
        }
        else if (followingDirection == -1)
        {
            if (gameObject.transform.localScale.x > 0)
            {
                gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
        }
         
        // Moves currentSpeed units per second horizontally, and nothing when followingDirection is
        // 0.
        myDirection.x = followingDirection * currentSpeed;
        transform.Translate(myDirection * Time.deltaTime);
    }

    public void setFollowingDirection(Direction dir){
        if(dir == Direction.LEFT){
            followingDirection = -1;
        }else if(dir == Direction.RIGHT){
            followingDirection = 1;
        }
        m_animator.Play(Animator.StringToHash("Run"));
    }

    public void Stop(){
        inputsEnable = false;
        followingDirection = 0;
    }
       
    /* check for multitouch */
    void checkForInputs(){
        // Input is ignored when disabled, while paused (timeScale 0) or when the pointer is over
        // UI.
        if(!inputsEnable || Time.timeScale == 0 || EventSystem.current.IsPointerOverGameObject()){return;}
        if(Input.touchCount > 0){
            Touch touch = Input.GetTouch(0);
            // Handle finger movements based on touch phase.
            if(touch.phase == TouchPhase.Began){
                if (hasEnded && EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                {
                    return;
                }
                if (currentMode == ControlMode.TwoButtonGame )
                {
                    // Example: on a 1080-wide screen, a touch at x 600 is past 540 and turns
                    // right. In one-button mode the direction is kept and only a jump happens.
                    if (touch.position.x > Screen.width / 2f)
                    {
                        followingDirection = 1;
                    }
                    else
                    {
                        followingDirection = -1;
                    }
                }
                Jump();
                hasEnded = false;

            }
            if (touch.phase == TouchPhase.Ended)
            {
                hasEnded = true;
            }
        }

    }
       
    public void Jump(bool forceJump = false)
    {
        // The double jump takes priority. It is allowed once per landing, only after a ground
        // jump, and it raises jumpChained so the next stomp bounces harder.
        if (usedJump && GameManager.HasThisBonus(BonusType.GPJump) && !usedDoubleJumped)
        {
            usedDoubleJumped = true;
            jumpChained++;
            m_rigidBody.velocity = new Vector3(0f, GameManager.PlayerStats.doubleJumpHeight, 0f);
            m_playerSound.Jump.Play();
            ExtraJump.SetActive(false);
        }
        else if (isNotVerticalyMoving)
        {
            usedJump = true;
            m_rigidBody.velocity = new Vector3(0f, GameManager.PlayerStats.jumpHeight, 0f);
        }

        // With the jetpack bonus, any call marks the jetpack as used, even if neither jump fired.
        if (GameManager.HasThisBonus(BonusType.GPJetpack))
        {
            usedJetpack = true;
        }
    }

    public void SetCurrentModeOneButton(){
        currentMode = ControlMode.OneButtonGame;
        // The choice is saved, so Start restores it in later sessions.
        PlayerPrefs.SetInt("ControlMode",(int)currentMode);
        TwoButtonVisual.SetActive(currentMode == ControlMode.TwoButtonGame);
    }

    public void SetCurrentModeTwoButton(){
        currentMode = ControlMode.TwoButtonGame;
        PlayerPrefs.SetInt("ControlMode",(int)currentMode);
        TwoButtonVisual.SetActive(currentMode == ControlMode.TwoButtonGame);
    }
}
