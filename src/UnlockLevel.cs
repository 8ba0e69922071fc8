/*
 * Tracks which level entries in the select menu are unlocked, reading and writing zero-based
 * "levelLock" keys in PlayerPrefs, and tints each entry and shows its new game and continue
 * buttons to match. Start must run FirstStart before LevelUnlockExp because the arrays it fills
 * are used there. Level 0 is always unlocked, and further levels unlock from saved exp.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
    public GameObject[] levels;
    private bool[] isUnLock;

    //Locked
    private Color lockColor = new Color(1, 0.4f, 0.4f);

    //Unlocked
    private Color unlockColor = new Color(1, 1, 1);

    private Image[] levelImages;
    private Button[] lockLevelButton;

    public Sprite LockedSprite;
    public Sprite UnlockedSprite;

    private Image[] lockLevelImages;

    private int countLevels;

    private Button[] continueButton;
    private Button[] newGameButton;

    public void Start()
    {
        FirstStart();
        LevelUnlockExp();
    }

    private void LevelUnlockExp()
    {
        // One ascending pass can chain unlocks: with "1Exp" at 1200 and "2Exp" at 1500, level 1
        // unlocks when i is 0, so it already counts as unlocked when i is 1 and level 2 follows.
        for (int i = 0; i < countLevels-1; i++)
        {
            // Unlocks level i+1 when level i is unlocked and the player has at least 1000 exp
            // saved for level i; exp keys count from 1, lock indexes from 0.
            if (PlayerPrefs.GetInt((i + 1).ToString() + "Exp") >= 1000 && isUnLock[i] && !isUnLock[i + 1])
            {
                // Unlock toggles, so it is only called for a level that is still locked.
                Unlock(i + 1);
            }
        }
    }

    private void FirstStart()
    {
        countLevels = levels.Length;
        levelImages = new Image[countLevels];
        lockLevelButton = new Button[countLevels];
        lockLevelImages = new Image[countLevels];

        continueButton = new Button[countLevels];
        newGameButton = new Button[countLevels];

        isUnLock = new bool[countLevels];

        for (int i = 0; i < countLevels; i++)
        {
            // The first Button and first Image under each entry are its lock button and tint
            // target, and the second and third Buttons are continue and new game, so each entry
            // needs at least three Buttons.
            lockLevelButton[i] = levels[i].GetComponentInChildren<Button>();
            lockLevelImages[i] = lockLevelButton[i].GetComponent<Image>();

            // Any stored value other than 0 counts as unlocked, and a missing key reads as 0.
            isUnLock[i] = PlayerPrefs.GetInt("levelLock" + i.ToString()).ToString() == "0" ? false : true;

            levelImages[i] = levels[i].GetComponentInChildren<Image>();

            continueButton[i] = levels[i].GetComponentsInChildren<Button>()[1];
            newGameButton[i] = levels[i].GetComponentsInChildren<Button>()[2];
        }

        // The first level is unlocked whatever is stored, though this is not written back to
        // PlayerPrefs.
        isUnLock[0] = true;
        Refresh();
    }

    private void EnabledButton()
    {
        for (int i = 0; i < countLevels; i++)
        {
            if (!isUnLock[i])
            {
                newGameButton[i].gameObject.SetActive(false);
                continueButton[i].gameObject.SetActive(false);
            }
            else
            {
                newGameButton[i].gameObject.SetActive(true);
                continueButton[i].gameObject.SetActive(true);
            }

            // Overrides the continue choice above: continue shows only when the level is unlocked
            // and its 1-based "IsSave" key is nonzero.
            if (PlayerPrefs.GetInt((i + 1).ToString() + "IsSave") == 0)
            {
                continueButton[i].gameObject.SetActive(false);
            }
            else if (!isUnLock[i])
            {
                continueButton[i].gameObject.SetActive(false);
            }
            else
            {
                continueButton[i].gameObject.SetActive(true);
            }
        }
    }

    private void Update()
    {
    }

    public void Refresh()
    {
        for (int i = 0; i < countLevels; i++)
        {
            if (!isUnLock[i])
            {
                levelImages[i].color = lockColor;
                lockLevelImages[i].sprite = LockedSprite;
            }
            else
            {
                levelImages[i].color = unlockColor;
                lockLevelImages[i].sprite = UnlockedSprite;
            }
        }

        EnabledButton();
    }

    public bool GetIsUnLockLevelById (int id)
    {
        // id is zero-based, and an out-of-range id throws.
        return isUnLock[id];
    }

    public void Unlock(int id)
    {
        isUnLock[id] = !isUnLock[id];

        int v = 1;
        if (!isUnLock[id])
        {
            v = 0;
        }
        PlayerPrefs.SetInt("levelLock" + id.ToString(), v);

        Refresh();
    }
}
