/*
 * Holds one Sprite field that is assigned in the inspector.
 */
using UnityEngine;

public class TextureToSprite : MonoBehaviour
{
    public Sprite sprite;
}
