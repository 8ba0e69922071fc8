/*
 * Shows the held tool by swapping the material on the first child MeshRenderer. Ids 0–2 pick from
 * instrumentMaterials, id 3 asks the Torch object's PlayerTorch to activate, and any other id does
 * nothing.
 */
using UnityEngine;

public class ChangeInstrument : MonoBehaviour
{
    public Material[] instrumentMaterials;

    private MeshRenderer meshR;

    public GameObject Torch;

    // Start is called before the first frame update
    void Start()
    {
        // Change writes to this renderer, so Start must run before any call to Change.
        meshR = GetComponentInChildren<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Change(int instrId)
    {
        switch (instrId)
        {
            case 0:
                meshR.material = instrumentMaterials[0];
                break;
            case 1:
                meshR.material = instrumentMaterials[1];
                break;
            case 2:
                meshR.material = instrumentMaterials[2];
                break;
            case 3:
                Torch.GetComponent<PlayerTorch>().SetActiveTorch();
                break;
        }
    }
}
