using DG.Tweening;
using UnityEngine;

public class CloudMove : MonoBehaviour
{
    public float groundWidth = 100;

    // Use this for initialization
    private void Start()
    {
        // The cloud drifts left to -groundWidth/2 over groundWidth*2+60 seconds, which is 260 s
        // for the default 100, and then destroys itself.
        transform.DOMoveX(-groundWidth / 2, groundWidth * 2 + 60).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    private void Update()
    {
    }
}
