/*
 * While enabled, turns screen touches into placements of buildObject on a whole-unit grid near the
 * player, spending one CountObject each. OnEnable raises a flag so the next Update caches the
 * object's sprite, depth and z offset. A touch is handled at most every 0.4 s: it is mapped to a
 * cell, checked for reach, box-cast for blockers, then instantiated under Enviropment. StopBuild
 * hands the unspent count back to the bag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PlayerBuild : MonoBehaviour
{
    public GameObject buildObject;
    public Transform Enviropment;
    public int CountObject;

    private float timer;
    private Pause pause;


    public Image ImageBuildObject;
    private float buildDepth;

    private bool isFirstEnter = true;

    private Vector3 deltaZ;

    public Bag bag;
    public Text TextCount;
    private Vector3 dScale = new Vector3(0.1f, 0.1f, 0.1f);

    private void Awake()
    {
        pause = Camera.main.GetComponent<Pause>();
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        // buildObject may change between enables, so the cached sprite, depth and offset are
        // refreshed on the next Update.
        isFirstEnter = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFirstEnter)
        {
            isFirstEnter = false;
            FirstEnter();
        }


        TextCount.text = CountObject.ToString();
        timer+=Time.deltaTime;
        if (Input.touchCount > 0 && timer >= 0.4f && CountObject > 0)
        {
            if(EventSystem.current.currentSelectedGameObject!=null) return; 
            timer = 0;
            // Maps the touch to an offset from screen centre, scaled to ±5 units wide and ±4 high;
            // a touch on the right edge gives x +5.
            Vector2 tPos = new Vector2(
                (Input.GetTouch(0).position.x - Screen.width / 2f) / Screen.width * 10,
                (Input.GetTouch(0).position.y - Screen.height / 2f) / Screen.height * 8);
            Vector3 rPos = new Vector3(
                (Mathf.RoundToInt(transform.position.x + tPos.x)),
                Mathf.RoundToInt(transform.position.y + tPos.y),
                0);
            // Only cells less than 4 units away horizontally and 3 vertically from the player can
            // be built on.
            if (Mathf.Abs(transform.position.x - rPos.x) < 4)
            {
                if (Mathf.Abs(transform.position.y - rPos.y) < 3)
                {
                    int mask = (1 << 13);
                    mask = ~(mask);
                    int depthMask;
                    if(buildObject.GetComponent<BuildDepth>().Depth > 0)
                        depthMask = (1 << 0);
                    else
                        depthMask = (1 << 2);

                    // A zero-distance box cast acts as an overlap test. The box is 0.1 smaller per
                    // axis than the object so that touching neighbours don't count, and any hit
                    // blocks placement.
                    RaycastHit2D hit2 = Physics2D.BoxCast(rPos,
                        buildObject.transform.lossyScale - dScale,
                        0f,
                        Vector2.zero,
                        0,
                        7937 | depthMask);

                    if (hit2.transform != null)
                    {
                        Debug.Log(hit2.collider.gameObject.ToString());
                    }
                    else
                    {
                        // Inverting again leaves only layer 13, so this cast looks just for
                        // existing build-layer objects in the cell.
                        mask = ~mask;
                        hit2 = Physics2D.BoxCast(rPos,
                            buildObject.transform.lossyScale-dScale,
                            0f,
                            Vector2.zero,
                            0,
                            mask);
                        if (hit2.transform != null)
                        {
                            // An existing layer 13 object allows placement only when its depth
                            // differs from this object's.
                            if (hit2.collider.GetComponent<BuildDepth>().Depth != buildDepth)
                            {
                                Instantiate(buildObject, rPos+deltaZ, Quaternion.identity, Enviropment);
                                CountObject--;
                            }
                        }
                        else
                        {
                            Instantiate(buildObject, rPos+deltaZ, Quaternion.identity, Enviropment);
                            CountObject--;
                        }
                    }
                }
            }
        }
    }

    public void StopBuild()
    {
        // Returns the remaining count to the bag, then pauses with mode 4.
        bag.StopBuild(CountObject);
        pause.Paused(4);
    }

    private void FirstEnter()
    {
        ImageBuildObject.sprite = buildObject.GetComponent<TextureToSprite>().sprite;
        buildDepth = buildObject.GetComponent<BuildDepth>().Depth;
        float deltaTmp = 0;
        // Depth 2 objects are offset 0.499 in z; depth 1 and any other depth keep z 0.
        if (buildDepth == 1)
            deltaTmp = 0f;
        else if (buildDepth == 2)
            deltaTmp = 0.499f;
        deltaZ = new Vector3(0, 0, deltaTmp);
    }
}
