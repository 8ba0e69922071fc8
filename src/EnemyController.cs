/*
 * Runs an enemy's chase and attack each frame through its own components. Walkers move with
 * PlayerMove, a striker hits with a child PlayerHit, and little and flying enemies hit with
 * LitleEnemyHit. While the game is paused or the enemy is dead, it stops moving and striking.
 */
using UnityEngine;

/// <summary>
/// The enemy's mind: walks toward the player and, within 1 unit, stops and strikes. The player and
/// the environment parent are found through the camera, as a prefab cannot point at scene objects.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public int enemyType;
    public GameObject Food;
    public GameObject Water;
    public Transform Enviropment;

    private Transform player;
    private PlayerMove pm;
    private PlayerHit ph;
    private LitleEnemyHit leh;
    private EnemyHealth eh;
    private Pause pause;

    private void Awake()
    {
        player = Camera.main.GetComponent<CameraFolow>().player;
        // This overwrites Enviropment from EnviropmentSpaun, so a value set on the prefab is
        // replaced.
        Enviropment = Camera.main.GetComponent<EnviropmentSpaun>().EnviropmentTransform;
        pause = Camera.main.GetComponent<Pause>();
        pm = GetComponent<PlayerMove>();
        leh = GetComponent<LitleEnemyHit>();
        eh = GetComponent<EnemyHealth>();

        // Takes the first PlayerHit on an object whose name starts with Enemy, such as the
        // EnemyHit child that Scenes builds.
        foreach (PlayerHit hit in GetComponentsInChildren<PlayerHit>())
        {
            if (hit.gameObject.name.StartsWith("Enemy"))
            {
                ph = hit;
                break;
            }
        }
    }

    private void Update()
    {
        if (pause.GetPause() || eh.GetHealth() <= 0)
        {
            if (pm != null)
                pm.Move(0);
            if (ph != null)
                ph.StopHit();
            return;
        }

        float dx = player.position.x - transform.position.x;
        float dy = player.position.y - transform.position.y;
        // Walkers compare only the horizontal gap, while flyers compare the squared distance. With
        // dx 0.8 and dy 3, a walker counts as near and strikes, but a flyer keeps closing in.
        bool isFar = pm != null ? Mathf.Abs(dx) > 1 : dx * dx + dy * dy > 1;

        if (isFar)
        {
            if (pm != null)
                pm.Move(dx < 0 ? -1 : 1);
            if (ph != null)
                ph.StopHit();
        }
        else
        {
            if (pm != null)
            {
                // The first call passes the player's side, and the call to Move(0) after it leaves
                // the walker standing.
                pm.Move(dx < 0 ? -1 : 1);
                pm.Move(0);
            }
            if (ph != null)
                ph.StartHit();
            if (leh != null)
                leh.Hit(player);
        }
    }
}
