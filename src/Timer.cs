using UnityEngine;

/// <summary>
/// Game time in seconds, counted only while the game is not paused.
/// </summary>
public class Timer : MonoBehaviour
{
    private float time;
    private Pause pause;

    private void Start()
    {
        pause = Camera.main.GetComponent<Pause>();
    }

    private void Update()
    {
        if (!pause.GetPause())
            time += Time.deltaTime;
    }

    public float GetTime()
    {
        return time;
    }

    public void SetTime(float t)
    {
        time = t;
    }
}
