/*
 * Menu button handlers take 1-based level ids, check unlock index levelId - 1 in UnlockLevel, and
 * keep save flags in PlayerPrefs keys such as "3IsSave".
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEvents : MonoBehaviour
{
    public SelectMenu selectMenu;
    public LoadLevel loadLevel;

    private UnlockLevel unlockLevel;

    private void Start()
    {
        unlockLevel = GetComponent<UnlockLevel>();
    }

    private void Update()
    {
    }

    public void NewGame(int levelId)
    {
        if (unlockLevel.GetIsUnLockLevelById(levelId - 1))
        {
            loadLevel.StartLoad(levelId);
            selectMenu.SetActiveMenu(2);
        }
    }

    public void Continue(int levelId)
    {
        if (PlayerPrefs.GetInt(levelId + "IsSave") == 1 && unlockLevel.GetIsUnLockLevelById(levelId - 1))
        {
            // The load flag is stored and saved before the scene load starts.
            PlayerPrefs.SetInt(levelId + "IsLoad", 1);
            PlayerPrefs.Save();
            
            loadLevel.StartLoad(levelId);
            selectMenu.SetActiveMenu(2);
        }
    }

    public void Back()
    {
        selectMenu.SetActiveMenu(0);
    }

    public void DeleteSave(int levelId)
    {
        // Only a set flag is cleared, and Refresh then hides that level's continue button.
        if(PlayerPrefs.GetInt(levelId + "IsSave") == 1)
        {
            PlayerPrefs.SetInt(levelId + "IsSave", 0);
            unlockLevel.Refresh();
        }
    }
}
