/*
 * Lets a small enemy hurt the player at most once per second and damage a resource once per call;
 * Update counts the one-second cooldown while isCanHit is false.
 */
using DG.Tweening;
using UnityEngine;

public class LitleEnemyHit : MonoBehaviour
{
    private bool isCanHit = true;
    private float hitSpeed;
    private float timer;

    private PlayerSounds ps;

    // Use this for initialization
    private void Start()
    {
        isCanHit = true;
        timer = 0;

        ps = GetComponentInParent<PlayerSounds>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isCanHit)
        {
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                timer = 0;
                isCanHit = true;
            }
        }
    }

    public void Hit(Transform player)
    {
        if (isCanHit)
        {
            isCanHit = false;
            PlayerState.AddHealth(-1);

            // Clones the player's child TextMesh one unit above the player and makes it visible,
            // then floats it up one more unit over three seconds and destroys the clone.
            GameObject go = Instantiate(player.GetComponentInChildren<TextMesh>().gameObject, new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), Quaternion.identity);

            go.GetComponent<MeshRenderer>().enabled = true;

            go.transform.DOMoveY(go.transform.position.y + 1, 3).OnComplete(() =>
            {
                Destroy(go);
            });

            // Death runs on the hit that brings health to zero or below.
            if (PlayerState.GetHealth() <= 0)
            {
                player.GetComponent<PlayerMove>().Death();
            }

            ps.PlaySound(1);
        }
    }

    public void Hit(RaycastHit2D hit)
    {
        // The hit collider has to carry ResConnection; each call removes one point.
        ResConnection re = hit.collider.GetComponent<ResConnection>();

        re.TakeDamage();
    }
}
