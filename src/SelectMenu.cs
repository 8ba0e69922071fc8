/*
 * Keeps one menu of Menus active, index 0 at start, and calls AdsWrapper.ShowAds on start.
 */
using UnityEngine;

public class SelectMenu : MonoBehaviour
{
    public GameObject[] Menus;

    private void Start()
    {
        foreach (var menu in Menus)
        {
            menu.SetActive(false);
        }

        Menus[0].SetActive(true);

        AdsWrapper.ShowAds(3f);
    }

    private void Update()
    {
    }

    public void SetActiveMenu(int idMenu)
    {
        foreach (var menu in Menus)
        {
            menu.SetActive(false);
        }
        // idMenu must be a valid index into Menus.
        Menus[idMenu].SetActive(true);
    }
}
