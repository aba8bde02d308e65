/*
 * Animates one collected coin. It first eases toward the player for a short random delay, then
 * follows a quadratic Bezier curve to the coin counter. On arrival it hides itself, adds its value
 * to the player's displayed coins and bounces the counter. SetTarget has to be called first, since
 * it sets the player, the target and the moving flag that Update needs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CollectedCoinAnimation : MonoBehaviour
{
    [SerializeField] private SpriteRenderer m_spriteRenderer;
    [SerializeField] private Sprite m_specialCoin;
    [SerializeField] private Animator m_animator;

    private float lerpTime = 0.6f;
    private float currentLerpTime;

    private Vector2 startPos;
    private Vector2 endPos;
    private Vector3 intermediatePos;
    private Vector2 controlPos;

    private float delay = 0.6f;
    private float delayLerpTime;

    private float lerpSpeed = 0.08f;

    private float m_perc;

    private bool moving;

    private Animator targetAnimator;
    private TextMeshProUGUI collectionCoinsTextGUI;

    private PlayerController player;

    private int value;

    /// <summary>
    /// Quadratic Bezier curve: t = 0 gives Start, t = 1 gives End, and t = 0.5 gives 0.25 Start +
    /// 0.5 Control + 0.25 End.
    /// </summary>
    private Vector2 Bezier2(Vector2 Start, Vector2 Control, Vector2 End, float t)
    {
        return (1 - t) * (1 - t) * Start + 2 * t * (1 - t) * Control + t * t * End;
    }

    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
        // Random delay and easing speed per coin, so coins collected together do not move in
        // lockstep.
        delay = Random.Range(0.3f, 0.4f);
        lerpSpeed = Random.Range(0.06f, 0.1f);
    }

    public void SetTarget(Transform p_target, GameObject p_collectionCoinsTextGUI, Coin p_coin, int number, PlayerController p_player)
    {
        m_animator.speed = 4;
        m_animator.Play("CollectableCoin");
        // Special coins swap both their sprite and their animation.
        if (p_coin.coinType == Coin.CoinType.Special)
        {
            m_spriteRenderer.sprite = m_specialCoin;
            m_animator.Play("SpecialCoin");
        }

        value = number;
        player = p_player;
        targetAnimator = p_collectionCoinsTextGUI.GetComponent<Animator>();
        collectionCoinsTextGUI = p_collectionCoinsTextGUI.GetComponent<TextMeshProUGUI>();

        startPos = transform.position;
        // Resetting the delay timer makes a reused object start again from the drift phase.
        delayLerpTime = 0;
        intermediatePos = new Vector3(0, Random.Range(-0.2f, 0.2f));

        endPos = p_target.position;
        moving = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            if (delayLerpTime < delay)
            {
                delayLerpTime += Time.deltaTime;
                // When the delay ends, the current position becomes the curve start. The control
                // point goes 1.5 units toward the horizontal centre (left when x is 0 or more),
                // which bends the path into an arc.
                if (delayLerpTime > delay)
                {
                    delayLerpTime = delay;

                    startPos = transform.position;
                    
                    controlPos = transform.position +new Vector3(transform.position.x >= 0 ? -1.5f: 1.5f, 0);

                    currentLerpTime = 0;
                    
                }

                // Each frame covers lerpSpeed of the remaining distance, so the drift depends on
                // frame rate.
                transform.position = Vector2.Lerp(transform.position, player.transform.position+ intermediatePos, lerpSpeed);
            }
            else
            {
                currentLerpTime += Time.deltaTime;
                // On arrival, the coin is credited and the counter is updated only now, so the
                // count rises as each coin lands.
                if (currentLerpTime > lerpTime)
                {
                    currentLerpTime = lerpTime;
                    moving = false;
                    gameObject.SetActive(false);

                    player.displayedCoins += value;
                    collectionCoinsTextGUI.text =player.displayedCoins.ToString();

                    // The bounce plays only when the counter's animator is active.
                    if (targetAnimator.isActiveAndEnabled)
                    {
                        targetAnimator.Play("Bounce", -1, 0);
                    }
                }
                m_perc = currentLerpTime / lerpTime;

                transform.position = Bezier2(startPos,controlPos,endPos, m_perc);
            }
        }
    }
}
