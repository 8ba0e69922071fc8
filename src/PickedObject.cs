using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only stores a pickup type for other code to read.
/// </summary>
public class PickedObject : MonoBehaviour {

    public int type = 1;

    // Use this for initialization
    void Start () {
		
	}
}
