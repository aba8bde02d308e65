/*
 * An enemy that walks horizontally at EnemyStats.speed and auto-jumps every 2.3 s while its
 * vertical velocity is zero. It turns back toward x 0 on touching the camera, bounces off the
 * player when landing on it and fills a capped wallet from the coins it touches. The HP and
 * CollectedCoins setters keep the hat and wallet sprites in step with their values. Reset restores
 * what the launcher's outro and die change, and Update returns the enemy to the pool once it falls
 * below y -6.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;

    [SerializeField]
    private Rigidbody2D m_rigidBody;

    [SerializeField]
    private SpriteRenderer m_spriteRenderer;

    [SerializeField]
    private BoxCollider2D[] m_boxColliders;

    [SerializeField]
    private Color aliveColor;
    [SerializeField]
    private Color deadColor;

    [SerializeField]
    private ParticleSystem stolenCoinParticles;
    [SerializeField]
    private ParticleSystem normalCoinParticles;
    [SerializeField]
    private ParticleSystem bigCoinParticles;
    [SerializeField]
    private ParticleSystem specialCoinParticles;

    [SerializeField]
    private GameObject CoinInWalletSprite;
    [SerializeField]
    private GameObject NormalHatSprite;
    [SerializeField]
    private GameObject BigHatSprite;
    [SerializeField]
    private GameObject MonocleSprite;

    int m_collectedCoins = 0;

    public int CollectedCoins
    {
        get { return m_collectedCoins; }
        private set
        {
            m_collectedCoins = value;
            // The wallet sprite is visible only while coins are held.
            CoinInWalletSprite.SetActive(m_collectedCoins > 0);
        }
    }

    bool isNotVerticalyMoving = true;
    bool isGoingUp = false;
    bool isGoingDown = false;

    public int Id;

    /// <summary>
    /// Shared by all enemies; each Reset takes the next number, so a reused enemy gets a new Id and
    /// name.
    /// </summary>
    public static int EnemyNumbering = 0;

    /// <summary>
    /// 1 moves right, -1 left, 0 stands still; Update also flips the sprite from its sign.
    /// </summary>
    public float followingDirection = 1f;
    float maxAngleToJump = 35f;
    bool autojump = true;
    float jumpWaitTime = 2.3f;
    float nextJumpTime;
    int jumpChained;

    Vector2 direction = new Vector2();
    private int m_hp = 1;

    public int HP
    {
        get { return m_hp; }
        private set
        {
            m_hp = value;
            // More than 1 HP shows the big hat; 1 or less shows the normal one.
            NormalHatSprite.SetActive(m_hp <= 1);
            BigHatSprite.SetActive(m_hp > 1);
        }
    }

    // Use this for initialization
    void Start ()
    {
        Reset();
	}

    public void Reset()
    {
        HP = GameManager.EnemyStats.enemyHP;
        // The first auto-jump comes jumpWaitTime seconds after the reset.
        nextJumpTime = Time.time + jumpWaitTime;
        Id = EnemyNumbering++;
        this.name = "Enemy #" + Id;

        MonocleSprite.SetActive(GameManager.HasThisBonus(BonusType.CoinMore));

        gameObject.layer = LayerMask.NameToLayer("Enemy");
        CollectedCoins = 0;
        foreach (BoxCollider2D box in m_boxColliders)
        {
            box.isTrigger = false;
        }

        m_spriteRenderer.color = aliveColor;

        m_rigidBody.velocity = Vector3.zero;
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "CollectableObject")
        {
            Coin c = col.gameObject.GetComponent<Coin>();
            // With no wallet capacity, the stolen-coin particles play whatever the coin type and
            // nothing is added.
            if (GameManager.EnemyStats.walletCapacity <= 0)
            {
                ActionSceneLauncher.Instance.ShowParticles(stolenCoinParticles, col.transform.position);
            }
            else if (c.coinType == Coin.CoinType.Normal)
            {
                ActionSceneLauncher.Instance.ShowParticles(normalCoinParticles, col.transform.position);
            }
            else if (c.coinType == Coin.CoinType.Big)
            {
                ActionSceneLauncher.Instance.ShowParticles(bigCoinParticles, col.transform.position);
            }
            else if (c.coinType == Coin.CoinType.Special)
            {
                ActionSceneLauncher.Instance.ShowParticles(specialCoinParticles, col.transform.position);
            }

            if(GameManager.EnemyStats.walletCapacity > 0)
            {
                // Example: capacity 10, holding 8, a big coin (value 3) with multiplier 2 gives
                // min(8 + 6, 10) = 10.
                CollectedCoins = Mathf.Min(CollectedCoins + (c.value * GameManager.CoinStats.coinMultiplier), GameManager.EnemyStats.walletCapacity);
            }

            // Only special coins go back to the pool; others are just deactivated, which for row
            // coins frees their CoinManager slot through OnDisabled.
            if(c.coinType == Coin.CoinType.Special)
            {
                PoolingService.Instance.CoinPool.Despawn(c);
            }
            else 
            {
                col.gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "MainCamera")
        {
            // Turns toward x 0: from the right half the enemy heads left, otherwise right.
            if (transform.position.x > 0)
            {
                followingDirection = -1f;
            }
            else
            {
                followingDirection = 1f;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Floor")
        {
            // jumpChained counts player bounces since the last floor contact.
            jumpChained = 0;
        }

        if (coll.gameObject.tag == "MainCamera")
        {
            if (transform.position.x > 0)
            {
                followingDirection = -1f;
            }
            else
            {
                followingDirection = 1f;
            }
        }

        if (coll.gameObject.tag == "Player" && IsEnemyAbovePlayer(coll.gameObject, maxAngleToJump))
        {
            jumpChained++;
            // The bounce adds bounceForce[0] to the normal jump velocity and sets horizontal
            // velocity to zero.
            m_rigidBody.velocity = new Vector3(0f, GameManager.EnemyStats.jumpHeight + GameManager.EnemyStats.bounceForce[0], 0f);
        }
    }

    bool IsEnemyAbovePlayer(GameObject player, float Theta)
    {
        // Measures the angle between the player's up axis and the player-to-enemy vector: straight
        // above gives 0 degrees and level beside gives 90, so with the 35-degree limit only
        // near-vertical landings bounce.
        Vector3 directionBetween = gameObject.transform.position - player.transform.position;
        float angle = Vector3.Angle(player.transform.up, directionBetween);

        if (angle <= Theta)
        {
            return true;
        }

        return false;
    }

    public void setFollowingDirection(Direction dir)
    {
        if (dir == Direction.LEFT)
        {
            followingDirection = -1f;
        }
        else if(dir == Direction.RIGHT)
        {
            followingDirection = 1f;
        }
        else
        {
            // Any other Direction stops horizontal movement.
            followingDirection = 0f;
        }
    }

    public void Hit(int p_value = 1)
    {
        HP = HP - p_value;
    }

    public void die()
    {
        // A dead enemy drops its coins and its colliders become triggers.
        CollectedCoins = 0;
        foreach (BoxCollider2D box in m_boxColliders)
        {
            box.isTrigger = true;
        }
        m_spriteRenderer.color = deadColor;
    }

    public void Stop()
    {
        followingDirection = 0f;
        autojump = false;
    }

	// Update is called once per frame
	void Update ()
    {
        if(transform.position.y < -6f)
        {
            // Returns right after despawning so a pooled enemy does no more work this frame.
            PoolingService.Instance.EnemyPool.Despawn(this);
            return;
        }

        // Update des conditions de l'ennemi
        isGoingUp = (m_rigidBody.velocity.y > 0);
        isGoingDown = (m_rigidBody.velocity.y < 0);
        // Grounded means a vertical velocity of exactly zero, which also gates jump.
        isNotVerticalyMoving = (m_rigidBody.velocity.y == 0);

        // Si l'enemy a bien un animator
        if (m_animator != null)
        {
            // Update des valeurs
            m_animator.SetBool("isFalling", isGoingDown);
            m_animator.SetBool("isJumping", isGoingUp);
            m_animator.SetBool("isGrounded", isNotVerticalyMoving);
        }

        if(autojump)
        {
            // Il peut sauter tout seul
            if (Time.time > nextJumpTime)
            {
                jump();
                nextJumpTime = Time.time + jumpWaitTime;
            }
        }
        

        // Selon le sens, on retourne le sprite
        if (followingDirection == 1 && transform.localScale.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        else if (followingDirection == -1 && transform.localScale.x > 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        // Move en X
        direction.x = followingDirection * GameManager.EnemyStats.speed;
        // direction.y stays 0, so vertical motion comes only from the rigidbody.
        transform.Translate(direction * Time.deltaTime);
    }

    public void jump(bool forceJump = false)
    {
        if (isNotVerticalyMoving)
        {
            m_rigidBody.velocity = new Vector3(0f, GameManager.EnemyStats.jumpHeight, 0f);
        }
    }
}
