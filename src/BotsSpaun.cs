/*
 * Spawns enemy prefabs on a timer at a fixed distance to the left or right of the player, keeping
 * each spawn inside the ground width read from EnviropmentSpaun. A counter caps how many enemies
 * are alive, and RemoveEnemy is the only call that lowers it. Save and Load write the children of
 * PlaceToSpawn to PlayerPrefs and rebuild them from it, so only enemies parented there are kept.
 */
using UnityEngine;

public class BotsSpaun : MonoBehaviour
{
    //Прификыб ботов
    public GameObject enemy;

    public GameObject litleEnemy;

    public GameObject[] enemys;

    //Игрок для получения координат, относительно которых должны спаунится боты
    public GameObject player;

    /// <summary>
    /// Live enemy count compared against maxEnemySpawned; it is raised on each spawn and set by
    /// Load.
    /// </summary>
    private int currentEnemySpawn;

    public Transform PlaceToSpawn;

    //Таймер для спаун ботов
    private float timer;

    //За границу спауна будем принимать ширину карты
    private int groundWidth;

    public float timeToSpaun = 3.0f;

    public int maxEnemySpawned = 10;

    private Pause pause;

    private void Awake()
    {
        groundWidth = GetComponent<EnviropmentSpaun>().groundWidth;
    }

    // Use this for initialization
    private void Start()
    {
        currentEnemySpawn = 0;
        // Starting two seconds short of the interval makes the first enemy appear after two
        // seconds of unpaused play, for example 1 s into the default 3 s wait.
        timer = timeToSpaun - 2;

        pause = Camera.main.GetComponent<Pause>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!pause.GetPause())
            timer += Time.deltaTime;

        // Spaun resets the timer only when it runs, so while the cap is reached the timer keeps
        // growing and a slot freed by RemoveEnemy is filled on the next frame.
        if (timer >= timeToSpaun && currentEnemySpawn < maxEnemySpawned)
        {
            // The integer Random.Range excludes its upper bound, so every entry of enemys can be
            // spawned.
            int r = Random.Range(0, enemys.Length);

            Spaun(enemys[r]);
            currentEnemySpawn++;
        }
    }

    //Спаун ботов
    private void Spaun(GameObject spawnedEnemy)
    {
        timer = 0;
        float width = groundWidth;

        int side = Random.Range(0, 2);
        // The spawn point is 14.5 units from the player on a randomly chosen side.
        float offset = player.transform.position.x + (side == 1 ? 14.5f : -14.5f);

        // An out-of-bounds pick retries with a new random side; with width 100 and the player at x
        // 40, the right pick 54.5 is rejected and the left pick 25.5 is used.
        if (offset <= -width / 2 || offset >= width / 2)
        {
            Spaun(spawnedEnemy);
            return;
        }

        Instantiate(spawnedEnemy, new Vector3(offset, -2, 0), Quaternion.identity, PlaceToSpawn);
    }

    public void RemoveEnemy()
    {
        currentEnemySpawn -= 1;
    }

    public void Save(string scenIDstr)
    {
        for (int i = 0; i < PlaceToSpawn.childCount; i++)
        {
            Transform enemy = PlaceToSpawn.GetChild(i);

            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosX", enemy.position.x);
            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosY", enemy.position.y);
            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosZ", enemy.position.z);

            // Load uses this value as an index into enemys, so enemyType has to equal the prefab's
            // position in that array.
            PlayerPrefs.SetInt(scenIDstr + "enemy" + i.ToString() + "id", enemy.GetComponent<EnemyController>().enemyType);
        }

        PlayerPrefs.SetInt(scenIDstr + "curCountEnemy", PlaceToSpawn.childCount);

        PlayerPrefs.Save();
    }

    public void Load(string scenIDstr)
    {
        int countEnemy = PlayerPrefs.GetInt(scenIDstr + "curCountEnemy");
        currentEnemySpawn = countEnemy;

        for (int i = 0; i < countEnemy; i++)
        {
            Instantiate(enemys[PlayerPrefs.GetInt(scenIDstr + "enemy" + i.ToString() + "id")],
                        new Vector3(
                                PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosX"),
                                PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosY"),
                                PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosZ")),
                        Quaternion.identity, PlaceToSpawn);
        }
    }

    public void AddTimeToSpawnBot(int i)
    {
        // Each unit of i adds half a second, so 2 adds 1 s and a negative value shortens the
        // interval.
        timeToSpaun += i * 0.5f;
    }
}
