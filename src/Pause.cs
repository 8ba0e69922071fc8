using UnityEngine;

/// <summary>
/// Holds the pause flag; Paused(int) flips it and shows that menu panel while paused. Menus: 0
/// pause menu, 1 recipes, 2 and 3 plain panels, 4 the bag.
/// </summary>
public class Pause : MonoBehaviour
{
    public GameObject[] Menus;

    private bool isPause;

    public bool GetPause()
    {
        return isPause;
    }

    public void Paused(int id)
    {
        isPause = !isPause;
        Menus[id].SetActive(isPause);
    }

    public void Paused(bool p)
    {
        isPause = p;
    }
}
