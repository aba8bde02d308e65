/*
 * A collectable coin that, once set to one of three types, grows in with a spring motion to that
 * type's scale and takes that type's value. Given positive gravity it falls until it drops below y
 * -6 and returns to the coin pool. Every disable raises OnDisabled, which CoinManager uses to free
 * the coin's slot.
 */
using System;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public enum CoinType { Normal, Big, Special }

    private CoinType type;
    private Animator _animator;

    public Rigidbody2D m_rigidbody2D;

    /// <summary>
    /// Valeur rapportée par la pièce.
    /// </summary>
    public int value = 1;

    private float lerpTime = 0.5f;
    private Vector2 aimedScale = Vector2.zero;
    private Vector2 initScale = Vector2.zero;
    private float currentLerpTime;
    private bool m_checkGravity = false;

    /// <summary>
    /// Raised on every disable, whatever deactivates the coin.
    /// </summary>
    public event Action OnDisabled;
    public CoinType coinType { get { return type; } }

    void OnEnable()
    {
        // Replays the type's animation on activation, covering Set calls made while the object was
        // inactive and could not play it.
        switch (type)
        {
            case CoinType.Normal:
                _animator.Play("CollectableCoin");
                break;
            case CoinType.Big:
                _animator.Play("CollectableCoin");
                break;
            case CoinType.Special:
                _animator.Play("SpecialCoin");
                break;
            default:
                break;
        }
    }

    void OnDisable()
    {
        if (OnDisabled == null) return;
        OnDisabled();
    }

    void Awake()
    {
        m_rigidbody2D = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public void Reset()
    {
        // Zero gravity also turns off the fall check in Update.
        SetGravityScale(0f);
    }

    public void SetBigCoin()
    {
        // Scale starts at zero and the timer restarts, so Update grows the coin to aimedScale over
        // lerpTime (0.5 s).
        transform.localScale = Vector3.zero;
        aimedScale = new Vector3(1.5f, 1.5f, 1.5f);
        if(_animator != null && gameObject.activeInHierarchy)
        {
            _animator.Play("CollectableCoin");
        }
        // Big coins are worth 3, special 5, normal 1.
        value = 3;
        type = CoinType.Big;
        currentLerpTime = 0f;
    }

    public void SetSpecialCoin()
    {
        transform.localScale = Vector3.zero;
        aimedScale = new Vector3(1.5f, 1.5f, 1.5f);
        if (_animator != null && gameObject.activeInHierarchy)
        {
            _animator.Play("SpecialCoin");
        }
        value = 5;
        type = CoinType.Special;
        currentLerpTime = 0f;
    }

    public void SetNormalCoin()
    {
        transform.localScale = Vector3.zero;
        aimedScale = new Vector3(1f, 1f, 1f);
        if (_animator != null && gameObject.activeInHierarchy)
        {
            _animator.Play("CollectableCoin");
        }
        value = 1;
        type = CoinType.Normal;
        currentLerpTime = 0f;
    }

    public void SetGravityScale(float p_value)
    {
        m_rigidbody2D.gravityScale = p_value;
        m_checkGravity = p_value > 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentLerpTime < lerpTime)
        {
            currentLerpTime += Time.deltaTime;
            if (currentLerpTime > lerpTime)
            {
                currentLerpTime = lerpTime;
            }

            float perc = currentLerpTime / lerpTime;

            // initScale is never changed, so every grow-in starts from zero scale; perc runs from
            // 0 to 1 and the block stops once the timer reaches lerpTime.
            transform.localScale = Motion.Spring(initScale, aimedScale, perc, 0.5f, 2.5f, 2.2f, 1.2f);
        }

        if (m_checkGravity)
        {
            // Only coins given positive gravity are checked, so coins with zero gravity never
            // reach this despawn.
            if (transform.position.y < -6f)
            {
                PoolingService.Instance.CoinPool.Despawn(this);
            }
        }
    }
}
