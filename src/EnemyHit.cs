/*
 * Empty Start and Update; the component holds no state.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
