/*
 * Counts down a torch lifetime of 90 s on each physics tick while its object is active and shows
 * the fraction left on a slider. When time runs out it clears ownership, hides the torch button,
 * returns the torch recipe to the recipe list, calls ci.Change(3) and deactivates itself.
 * SetTorchRec grants a full torch. Save and Load store the active flag, ownership and remaining
 * time in PlayerPrefs, with keys prefixed by the scene build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerTorch : MonoBehaviour
{
    public bool isTorchHave;
    public GameObject TorchButton;
    private float lifeTime = 60.0f*1.5f;
    /// <summary>
    /// This 3 s value holds only until SetTorchRec or Load sets the time.
    /// </summary>
    private float curLifeTime = 3.0f;

    public Recipie torchRec;
    public RecipiesList recList;

    public ChangeInstrument ci;

    public Slider lifeTimeSlider;

    public bool isTorchActive;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        
    }

    private void FixedUpdate()
    {
        if(gameObject.activeInHierarchy)
        {
            curLifeTime -= Time.fixedDeltaTime;

            // For example, 45 s left out of 90 gives a slider value of 0.5.
            lifeTimeSlider.value = curLifeTime / lifeTime;

            if(curLifeTime < 0)
            {
                isTorchHave = false;
                TorchButton.SetActive(false);
                recList.AddRecipie(torchRec);
                TorchButton.GetComponent<Outline>().enabled = !TorchButton.GetComponent<Outline>().enabled;
                ci.Change(3);
                gameObject.SetActive(false);
            }
        }
    }

    public void SetTorchRec(Recipie rec)
    {
        torchRec = rec;
        isTorchHave = true;
        TorchButton.SetActive(true);
        curLifeTime = lifeTime;
        lifeTimeSlider.value = 1;
    }

    public void SetActiveTorch()
    {
        isTorchActive = !isTorchActive;
        gameObject.SetActive(isTorchActive);
    }

    public void Save()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        string s = sceneIndex.ToString();

        // In build index 2 the key becomes "2IsTorchActive".
        PlayerPrefs.SetInt(s + "IsTorchActive", isTorchActive ? 1 : 0);
        PlayerPrefs.SetInt(s + "IsTorchHave", isTorchHave ? 1 : 0);

        PlayerPrefs.SetFloat(s + "CurTorchLifeTime", curLifeTime);

        PlayerPrefs.Save();
        
    }

    public void Load()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        string s = sceneIndex.ToString();

        // Keys that were never saved read as 0, which gives false for both flags and a remaining
        // time of 0.
        isTorchActive = PlayerPrefs.GetInt(s + "IsTorchActive") == 1 ? true : false;
        isTorchHave = PlayerPrefs.GetInt(s + "IsTorchHave") == 1 ? true : false;

        gameObject.SetActive(isTorchActive);
        TorchButton.SetActive(isTorchHave);
        TorchButton.GetComponent<Outline>().enabled = isTorchActive;


        curLifeTime = PlayerPrefs.GetFloat(s + "CurTorchLifeTime");
        lifeTimeSlider.value = curLifeTime / lifeTime;
        
    }

}
