/*
 * Fills a scene's ground strip with trees, rocks and timed pickups, all parented under
 * EnviropmentTransform, and persists them through PlayerPrefs. Awake sizes the per-block ground
 * flags and the occupied-column table. It runs the random initial spawn only when the scene's
 * "IsLoad" flag is not 1; when the flag is 1, SaveGame.Load calls Load instead. Update counts
 * unpaused time and spawns one pickup near the player every timeToSpawn seconds. SetGroundDelete
 * is how dug ground blocks get hidden and remembered for Save.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class EnviropmentSpaun : MonoBehaviour
{
    public GameObject[] trees;
    public GameObject[] rocks;
    public Transform Ground;
    public GameObject[] Grounds;
    public GameObject PlayersTree;
    public GameObject PlayersRock;
    public GameObject[] pickedObjs;
    public Transform EnviropmentTransform;

    private float timer;
    public float timeToSpawn;
    private Pause pause;
    private bool[] isGroundDelete;

    public int groundWidth = 60;
    public int groundDepth = 10;

    public int countTrees = 5;
    public int countRocks = 5;
    public int countPicked = 7;

    public Transform player;
    public GameObject[] BuildObjects;

    private ArrayList envirList = new ArrayList();
    private int[] occupPos;
    private int occupCounter = 1;

    private void Awake()
    {
        // Holds one flag per Ground child, and index i always means Ground.GetChild(i), so the
        // order of those children must not change between Save and Load.
        isGroundDelete = new bool[Ground.childCount];
        isGroundDelete.Initialize();
        
        // Sized for every initial tree and rock plus one, and read here before StartSpawn counts
        // them down. The rounded x columns of placed objects are recorded in it so that initial
        // objects do not share a column.
        occupPos = new int[countRocks + countTrees + 1];
        occupPos.Initialize();

        pause = Camera.main.GetComponent<Pause>();

        // The key is the build index followed by "IsLoad", for example "1IsLoad" for scene 1.
        // Awake runs before SaveGame.Start resets this flag, so the check still sees the pending
        // restore.
        if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().buildIndex + "IsLoad") != 1)
        {
            StartSpawn();
        }
    }

    private void StartSpawn()
    {
        SpaunedGroundBlocks();
        // Cycles round-robin through the tree prefabs until countTrees are placed. For example, 5
        // trees and 3 prefabs place prefabs 0, 1, 2, 0, 1. The counts end at zero.
        while (countTrees>0)
        {
            foreach (GameObject tree in trees)
            {
                if (countTrees <= 0)
                {
                    break;
                }
                Spaun(tree, 1);
                countTrees--;
            }
        }
        while (countRocks>0)
        {
            foreach (GameObject rock in rocks)
            {
                if (countRocks <= 0)
                {
                    break;
                }
                // Rocks go at z 0.1 and trees at z 1, so the two sit at different depths.
                Spaun(rock, 0.1f);
                countRocks--;
            }
        }
    }

    private void Update()
    {
        // The timer only grows while the game is unpaused, but the threshold check below still
        // runs every frame.
        if(!pause.GetPause()){
            timer += Time.deltaTime;
        }
        if (timer >= timeToSpawn)
        {
            timer = 0;
            SpaunPickedObjects();
        }
    }

    private void Spaun(GameObject obj, float z)
    {
        float width = groundWidth;

        // Picks a random x centred on 0. With width 60 this is Random.Range(0,60) minus 30, which
        // rounds into -30..30.
        float pos = Random.Range(0, width) - width/2;
        pos = Mathf.RoundToInt(pos);
        
        bool isOccup = false;
        // When the column is already recorded, the method recurses to retry with a new random x,
        // and isOccup stops this call from placing as well.
        for (int ind = 0; ind < EnviropmentTransform.childCount; ind++)
        {
            if (occupPos[ind] == pos)
            {
                Spaun(obj,z);
                isOccup = true;
            }
        }
        if (!isOccup)
        {
            // Adds up to ±0.1 of x jitter at a fixed y of -2.5, then records the rounded column in
            // slot occupCounter-1.
            envirList.Add(Instantiate(obj, new Vector3(pos+Random.Range(-0.1f,0.1f),-2.5f, z),Quaternion.identity, EnviropmentTransform));
            occupPos[occupCounter-1] = (int)pos;
            occupCounter++;
        }
    }

    public void SpaunPickedObjects()
    {
        // The integer overload of Random.Range excludes its max, so each prefab in pickedObjs is
        // equally likely.
        Spaun(pickedObjs[Random.Range(0, pickedObjs.Length)]);
    }

    public void SpawnDaylyObjects()
    {
        
    }    
    
    /// <summary>
    /// Places g between 15 and half the width away from the player, on a random side, and retries
    /// until it lands inside the ground.
    /// </summary>
    public void Spaun(GameObject g)
    {
        int side = Random.Range(0, 2);
        float width = groundWidth/2f;

        float pos = Random.Range(15f, width);

        float deltaPos = player.transform.position.x + (side == 1 ? pos : -pos);
        
        // Example with width 60 (bound 30) and the player at x 20: an offset of +18 gives 38,
        // which is rejected and retried; an offset of -18 gives 2, which is kept.
        if (deltaPos <= -width || deltaPos >= width)
        {
            Spaun(g);
            return;
        }
        // The y value rests the object on the ground using its scale: -3 + scale.y/2 + 0.5, so an
        // object of scale 1 sits at y -2.
        envirList.Add(Instantiate(g, new Vector3(Mathf.RoundToInt(deltaPos)+Random.Range(-0.1f,0.1f),-3+g.transform.localScale.y/2+0.5f, 0.2f),Quaternion.identity, EnviropmentTransform));
    }

    private void RefreshGround()
    {
        // Only hides flagged blocks and never re-enables any block.
        int count = Ground.childCount;
        for (int i = 0; i < count; i++)
        {
            if (isGroundDelete[i])
            {
                Ground.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    
    private void SpaunedGroundBlocks()
    {
    }

    
    /// <summary>
    /// Keys are the scene id, "envir", the child index and a field, for example "1envir3PosX".
    /// Every child needs an InitializeObject, because Load maps its id back to a prefab.
    /// </summary>
    public void Save(string scenIDstr)
    {
        //SAVE ENVIRONMENT
        int count = EnviropmentTransform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tr = EnviropmentTransform.GetChild(i);

            PlayerPrefs.SetFloat(scenIDstr + "envir" + i.ToString()+"PosX", tr.position.x);
            PlayerPrefs.SetFloat(scenIDstr + "envir" + i.ToString()+"PosY", tr.position.y);
            PlayerPrefs.SetFloat(scenIDstr + "envir" + i.ToString()+"PosZ", tr.position.z);
            PlayerPrefs.SetInt(scenIDstr + "envir" + i.ToString() + "id", tr.GetComponent<InitializeObject>().id);
        }
        
        
        //GROUND
        for (int i = 0; i < Ground.childCount; i++)
        {
            // Each flag is stored as 1 for deleted and 0 for present.
            PlayerPrefs.SetInt(scenIDstr + "ground" + i, isGroundDelete[i]?1:0);
        }
        // These counts tell Load how many indexed entries to read back.
        PlayerPrefs.SetInt(scenIDstr + "curCountEnvir", EnviropmentTransform.childCount);
        PlayerPrefs.SetInt(scenIDstr + "curCountGround", Ground.childCount);
        PlayerPrefs.Save();
    }

    public void Load(string scenIDstr)
    {
        // If the key is missing, GetInt returns 0 and no objects are recreated.
        int count = PlayerPrefs.GetInt(scenIDstr + "curCountEnvir");
        for (int i = 0; i < count; i++)
        {
            int objId = PlayerPrefs.GetInt(scenIDstr + "envir" + i.ToString() + "id");
            GameObject obj;
            // Maps a saved id to a prefab. Ids 0–4 are trees, 5–7 rocks, 8–10 and 18–20 picked
            // objects, 11–12 the player's tree and rock, and 14–17 and 21 build objects. Any other
            // id falls back to trees[0].
            switch (objId)
            {
                case 0:
                    obj = trees[0];
                    break;
                case 1:
                    obj = trees[1];
                    break;
                case 2:
                    obj = trees[2];
                    break;
                case 3:
                    obj = trees[3];
                    break;
                case 4:
                    obj = trees[4];
                    break;
                case 5:
                    obj = rocks[0];
                    break;
                case 6:
                    obj = rocks[1];
                    break;
                case 7:
                    obj = rocks[2];
                    break;
                case 8:
                    obj = pickedObjs[0];
                    break;
                case 9:
                    obj = pickedObjs[1];
                    break;
                case 10:
                    obj = pickedObjs[2];
                    break;
                case 11:
                    obj = PlayersTree;
                    break;
                case 12:
                    obj = PlayersRock;
                    break;
                case 14:
                    obj = BuildObjects[0];
                    break;
                case 15:
                    obj = BuildObjects[1];
                    break;
                case 16:
                    obj = BuildObjects[2];
                    break;
                case 17:
                    obj = BuildObjects[3];
                    break;
                case 18:
                    obj = pickedObjs[3];
                    break;
                case 19:
                    obj = pickedObjs[4];
                    break;
                case 20:
                    obj = pickedObjs[5];
                    break;
                case 21:
                    obj = BuildObjects[4];
                    break;
                default:
                    obj = trees[0];
                    break;
            }

            // Restores position only; rotation is always identity.
            Instantiate(obj,
                new Vector3(PlayerPrefs.GetFloat(scenIDstr + "envir" + i.ToString() + "PosX"),
                    PlayerPrefs.GetFloat(scenIDstr + "envir" + i.ToString() + "PosY"),
                    PlayerPrefs.GetFloat(scenIDstr + "envir" + i.ToString() + "PosZ")), Quaternion.identity,
                EnviropmentTransform);
        }

        count = PlayerPrefs.GetInt(scenIDstr + "curCountGround");
        // The saved ground count must not exceed the Ground child count at Awake, because
        // isGroundDelete was sized then.
        for (int i = 0; i < count; i++)
        {
            isGroundDelete[i] = (PlayerPrefs.GetInt(scenIDstr + "ground" + i) == 1 ? true : false);
        }
        RefreshGround();
    }

    public bool GetIsGroundDelete(int i)
    {
        return isGroundDelete[i];
    }
    /// <summary>
    /// Unity's Vector3 == treats positions within a tiny tolerance as equal. The first matching
    /// block is hidden and flagged, and a position with no match changes nothing.
    /// </summary>
    public void SetGroundDelete(Vector3 pos)
    {
        for (int i = 0; i < Ground.childCount; i++)
        {
            if (Ground.GetChild(i).position == pos)
            {
                isGroundDelete[i] = true;
                Ground.GetChild(i).gameObject.SetActive(false);
                return;
            }
        }
    }
}
