using UnityEngine;

/// <summary>
/// The recipe panel's list of entries.
/// </summary>
public class RecipiesList : MonoBehaviour
{
    public void AddRecipie(Recipie rec)
    {
        rec.gameObject.SetActive(true);
    }
}
