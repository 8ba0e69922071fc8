using UnityEngine;

public class SetMaterialTextures : MonoBehaviour
{
    public Material[] materials;
    public Texture[] textures;
    // Start is called before the first frame update
    void Start()
    {
        // Pairs materials and textures by index, so textures needs at least as many entries as
        // materials.
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].mainTexture = textures[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
