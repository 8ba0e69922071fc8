using UnityEngine;

/// <summary>
/// Only stores a Depth value for other code to read.
/// </summary>
public class BuildDepth : MonoBehaviour
{
    public int Depth;
    // Use this for initialization
    private void Start()
    {
    }

    private void Update()
    {
    }
}
