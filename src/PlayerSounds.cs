using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
    private AudioSource audio;
    public AudioClip[] sounds;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// id indexes sounds. Here 0 is jump, 1 is hit, 2 is player death, 3 is tree and 4 is rock. It
    /// is silent if no AudioSource was found.
    /// </summary>
    public void PlaySound(int id)
    {
        if(audio != null)
        {
            audio.clip = sounds[id];
            audio.Play();
        }
    }
}
