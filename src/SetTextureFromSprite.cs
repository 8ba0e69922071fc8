using UnityEngine;

/// <summary>
/// Runs in edit mode too. Changing sharedMaterial affects every renderer that uses that material.
/// </summary>
[ExecuteInEditMode]
public class SetTextureFromSprite : MonoBehaviour
{
    public Sprite sprite;
    private MeshRenderer rend;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (rend == null)
        {
            rend = GetComponent<MeshRenderer>();
        }
        rend.sharedMaterial.mainTexture = sprite.texture;

    }
}
