using UnityEngine;

/// <summary>
/// A recipe entry on the recipe panel.
/// </summary>
public class Recipie : MonoBehaviour
{
}
