/*
 * destroyObject casts a ray 10 units upward through layers 11 and 12 and breaks each ResConnection
 * it meets along the way.
 */
using UnityEngine;
using DG.Tweening;

public class GroundDestroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
       
    }

    public void destroyObject()
    {
        RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, Vector2.up, 10, (1 << 11) + (1 << 12));

        foreach (var h in hit)
        {
            if (h.transform != null)
            {
                ResConnection res = h.collider.GetComponent<ResConnection>();
                // The loop stops at the first hit whose collider lacks ResConnection.
                if (res != null)
                {
                    int hp = res.GetHealth();
                    // Calling TakeDamage once per remaining point takes health exactly to zero,
                    // which triggers the resource drop and destruction.
                    for (int i = 0; i < hp; i++)
                    {
                        res.TakeDamage();
                    }
                }
                else
                    break;
            }
            else
                break;
        }
    }

    private void OnDisable()
    {
    }
}
