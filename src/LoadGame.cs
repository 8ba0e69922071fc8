using UnityEngine;

/// <summary>
/// Holds no logic; loading is done by SaveGame.Load.
/// </summary>
public class LoadGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
