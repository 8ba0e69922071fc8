using UnityEngine;
using UnityEngine.SceneManagement;

//подключена к верхней части колеса гусеницы и указывает, касаается ли персонаж земли или нет
public class Grounded : MonoBehaviour
{
    public bool isGrounded;

    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only ever sets the flag to true. Clearing it is left to other code.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isGrounded && other.tag=="Ground")
        {
            isGrounded = true;
        }
    }
}
