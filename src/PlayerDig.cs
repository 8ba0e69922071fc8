/*
 * Turns touches into digging, at most one every half second, by casting a 1.7-unit ray from the
 * player toward the touch: first at layer 8, then at layer 13. TakeDamage turns the player toward
 * the touch and plays the tool action. On layer 8 it damages a DigedObject, fades in a marker, and
 * removes the block through EnviropmentSpaun.SetGroundDelete at zero health. On layer 13 it
 * damages a ResConnection, but only while building is off.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PlayerDig : MonoBehaviour
{
    private PlayerHit ph;
    private ChangeInstrument ci;
    private PlayerMove pm;
    private EnviropmentSpaun es;
    public Text text;

    public bool isDown;
    private float timer;
    public bool isCanDig = false;
    public Image marker;

    private PlayerBuild pb;

    private PlayerSounds ps;

    void Start()
    {
        ph = GetComponentInChildren<PlayerHit>();
        ci = GetComponentInChildren<ChangeInstrument>(); 
        pm = GetComponent<PlayerMove>();
        es =  Camera.main.GetComponent<EnviropmentSpaun>();
        marker.enabled = false;
        pb = GetComponent<PlayerBuild>();
        ps = GetComponentInParent<PlayerSounds>();
    }


    // Update is called once per frame
    void Update()
    {
        // isCanDig is re-armed every 0.5 s whether or not a touch is held, and a touch consumes it
        // even when it lands on UI.
        timer+=Time.deltaTime;
        if (timer > 0.5f)
        {
            isCanDig = true;
            timer = 0;
        }
        if (Input.touchCount > 0)
        {
            if (isCanDig)
            {
                isCanDig = false;
                if(EventSystem.current.currentSelectedGameObject!=null) return; 
                // Only the direction matters, because the ray length is fixed at 1.7.
                Vector2 mPos = new Vector2(Input.GetTouch(0).position.x - Screen.width / 2f,
                    Input.GetTouch(0).position.y - Screen.height / 2f);
                RaycastHit2D hit2 = Physics2D.Raycast(transform.position, mPos, 1.7f, (1 << 8));
                Debug.DrawRay(transform.position, new Vector3(mPos.x, mPos.y, 0), Color.yellow,2);
                if (hit2.transform != null)
                {
                    TakeDamage(mPos.x, (1 << 8), hit2.transform);
                }
                else
                {
                
                    hit2 = Physics2D.Raycast(transform.position, mPos, 1.7f, (1 << 13));
                
                    if (hit2.transform != null)
                    {
                        TakeDamage(mPos.x, (1 << 13), hit2.transform);
                    }
                }
            }
        }
        else
        {
            marker.enabled = false;
        }
            
        
    }

    public void TakeDamage(float x, int mask, Transform target)
    {
        Turn(x);
        int instrID = PlayerState.GetInstrument();
        if (mask == (1 << 8)) //256
        {
            ci.Change(2);
            
            ph.Dig(instrID);

            DigedObject dO = target.GetComponent<DigedObject>();
            if (dO != null)
            {
                dO.AddHealth(-1);
            }
            marker.enabled = true;
            // Marker alpha is 1 - health*50/255, so it grows as health falls: health 4 gives about
            // 0.22 and health 1 about 0.80.
            float tmpF = dO.GetHealth() * 200 / 4;
            marker.color = new Color(1, 1, 0, 1-tmpF/255);
            marker.rectTransform.anchoredPosition = target.position;
            if (dO.GetHealth() <= 0)
            {
                es.SetGroundDelete(target.position);
                marker.enabled = false;
            }

            ps.PlaySound(5);
        }
        else if (mask == (1 << 13))
        {
            // While building is enabled, touches on resources do nothing.
            if (!pb.enabled)
            {
                ph.Dig(instrID);
                ci.Change(1);
                ResConnection rc = target.GetComponent<ResConnection>();
                if (rc != null)
                {
                    rc.TakeDamage();
                }
                ps.PlaySound(4);
            }
        }
    }

    private void Turn(float x)
    {
        // Moving in a direction and then stopping flips the player's facing without walking; an x
        // of exactly 0 leaves facing unchanged.
        if (x < 0)
        {
            pm.Move(-1);
            pm.Move(0);      
        } else if (x > 0)
        {
            pm.Move(1);
            pm.Move(0);
        }
    }
    

    public void Dig(GameObject diggedObj, DigedObject digO)
    { 
    }
}
