/*
 * A breakable resource loses one point per TakeDamage call and emits a particle copy each time. At
 * zero it spawns pickup objects that scatter and then fly to the player, credits PlayerState with
 * tree or rock resources, and destroys itself. Pickup prefabs come from EnviropmentSpaun and the
 * player from CameraFolow, both taken from the main camera.
 */
using DG.Tweening;
using UnityEngine;

public class ResConnection : MonoBehaviour
{
    public int health = 3;

    public ParticleSystem ps;

    private Vector3 deltaZ;

    private float startPosZChildren = 0.5f;
    private float endPosZChildren = 0.1f;

    // Use this for initialization
    private void Start()
    {
        // The integer range adds -1, 0 or 1, so the default of 3 becomes 2 to 4.
        health += Random.Range(-1, 2);

        // Particle offset from the pivot: down half the height plus 0.5 and 0.2 toward the camera,
        // so a y scale of 3 gives a y offset of -1.
        deltaZ = new Vector3(0, -transform.localScale.y / 2.0f + (0.5f), -0.2f);
    }

    public void TakeDamage()
    {
        health -= 1;
        if (ps != null)
            Instantiate(ps.gameObject, gameObject.transform.position + deltaZ, ps.transform.localRotation);

        if (health <= 0)
        {
            if (tag == "Rock")
            {
                // Spawns 2 to 4 pickups, and the same count is credited to the player.
                int count = 3 + Random.Range(-1, 2);

                for (int i = 0; i < count; i++)
                {
                    GameObject prefab = Camera.main.GetComponent<EnviropmentSpaun>().PlayersRock;

                    // Each pickup starts up to 2 units above the resource at z startPosZChildren.
                    GameObject go = Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3), startPosZChildren), Quaternion.identity);
                    // The pickup scatters by -1 to 2 units on each axis to z 0, with
                    // startPosZChildren (0.5) as the tween time. The second leg uses
                    // endPosZChildren (0.1) as its time and targets the player's position at the
                    // moment it starts.
                    go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f), go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren).OnComplete(() =>
                    {
                        go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position, endPosZChildren).OnComplete(() =>
                        {
                            Destroy(go);
                        });
                    });
                }
                GiveRes(count);
                Destroy(gameObject);
            }
            else if (tag == "Tree")
            {
                int count = 3 + Random.Range(-1, 2);

                for (int i = 0; i < count; i++)
                {
                    GameObject prefab = Camera.main.GetComponent<EnviropmentSpaun>().PlayersTree;

                    GameObject go = Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3), startPosZChildren), Quaternion.identity);
                    go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f), go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren).OnComplete(() =>
                    {
                        go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position, endPosZChildren).OnComplete(() =>
                        {
                            Destroy(go);
                        });
                    });
                }
                GiveRes(count);
                Destroy(gameObject);
            }
            else
            {
                // r chooses both the prefab and the credited resource: 0 is tree and 1 is rock,
                // matching GiveRes(int, int).
                int r = Random.Range(0, 2);

                GameObject prefab = r == 0 ? Camera.main.GetComponent<EnviropmentSpaun>().PlayersTree : Camera.main.GetComponent<EnviropmentSpaun>().PlayersRock;

                GameObject go = Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3), startPosZChildren), Quaternion.identity);
                go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f), go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren).OnComplete(() =>
                {
                    go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position, endPosZChildren).OnComplete(() =>
                    {
                        Destroy(go);
                    });
                });
                GiveRes(r, 1);
                Destroy(gameObject);
            }
        }
    }

    private void GiveRes()
    {
        if (tag == "Tree")
        {
            PlayerState.AddTree(1);
        }
        else if (tag == "Rock")
        {
            PlayerState.AddRock(1);
        }
    }

    /// <summary>
    /// Credits by tag; tags other than Tree or Rock add nothing.
    /// </summary>
    private void GiveRes(int countRes)
    {
        if (tag == "Tree")
        {
            PlayerState.AddTree(countRes);
        }
        else if (tag == "Rock")
        {
            PlayerState.AddRock(countRes);
        }
    }

    private void GiveRes(int resInd, int countRes)
    {
        if (resInd == 0)
        {
            PlayerState.AddTree(countRes);
        }
        else if (resInd == 1)
        {
            PlayerState.AddRock(countRes);
        }
    }

    public int GetHealth()
    {
        return health;
    }
}
