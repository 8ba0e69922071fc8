/*
 * Each time more than four seconds have passed, a random cloud prefab is spawned under
 * CloudContainer just past the right edge of the ground.
 */
using UnityEngine;

public class CloudSystem : MonoBehaviour
{
    public Transform player;

    public GameObject[] Clouds;
    public Transform CloudContainer;

    public float groundWidth = 100;

    private float time;

    // Use this for initialization
    private void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        time += Time.deltaTime;
        if (time > 4)
        {
            time = 0;
            int i = Random.Range(0, Clouds.Length);

            // The integer range gives heights of 0 to 4.5 above the container in 0.5 steps, at x
            // groundWidth/2 + 4.
            Instantiate(Clouds[i], new Vector3(groundWidth / 2 + 4, CloudContainer.position.y + (Random.Range(0, 10) * 0.5f), 3), Quaternion.identity, CloudContainer);
        }
    }
}
