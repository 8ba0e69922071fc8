using UnityEngine;

/// <summary>
/// Counts the blocks of each EnviropmentSpaun.BuildObjects entry; StartBuild closes the bag and
/// hands one kind to PlayerBuild, StopBuild takes the count back.
/// </summary>
public class Bag : MonoBehaviour
{
    public int[] counts;
    public PlayerBuild playerBuild;

    private int buildId;
    private Pause pause;
    private EnviropmentSpaun es;

    private void Awake()
    {
        pause = Camera.main.GetComponent<Pause>();
        es = Camera.main.GetComponent<EnviropmentSpaun>();
    }

    public void StartBuild(int id)
    {
        buildId = id;
        pause.Paused(4);
        playerBuild.buildObject = es.BuildObjects[id];
        playerBuild.CountObject = counts[id];
        playerBuild.enabled = true;
    }

    public void StopBuild(int count)
    {
        counts[buildId] = count;
        playerBuild.enabled = false;
    }

    public void Save(string scenIDstr)
    {
        for (int i = 0; i < counts.Length; i++)
        {
            PlayerPrefs.SetInt(scenIDstr + "bag" + i.ToString(), counts[i]);
        }

        PlayerPrefs.Save();
    }

    public void Load(string scenIDstr)
    {
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i] = PlayerPrefs.GetInt(scenIDstr + "bag" + i.ToString());
        }
    }
}
