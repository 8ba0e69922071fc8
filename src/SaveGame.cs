/*
 * Saves and restores one scene's game under PlayerPrefs keys prefixed with the scene build index.
 * Save writes PlayerState counters, the player's position, facing and the timer, then has Bag,
 * BotsSpaun, EnviropmentSpaun and PlayerTorch write their own data. It then flushes to disk and
 * lets Menu refresh. Load runs from Start and restores only when "IsLoad" is 1, clearing the flag
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveGame : MonoBehaviour
{
    public Transform player;
    public SelectInstrument selectInstr;
    public Timer timer;
    public Bag bag;

    public BotsSpaun botSpawn;
    public EnviropmentSpaun envirSpawn;

    public PlayerTorch playerTorch;

    private PlayerMove pm;
    private Menu menu;

    private void Awake()
    {
        menu = GetComponent<Menu>();
        pm = player.GetComponent<PlayerMove>();
    }

    void Start()
    {
        Load();
    }


    // Update is called once per frame
    void Update()
    {
        
    }


    public void Save()
    {
        int scenID = SceneManager.GetActiveScene().buildIndex;
        string scenIDstr = scenID.ToString();

        // "IsSave" marks that a save exists for this scene, separately from the "IsLoad" restore
        // request.
        PlayerPrefs.SetInt(scenIDstr + "IsSave", 1);

        PlayerPrefs.SetInt(scenIDstr + "Health", PlayerState.GetHealth());
        PlayerPrefs.SetInt(scenIDstr + "Food", PlayerState.GetFood());
        PlayerPrefs.SetInt(scenIDstr + "Water", PlayerState.GetWater());
        PlayerPrefs.SetInt(scenIDstr + "Tree", PlayerState.GetTree());
        PlayerPrefs.SetInt(scenIDstr + "Rock", PlayerState.GetRock());
        PlayerPrefs.SetInt(scenIDstr + "AbstractRes", PlayerState.GetAbstractRes());
        PlayerPrefs.SetInt(scenIDstr + "Coal", PlayerState.GetCoal());
        PlayerPrefs.SetInt(scenIDstr + "Iron", PlayerState.GetIron());
        PlayerPrefs.SetInt(scenIDstr + "Instrument", PlayerState.GetInstrument());
        PlayerPrefs.SetInt(scenIDstr + "Exp", PlayerState.GetExp());
        
        PlayerPrefs.SetFloat(scenIDstr + "PosX", player.position.x);
        PlayerPrefs.SetFloat(scenIDstr + "PosY", player.position.y);
        
        PlayerPrefs.SetFloat(scenIDstr + "Time", timer.GetTime());
        PlayerPrefs.SetInt(scenIDstr + "Turn", pm.GetPlayerTurn());
        bag.Save(scenIDstr);
        botSpawn.Save(scenIDstr);
        envirSpawn.Save(scenIDstr);
        
        playerTorch.Save();
        PlayerPrefs.Save();
        menu.CheckSave();
    }

    public void Load()
    {
        int sceneID = SceneManager.GetActiveScene().buildIndex;
        string scenIDstr = sceneID.ToString();
        // EnviropmentSpaun.Awake reads this same flag earlier to skip its random spawn, so the
        // flag must stay set until this Start runs.
        if (PlayerPrefs.GetInt(scenIDstr + "IsLoad") == 1)
        {
            PlayerPrefs.SetInt(scenIDstr + "IsLoad", 0);
            

            PlayerState.SetHealth(PlayerPrefs.GetInt(scenIDstr + "Health"));
            PlayerState.SetFood(PlayerPrefs.GetInt(scenIDstr + "Food"));
            PlayerState.SetWater(PlayerPrefs.GetInt(scenIDstr + "Water"));
            PlayerState.SetTree(PlayerPrefs.GetInt(scenIDstr + "Tree"));
            PlayerState.SetRock(PlayerPrefs.GetInt(scenIDstr + "Rock"));
            PlayerState.SetAbstractRes(PlayerPrefs.GetInt(scenIDstr + "AbstractRes"));
            PlayerState.SetCoal(PlayerPrefs.GetInt(scenIDstr + "Coal"));
            PlayerState.SetIron(PlayerPrefs.GetInt(scenIDstr + "Iron"));
            PlayerState.SetExp(PlayerPrefs.GetInt(scenIDstr + "Exp"));
            
            // The instrument is restored through SelectInstrument, not written to PlayerState
            // directly.
            selectInstr.Select(PlayerPrefs.GetInt(scenIDstr + "Instrument"));
            player.position = new Vector3(PlayerPrefs.GetFloat(scenIDstr + "PosX"),
                                            PlayerPrefs.GetFloat(scenIDstr + "PosY"),
                                            player.position.z);
            // Turning toward the saved direction and then stopping restores facing without motion.
            pm.Move(PlayerPrefs.GetInt(scenIDstr + "Turn"));
            pm.Move(0);
            
            // Component state loads after the PlayerState counters; EnviropmentSpaun.Load also
            // re-hides deleted ground blocks.
            bag.Load(scenIDstr);        
            botSpawn.Load(scenIDstr);
            envirSpawn.Load(scenIDstr);
            
            timer.SetTime(PlayerPrefs.GetFloat(scenIDstr + "Time"));
            playerTorch.Load();
        }
        // Runs for both new and restored games.
        Camera.main.GetComponent<Pause>().Paused(1);
        Camera.main.GetComponent<Pause>().Paused(1);
    }
}
