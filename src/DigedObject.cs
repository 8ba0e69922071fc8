using UnityEngine;

/// <summary>
/// A ground block's health; at 0 or below the block's GroundDestroy breaks what stands on it.
/// </summary>
public class DigedObject : MonoBehaviour
{
    public int health = 4;

    public void AddHealth(int i)
    {
        health += i;
        if (health <= 0)
        {
            GetComponent<GroundDestroy>().destroyObject();
        }
    }

    public int GetHealth()
    {
        return health;
    }
}
