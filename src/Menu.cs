using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the save mark while the active scene has a save ("&lt;index&gt;IsSave" is 1).
/// </summary>
public class Menu : MonoBehaviour
{
    public GameObject SaveMark;

    private void Start()
    {
        CheckSave();
    }

    public void CheckSave()
    {
        SaveMark.SetActive(PlayerPrefs.GetInt(SceneManager.GetActiveScene().buildIndex + "IsSave") == 1);
    }
}
