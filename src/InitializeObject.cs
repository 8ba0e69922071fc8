using UnityEngine;

/// <summary>
/// Only stores an id for other code to read.
/// </summary>
public class InitializeObject : MonoBehaviour
{
    public int id;

    // Use this for initialization
    void Start()
    {
    }
}
