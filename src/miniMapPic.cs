/*
 * Places a minimap marker each frame from the target's world x and z offset to the player
 * character, scaled by 0.02. It destroys itself when the target is gone or, for impostor markers,
 * when the target has no Controll.
 */
using UnityEngine;

public class miniMapPic : MonoBehaviour
{

    public GameObject target;
    GameObject playerCharacter;
    public bool activate;
    public bool Impostor;

    // Use this for initialization
    void Start()
    {
        playerCharacter = GameObject.Find("GameManager").GetComponent<GameManager>().PlayerCharacter;
        // With no player character there is nothing to measure from, so the marker is removed at
        // once.
        if (!playerCharacter)
        {
            DestroyImmediate(gameObject);activate = false;
            return;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (activate)
        {
            if (target)
            {
                Vector3 posT = (target.transform.position - playerCharacter.transform.position) * 0.02f;

                // An offset beyond ±0.6, meaning more than 30 world units, adds 999 on z instead
                // of clamping; for example, 40 units gives 0.8.
                if (posT.x > 0.6f | posT.x < -0.6f)
                {
                    posT = posT + Vector3.forward * 999;
                }
                if (posT.z > 0.6f | posT.z < -0.6f)
                {
                    posT = posT + Vector3.forward * 999;
                }
                // World z becomes local y, so the map is drawn top-down.
                transform.localPosition = new Vector3(posT.x, posT.z, 0);

                if (Impostor)
                {
                    if (!target.GetComponent<Controll>())
                    {
                        Destroy(gameObject);
                        return;
                    }
                }
            }
            else { Destroy(gameObject); }
        }
    }
}
