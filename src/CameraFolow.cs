using UnityEngine;

/// <summary>
/// Keeps the camera on the player's x and y; its own z is kept.
/// </summary>
public class CameraFolow : MonoBehaviour
{
    public Transform player;

    private void LateUpdate()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
