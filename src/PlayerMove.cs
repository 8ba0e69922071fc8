/*
 * Moves a Player- or Enemy-tagged character sideways by a fixed step each physics tick. It jumps
 * with an upward force when a downward ray finds ground, and it plays death tweens. Awake chooses
 * the speed and the body height used by that ray from the tag, and gets BotsSpaun and Pause from
 * the main camera. Move sets direction and facing, and PlayerHit reads the facing through
 * isTurnLeft. Death runs once: the player version stops camera following, shows ads and pauses;
 * the enemy version may drop food or water, then leaves BotsSpaun and destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerMove : MonoBehaviour
{
    public bool isGrounded = true;
    public bool isTurnLeft;

    private Rigidbody2D _rb;
    private int playerTurn;

    private Vector3 deltaX = new Vector3(1, 0, 0);

    private bool isDeath;

    private BotsSpaun bp;
    private Pause pause;

    private TextMesh textExp;

    void Awake()
    {
        if (gameObject.tag == "Player")
        {
            _rb = gameObject.GetComponent<Rigidbody2D>();
            // Index 1 of the child TextMeshes is the experience-text template, so a player needs
            // at least two of them.
            textExp = gameObject.GetComponentsInChildren<TextMesh>()[1];

            speed = 0.1f;
            dPos = new Vector3(speed, 0, 0);
            ph = gameObject.GetComponentInChildren<PlayerHit>();
            // bodyHeight sets the length of the ground ray in Jump.
            bodyHeight = transform.localScale.y;

        }
        else
        {
            _rb = gameObject.GetComponent<Rigidbody2D>();

            speed = 0.06f;
            dPos = new Vector3(speed, 0, 0);
            ec = GetComponent<EnemyController>();
            // GetComponentsInChildren lists the object's own Transform first, so index 1 is the
            // first child.
            bodyHeight = GetComponentsInChildren<Transform>()[1].localScale.y;
        }

        bp = Camera.main.GetComponent<BotsSpaun>();
        pause = Camera.main.GetComponent<Pause>();

        ps = GetComponent<PlayerSounds>();
        animator = GetComponent<Animator>();
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        

    }

    private void FixedUpdate()
    {
        // Movement writes the position directly rather than using velocity. At the default 50 Hz
        // physics step, 0.1 per tick is 5 units/s for the player and 0.06 is 3 units/s for an
        // enemy. Ticks during a pause are skipped.
        if (playerTurn != 0 && !pause.GetPause())
        {
            transform.position += dPos * playerTurn;
        }
    }

    private float speed;
    private Vector3 dPos;

    /// <summary>
    /// The argument is expected to be -1, 0 or 1. A value of ±1 sets the x scale to ±1 and the
    /// facing; 0 stops movement and keeps the facing.
    /// </summary>
    public void Move(int i)
    {
        playerTurn = i;
        if (i == 1)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = false;
        }
        else if (i == -1)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = true;
        }

        if (animator != null)
        {
            if (i == 0)
            {
                animator.SetBool("IsMove", false);
            }
            else
            {
                animator.SetBool("IsMove", true);
            }
        }
        
    }

    /// <summary>
    /// StartJump only fires the animation trigger; Jump applies the force.
    /// </summary>
    public void StartJump()
    {
        if (animator != null)
        {
            animator.SetTrigger("Jump");
        }
    }

    public void Jump()
    {
        // The ray looks down bodyHeight/2 + 0.1 units on layers 8 and 13; a body height of 2 gives
        // 1.1. Only a hit adds the 400 upward force, yet isGrounded turns false either way.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, bodyHeight / 2 + 0.1f, (1 << 8) | (1 << 13));
        if (hit.transform != null)
        {
            _rb.AddForce(new Vector2(0, 400));
            isGrounded = false;

            if (ps != null)
            {
                ps.PlaySound(0);
            }
        }
        else
        {
            isGrounded = false;
        }
    }

    private EnemyController ec;

    float bodyHeight;

    private PlayerSounds ps;
    private Animator animator;

    private PlayerHit ph;
    /// <summary>
    /// ph is set only for Player-tagged objects.
    /// </summary>
    public void Met()
    {
        ph.Switch();
    }

    public void Death()
    {
        // isDeath makes repeated calls do nothing, for example when PlayerHit and PlayerState both
        // report death.
        if (!isDeath)
        {
            isDeath = true;
            if (gameObject.tag == "Player")
            {
                ps.PlaySound(2);
                Camera.main.GetComponent<CameraFolow>().enabled = false;
                // The player rises 2 units in 0.2 s, then falls 8 units in 0.8 s. Only after the
                // fall ends are ads shown and the game paused.
                transform.DOMoveY(transform.position.y + 2, 0.2f)
                    .OnComplete(() =>
                {
                    transform.DOMoveY(transform.position.y - 8, 0.8f)
                    .OnComplete(() =>
                    {
                        AdsWrapper.ShowAds();
                        Camera.main.GetComponent<Pause>().Paused(true);
                    });
                });
            }
            else if (gameObject.tag == "Enemy")
            {
                // Range(0, 5) with ints returns 0 to 4, so food drops with chance 1/5, water with
                // chance 1/5, and nothing 3/5 of the time. Drops land one unit behind the facing.
                int rnd = UnityEngine.Random.Range(0, 5);
                if (rnd == 0)
                {
                    Instantiate(ec.Food, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
                }
                else if (rnd == 1)
                {
                    Instantiate(ec.Water, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
                }

                // The enemy flies back against its facing, 1 unit across and 2 up, then 2 more
                // across and 8 down. z is forced to 0. Only then does BotsSpaun lose it.
                transform.DOMove(new Vector3(transform.position.x + (isTurnLeft ? 1: -1), transform.position.y + 2, 0), 0.2f)
                    .OnComplete(() =>
                    {
                        transform.DOMove(new Vector3(transform.position.x + (isTurnLeft ? 2 : -2), transform.position.y - 8, 0), 0.8f)
                    .OnComplete(() =>
                    {
                        bp.RemoveEnemy();
                        Destroy(gameObject);
                    });
                    });
            }
        }
    }

    /// <summary>
    /// Unlike playerTurn, the result is always -1 or 1 and never 0.
    /// </summary>
    public int GetPlayerTurn()
    {
        return isTurnLeft ? -1 : 1;
    }

    public void ShowExpText(int i)
    {
        // For i = 10 the clone shows "+10xp" 1.5 units above the character, rises 1 unit over 3 s
        // and is destroyed.
        GameObject textExpGo = Instantiate(textExp.gameObject, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), new Quaternion());
        textExpGo.GetComponent<MeshRenderer>().enabled = true;
        textExpGo.GetComponent<TextMesh>().text = "+" + i.ToString() + "xp";
        if (textExpGo.transform.lossyScale.x == -1)
        {
            textExpGo.transform.localScale = new Vector3(1, 1, 1);
        }
        
        textExpGo.transform.DOMoveY(textExpGo.transform.position.y +1, 3).OnComplete(()=> {
            Destroy(textExpGo);
        });
    }
}
