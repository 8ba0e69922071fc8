/*
 * Handles pickups the player touches. For objects tagged "PickedObject", the type picks the
 * PlayerState counter to raise: health gets +2, the others +1. Types 1–3 also give 1 exp, shown
 * through PlayerMove. The pickup is then destroyed, and unknown types are left in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerConnection : MonoBehaviour
{
    private PlayerMove pm;
    void Start()
    {
        pm = GetComponent<PlayerMove>();
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PickedObject")
        {
            // Destroy takes effect at the end of the frame, so the later GetComponent checks on
            // the same object still work.
            if (other.GetComponent<PickedObject>().type == 1)
            {
                PlayerState.AddHealth(2);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 2)
            {
                PlayerState.AddFood(1);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 3)
            {
                PlayerState.AddWater(1);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 4)
            {
                PlayerState.AddRock(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 5)
            {
                PlayerState.AddTree(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 6)
            {
                PlayerState.AddAbstractRes(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 7)
            {
                PlayerState.AddCoal(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 8)
            {
                PlayerState.AddIron(1);
                Destroy(other.gameObject);
            }
        }
    }
}
