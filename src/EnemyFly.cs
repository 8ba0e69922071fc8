/*
 * Moves a flying enemy toward the player each physics step. On Death it may drop food or water,
 * then tweens the body up and down and finally removes it from BotsSpaun and the scene. isDeath
 * ends the pursuit and lets Death run only once.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies the enemy toward the player while the game is not paused. Death works as the enemy branch
/// of PlayerMove.Death.
/// </summary>
public class EnemyFly : MonoBehaviour
{
    private Transform player;
    private BotsSpaun bp;
    private Pause pause;
    private EnemyController ec;

    private bool isDeath;
    private bool isTurnLeft;

    private Vector3 deltaX = new Vector3(1, 0, 0);

    private void Awake()
    {
        player = Camera.main.GetComponent<CameraFolow>().player;
        bp = Camera.main.GetComponent<BotsSpaun>();
        pause = Camera.main.GetComponent<Pause>();
        ec = GetComponent<EnemyController>();
    }

    private void FixedUpdate()
    {
        if (!isDeath && !pause.GetPause())
        {
            Vector3 direction = (player.position - transform.position).SetZ(0);
            // The flyer stops within 1 unit, the same squared range at which EnemyController
            // begins its strikes.
            if (direction.x * direction.x + direction.y * direction.y > 1)
            {
                transform.position += direction.normalized * 0.06f;
                isTurnLeft = direction.x < 0;
            }
        }
    }

    public void Death()
    {
        if (!isDeath)
        {
            isDeath = true;
            // A roll of 0 drops food, 1 drops water, and 2 to 4 drop nothing. A drop lands one
            // unit on the side opposite the enemy's last movement.
            int rnd = Random.Range(0, 5);
            if (rnd == 0)
            {
                Instantiate(ec.Food, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
            }
            else if (rnd == 1)
            {
                Instantiate(ec.Water, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
            }

            transform.DOMove(new Vector3(transform.position.x + (isTurnLeft ? 1 : -1), transform.position.y + 2, 0), 0.2f)
                .OnComplete(() =>
                {
                    // Each leg reads the position when it is created. Worked: an enemy at (x, y)
                    // that last moved right goes to (x-1, y+2), then to (x-3, y-6).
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
