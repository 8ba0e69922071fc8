using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
    /// <summary>
    /// Shows load progress; Update throws until StartLoad has set ao.
    /// </summary>
    public Slider LoadSlider;
    private AsyncOperation ao;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // AsyncOperation.progress stops at 0.9 until scene activation, so the bar does not reach
        // its end before the scene switches.
        LoadSlider.value = ao.progress;
    }

    public void StartLoad(int id)
    {
        ao = SceneManager.LoadSceneAsync(id);
    }
}
