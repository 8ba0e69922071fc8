/*
 * Runs melee attacks for an object whose name starts with "Player" or "Enemy". Update calls Hit
 * every frame while StartHit has set the request flag. A timer re-arms isCanHit every hitSpeed
 * seconds, which limits how often an attack can land. A player attack casts four rays with a layer
 * mask chosen by PlayerState's instrument and sends each distinct target to Damaged. Damaged hurts
 * enemies, the player or resource objects, plays sounds and grants experience. Switch toggles
 * isHit and, when it turns off, applies an instrument change that Dig queued; PlayerMove.Met calls
 * it.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerHit : MonoBehaviour
{
    private bool isHit;
    private float hitSpeed;

    private bool isPlayerNeedHit;

    private PlayerMove pm;
    private ChangeInstrument ci;
    public SelectInstrument selectInstr;
    private PlayerDig pd;

    private PlayerSounds ps;

    private Animator animator;
    public MeshRenderer mesh;

    private bool isNeedChangeInstrument;
    private int instrNumb;

    private float timer;
    private bool isCanHit;

    // Start is called before the first frame update
    void Start()
    {
        // The name prefix picks the role: enemies may attack every 0.5 s, players every 0.2 s.
        // Names need at least six characters, because the second check always takes a
        // six-character Substring.
        if (gameObject.name.Substring(0, 5) == "Enemy")
        {
            hitSpeed = 0.5f;
            pm = GetComponentInParent<PlayerMove>();
        }
        if (gameObject.name.Substring(0, 6) == "Player")
        {
            hitSpeed = 0.2f;
            pm = GetComponentInParent<PlayerMove>();
            ci = GetComponent<ChangeInstrument>();
            pd = GetComponentInParent<PlayerDig>();
            animator = GetComponentInParent<Animator>();

            // For players this replaces whatever mesh was assigned in the inspector.
            mesh = GetComponentInChildren<MeshRenderer>();
        }

        // Sounds are looked up for both roles, since Damaged plays them for either.
        ps = GetComponentInParent<PlayerSounds>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the request flag is set, Hit is tried every frame, and the isCanHit gate inside
        // Hit keeps it to one attack per hitSpeed.
        if (isPlayerNeedHit)
        {
            Hit();
        }
        else
        {

        }

        // The timer runs whether or not an attack happens, so isCanHit becomes true once hitSpeed
        // has passed and stays true until Hit uses it. For example, with hitSpeed 0.2 at 60 fps,
        // the 13th frame (about 0.217 s) passes 0.2.
        timer += Time.deltaTime;
        if (timer > hitSpeed)
        {
            isCanHit = true;
            timer = 0;
        }
    }

    public void Hit()
    {
        // While isHit is true between two Switch calls, every attack is blocked.
        if (!isHit && isCanHit)
        {
            isCanHit = false;
            if (gameObject.name.Substring(0, 6) == "Player")
            {
                // Instrument 0 targets layer 10 only, 1 adds layer 11 and 2 adds layer 12. Any
                // other value keeps the layer 0 mask.
                int i = PlayerState.GetInstrument();
                int layerMask = 1 << 0;

                RaycastHit2D[] hits = new RaycastHit2D[4];
                if (i == 0)
                {
                    layerMask = 1 << 10;
                }
                if (i == 1)
                {
                    layerMask = 1 << 10 | 1 << 11;
                }
                if (i == 2)
                {
                    layerMask = 1 << 10 | 1 << 12;
                }

                // All four rays start at the position with y lowered by 0.1. They point forward
                // (length 1), forward-up and forward-down (length 1.3) and straight up (length 1).
                // Forward follows pm.isTurnLeft.
                hits[0] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1), 1, layerMask);
                hits[1] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1) + Vector2.up, 1.3f, layerMask);
                hits[2] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft ? -1 : 1) - Vector2.up, 1.3f, layerMask);
                hits[3] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f),  Vector2.up, 1, layerMask);


                // Instrument 2 also casts a separate forward ray against layer 8 from the
                // unshifted position. It passes the hit's x offset, that mask and the hit
                // transform to PlayerDig.TakeDamage, on top of the four damage rays.
                if (i == 2)
                {
                    layerMask = 1 << 8;
                    RaycastHit2D groundHit = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft ? -1 : 1), 1, layerMask);
                    if (groundHit.transform != null)
                    {
                        pd.TakeDamage(groundHit.point.x - transform.position.x, layerMask, groundHit.transform);
                    }
                }

                // hits[0] always goes to Damaged. Later rays are skipped when they hit the same
                // transform as an earlier ray. Empty hits have a null transform and Damaged ignores
                // them.
                Damaged(hits[0]);

                for (int j = 1; j < hits.Length; j++)
                {
                    // FindIndex looks only at indices 0 to j-1. For example, a rock met by hits[0]
                    // and hits[1] is damaged once, while two different enemies in hits[1] and
                    // hits[3] both take damage.
                    if (hits[j].transform != null && System.Array.FindIndex(hits, 0, j, h => hits[j].transform.Equals(h.transform)) >= 0)
                        continue;
                    Damaged(hits[j]);
                }

                // The animator is assigned only in the Player branch of Start.
                animator.SetTrigger("Hit");
            }
            else if (gameObject.name.Substring(0, 5) == "Enemy")
            {
                // An enemy casts a single forward ray of length 1 against layer 2, with its facing
                // taken from its parent PlayerMove.
                int layerMask = 1 << 2;
                RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft ? -1 : 1), 1, layerMask);

                if (hit.transform != null)
                    Damaged(hit);
            }
        }
        
    }

    /// <summary>
    /// When isHit returns to false and Dig has queued a change, the instrument saved by Dig is
    /// restored and the queue flag is cleared.
    /// </summary>
    public void Switch()
    {
        isHit = !isHit;

        if (!isHit && isNeedChangeInstrument)
        {
            ci.Change(instrNumb);
            isNeedChangeInstrument = false;
        }
    }

    public void Hit(RaycastHit2D hit)
    {
        if (gameObject.name.Substring(0, 6) == "Player")
        {
        }
        else if (gameObject.name.Substring(0, 5) == "Enemy")
        {

        }
    }

    /// <summary>
    /// A null transform means the ray found nothing, and nothing happens. Otherwise the collider's
    /// tag picks one of three branches: enemy, player or anything else.
    /// </summary>
    private void Damaged(RaycastHit2D hit)
    {
        if (hit.transform != null)
        {
            
            if (hit.collider.gameObject.tag == "Enemy")
            {
                EnemyHealth eh = hit.collider.GetComponent<EnemyHealth>();
                // Enemies lose the current instrument damage from PlayerState, for example 6 with
                // instrument 0.
                eh.AddHealth(-PlayerState.GetDamage());
                // The 0.1 s upward bump is kept in eh.twen so that it can be killed on death, and
                // so it stops moving the transform while the death tweens run.
                eh.twen = hit.collider.transform.DOMoveY(eh.transform.position.y + 0.2f, 0.1f);
                if (eh.GetHealth() <= 0)
                {
                    if (eh.twen != null) eh.twen.Kill();
                    eh.col.enabled = false;
                    AddExp(10);
                    if (hit.collider.GetComponent<PlayerMove>() != null)
                    {
                        hit.collider.GetComponent<PlayerMove>().Death();
                    }
                    else if (hit.collider.GetComponent<EnemyFly>() != null)
                    {
                        hit.collider.GetComponent<EnemyFly>().Death();
                    }
                }
                ps.PlaySound(1);
            }
            else if(hit.collider.gameObject.tag == "Player")
            {
                // The player always loses exactly 1 health from the shared PlayerState, whatever
                // the hitter's damage.
                PlayerState.AddHealth(-1);

                // The first TextMesh under the hit player is cloned without a parent, 1 unit above
                // the target, then made visible.
                GameObject textGo = Instantiate(hit.collider.GetComponentInChildren<TextMesh>().gameObject, new Vector3(hit.transform.position.x, hit.transform.position.y + 1, hit.transform.position.z), new Quaternion());
                textGo.GetComponent<MeshRenderer>().enabled = true;
                // A clone whose x scale reads -1 is set back to 1 so the text is not mirrored.
                if (textGo.transform.lossyScale.x == -1)
                {
                    textGo.transform.localScale = new Vector3(1, 1, 1);
                }

                // The text rises 1 unit over 3 seconds, then the clone is destroyed.
                textGo.transform.DOMoveY(textGo.transform.position.y + 1, 3).OnComplete(() =>
                {
                    Destroy(textGo);
                });

                if (PlayerState.GetHealth() <= 0)
                {
                    hit.collider.GetComponent<PlayerMove>().Death();
                }
                ps.PlaySound(1);
            }
            else
            {
                // Any other tag counts only if the object has a ResConnection. Each hit that
                // leaves its health at or below 0 grants 1 experience. The tags Tree and Rock
                // choose sounds 3 and 4.
                ResConnection rc = hit.collider.GetComponent<ResConnection>();
                if (rc != null)
                {
                    rc.TakeDamage();
                    if (rc.GetHealth() <= 0)
                    {
                        AddExp(1);
                    }
                    if(hit.collider.tag == "Tree")
                    {
                        ps.PlaySound(3);
                    }
                    else if(hit.collider.tag == "Rock")
                    {
                        ps.PlaySound(4);
                    }
                }
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// While isHit is false, Dig plays the hit animation, switches to instrument 2 and remembers
    /// startInstrument so that Switch can switch back.
    /// </summary>
    public void Dig(int startInstrument)
    {
        if (!isHit)
        {
            if(animator != null)
            {
                animator.SetTrigger("Hit");
            }
            
            ci.Change(2);
            isNeedChangeInstrument = true;
            instrNumb = startInstrument;
        }
    }



    private void OnTriggerEnter2D(Collider2D other)
    {
    }

    private void OnTriggerStay2D(Collider2D other)
    {
    }

    /// <summary>
    /// StartHit and StopHit only set the flag that Update reads. The attack itself still waits for
    /// the timer.
    /// </summary>
    public void StartHit()
    {
        isPlayerNeedHit = true;
    }

    public void StopHit()
    {
        isPlayerNeedHit = false;
    }

    /// <summary>
    /// Experience goes to the shared PlayerState, and a floating text appears through this object's
    /// PlayerMove.
    /// </summary>
    private void AddExp(int i)
    {
        PlayerState.AddExp(i);
        pm.ShowExpText(i);
    }
}
