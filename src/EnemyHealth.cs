/*
 * Holds an enemy's hit points; AddHealth adds a signed amount, so a negative value lowers them.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public Collider2D col;
    public int health = 10;

    public Tweener twen;

    // Use this for initialization
    void Start()
    {
    }

    public void AddHealth(int i)
    {
        health += i;
    }

    public int GetHealth()
    {
        return health;
    }
}
